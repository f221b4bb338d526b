public partial class Logon : System.Web.SessionState.IRequiresSessionState
{
	protected System.Web.UI.HtmlControls.HtmlHead Head1;
	protected StyleSheetJs StyleSheet1;
	protected Controls_SRTHeaderControl header1;
	protected System.Web.UI.ScriptManager ScriptManager;
	protected System.Web.UI.WebControls.Localize LoginTo;
	protected System.Web.UI.WebControls.Localize PleaseEnter;
	protected System.Web.UI.WebControls.Label LabelUserName;
	protected System.Web.UI.WebControls.TextBox UserName;
	protected System.Web.UI.WebControls.CustomValidator LogonErrorMessage;
	protected System.Web.UI.WebControls.Label LabelUserPassword;
	protected System.Web.UI.WebControls.TextBox UserPassword;
	protected System.Web.UI.WebControls.Button LogonBtn;
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	protected Controls_SRTFooterControl footer1;
}
