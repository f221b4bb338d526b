<%@ Page Language="C#" Inherits="Test" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Cornerstone MFT Web UI Test</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <srt:Header ID="Header1" runat="server" />
    <div class="dataentry"><b>Cornerstone MFT Web UI Test Successful!</b></div>
    <srt:Footer ID="footer1" runat="server" />
  </form>
</body>
</html>
