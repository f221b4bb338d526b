<%@ Page Language="C#" Inherits="MoveDialog" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Move</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
</head>
<body>
  <form id="MoveForm" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <asp:Label ID="InjectScript" runat="server" />
    <div class="dataentry">
      <p>Choose the folder to move the item to.</p>
      <telerik:RadTreeView ID="MoveTreeView" runat="server" OnNodeExpand="MoveTreeView_NodeExpand" />
      <asp:Button ID="Ok" runat="server" Text="OK" OnClick="Ok_Click" />
      <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
  </form>
</body>
</html>
