<%@ Page Language="C#" Inherits="QuickLinkLogon" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>QuickSend</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <srt:Header ID="Header1" runat="server" />
    <div class="dataentry">
      <asp:Label ID="Label1" runat="server" AssociatedControlID="PassWord" Text="This link needs a password:" />
      <asp:TextBox ID="PassWord" runat="server" TextMode="Password" OnTextChanged="PassWord_TextChanged" />
      <asp:Button ID="btnLogin" runat="server" Text="Open" OnClick="btnLogin_Click" /><br />
      <asp:Label ID="LogonErrorMessage" runat="server" CssClass="errormessage" />
    </div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
