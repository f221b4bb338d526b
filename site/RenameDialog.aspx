<%@ Page Language="C#" Inherits="RenameDialog" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Rename</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="InjectScript" runat="server" />
    <div class="dataentry">
      <asp:Label ID="FromLabel" runat="server" Text="Rename:" /> <asp:Label ID="From" runat="server" /><br />
      <asp:Label ID="ToLabel" runat="server" AssociatedControlID="RenameTo" Text="To:" /> <asp:TextBox ID="RenameTo" runat="server" /><br />
      <asp:Button ID="Ok" runat="server" Text="OK" OnClick="Ok_Click" />
      <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
  </form>
</body>
</html>
