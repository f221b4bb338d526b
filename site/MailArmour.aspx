<%@ Page Language="C#" Inherits="MailArmour" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <srt:Header ID="Header1" runat="server" />
    <div class="dataentry">
      <h2><asp:Localize ID="LoginTo" runat="server" Text="Log in to read your secure message" /></h2>
      <p><asp:Localize ID="PleaseEnter" runat="server" Text="Please enter your e-mail address and password." />
        <asp:HyperLink ID="HyperlinkNewAccount" runat="server" NavigateUrl="~/MailArmourAccountSetup.aspx" Text="Create an account" /></p>
      <asp:Label ID="LabelUserName" runat="server" AssociatedControlID="EmailAddress" Text="E-mail address:" />
      <asp:TextBox ID="EmailAddress" runat="server" /><br />
      <asp:Label ID="LabelUserPassword" runat="server" AssociatedControlID="UserPassword" Text="Password:" />
      <asp:TextBox ID="UserPassword" runat="server" TextMode="Password" />
      <asp:HyperLink ID="HyperLinkPasswordReset" runat="server" NavigateUrl="~/MailArmourResetRequest.aspx" Text="Forgot your password?" /><br />
      <asp:Button ID="LogonBtn" runat="server" Text="Log in" OnClick="LogonBtn_Click" />
      <asp:Label ID="LogonErrorMessage" runat="server" CssClass="errormessage" />
    </div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
