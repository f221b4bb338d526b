<%@ Page Language="C#" Inherits="MailArmourAccountSetup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour Account Setup</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form2" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <div class="dataentry">
      <h2><asp:Localize ID="AccountSetup" runat="server" Text="Create your MailArmour account" /></h2>
      <p><asp:Localize ID="PleaseEnter" runat="server" Text="Please enter your e-mail address and choose a password." /></p>
      <asp:Label ID="LabelUserName" runat="server" AssociatedControlID="AccountEmailAddress" Text="E-mail address:" />
      <asp:TextBox ID="AccountEmailAddress" runat="server" /><br />
      <asp:Label ID="LabelSecurityPhrase" runat="server" AssociatedControlID="AccountSecurityPhrase" Text="Security phrase:" />
      <asp:TextBox ID="AccountSecurityPhrase" runat="server" /><br />
      Password: <asp:TextBox ID="AccountPassword" runat="server" TextMode="Password" /><br />
      Verify password: <asp:TextBox ID="AccountVerifyPassword" runat="server" TextMode="Password" /><br />
      <asp:Button ID="BtnAccountCreate" runat="server" Text="Create account" OnClick="AccountCreate_Click" />
      <asp:Label ID="AccountSetupErrorMessage" runat="server" CssClass="errormessage" />
    </div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
