<%@ Page Language="C#" Inherits="BrandingPreview" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Branding Preview</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" Preview="true" />
</head>
<body>
  <form id="form1" runat="server">
    <srt:Header ID="Header1" runat="server" Preview="true" />
    <div class="dataentry">This is how the pages look with the branding being previewed.</div>
    <srt:Footer ID="footer1" runat="server" Preview="true" />
  </form>
</body>
</html>
