<%@ Page Language="C#" Inherits="MailArmourNotActivated" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour Not Activated</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form1" runat="server">
    <div class="dataentry"><b>MailArmour is not activated on this server.</b></div>
  </form>
</body>
</html>
