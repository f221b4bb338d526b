<%@ Page Language="C#" Inherits="NewFolderDialog" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>New Folder</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="InjectScript" runat="server" />
    <div class="dataentry">
      <asp:Label ID="FolderNameLabel" runat="server" AssociatedControlID="FolderName" Text="Folder name:" /> <asp:TextBox ID="FolderName" runat="server" /><br />
      <asp:Button ID="Ok" runat="server" Text="OK" OnClick="Ok_Click" />
      <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
  </form>
</body>
</html>
