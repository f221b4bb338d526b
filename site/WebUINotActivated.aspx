<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Web UI Not Activated</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form1" runat="server">
    <div class="dataentry"><b>The Web UI is not activated on this server.</b></div>
  </form>
</body>
</html>
