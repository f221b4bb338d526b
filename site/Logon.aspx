<%@ Page Language="C#" Inherits="Logon" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>Logon</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <srt:Header ID="header1" runat="server" />
    <div class="dataentry">
      <h2><asp:Localize ID="LoginTo" runat="server" Text="Log in to Cornerstone MFT" /></h2>
      <p><asp:Localize ID="PleaseEnter" runat="server" Text="Please enter your user name and password." /></p>
      <asp:Label ID="LabelUserName" runat="server" AssociatedControlID="UserName" Text="User name:" />
      <asp:TextBox ID="UserName" runat="server" />
      <asp:CustomValidator ID="LogonErrorMessage" runat="server" CssClass="errormessage" Display="Dynamic" EnableClientScript="false"
        OnServerValidate="LogonErrorMessage_ServerValidate" /><br />
      <asp:Label ID="LabelUserPassword" runat="server" AssociatedControlID="UserPassword" Text="Password:" />
      <asp:TextBox ID="UserPassword" runat="server" TextMode="Password" /><br />
      <asp:Button ID="LogonBtn" runat="server" Text="Log in" OnClick="LogonBtn_Click" />
      <div class="logindisclaimer"><%= SRTBranding.Get(SRTBranding.Keys.Brand_LoginDisclaimer, "", false) %></div>
    </div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
