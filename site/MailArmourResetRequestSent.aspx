<%@ Page Language="C#" Inherits="MailArmourResetRequestSent" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour Password Reset</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form1" runat="server">
    <div class="dataentry"><b>A mail has been sent to you with the steps to reset your password.</b></div>
  </form>
</body>
</html>
