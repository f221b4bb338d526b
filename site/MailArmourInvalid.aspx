<%@ Page Language="C#" Inherits="ASP.MailArmourInvalid" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
</head>
<body>
  <form id="form2" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <div class="dataentry"><b>This secure message is not valid or has expired.</b></div>
  </form>
</body>
</html>
