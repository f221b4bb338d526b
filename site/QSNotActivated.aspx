<%@ Page Language="C#" Inherits="QSNotActivated" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>QuickSend Not Activated</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form1" runat="server">
    <div class="dataentry"><b>QuickSend is not activated on this server.</b></div>
  </form>
</body>
</html>
