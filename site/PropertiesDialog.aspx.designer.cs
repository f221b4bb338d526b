public partial class PropertiesDialog : System.Web.SessionState.IRequiresSessionState
{
	protected System.Web.UI.WebControls.Label InjectScript;
	protected System.Web.UI.WebControls.Localize PropertyMessage;
	protected System.Web.UI.WebControls.Localize NameField;
	protected System.Web.UI.WebControls.Localize AttributeField;
	protected System.Web.UI.WebControls.Localize LastModifiedField;
	protected System.Web.UI.WebControls.Localize FileSizeField;
	protected System.Web.UI.WebControls.Localize PermissionsField;
	protected Telerik.Web.UI.RadGrid PropertyGrid;
	protected System.Web.UI.WebControls.Table PropertyTable;
	protected System.Web.UI.WebControls.Label ErrorMessage;
	protected System.Web.UI.WebControls.Button Ok;
	protected System.Web.UI.HtmlControls.HtmlForm form1;
}
