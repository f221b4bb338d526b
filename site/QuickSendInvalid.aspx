<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>QuickSend</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form1" runat="server">
    <div class="dataentry"><b>This QuickSend link is not valid or has expired.</b></div>
  </form>
</body>
</html>
