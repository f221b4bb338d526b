<%@ Page Language="C#" Inherits="MailArmourResetRequest" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour Password Reset</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <div class="dataentry">
      <h2><asp:Localize ID="LoginTo" runat="server" Text="Reset your MailArmour password" /></h2>
      <p><asp:Localize ID="PleaseEnter" runat="server" Text="Please enter your e-mail address: a mail will tell you how to reset your password." /></p>
      <asp:Label ID="LabelUserName" runat="server" AssociatedControlID="EmailAddress" Text="E-mail address:" />
      <asp:TextBox ID="EmailAddress" runat="server" /><br />
      <asp:Button ID="ResetPasswordBtn" runat="server" Text="Reset password" OnClick="ResetPasswordBtn_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
