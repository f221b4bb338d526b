<%@ Page Language="C#" Inherits="QuickSend" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>QuickSend</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
  <script type="text/javascript">
    function reloadDownloadFrame() {
      document.getElementById('DownloadFrame').src = 'Download.aspx?t=' + new Date().getTime();
    }
  </script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <srt:Header ID="Header1" runat="server" />
    <div class="dataentry">
      <table>
        <tr><td>File:</td><td><asp:Label ID="OriginalFileName" runat="server" /></td></tr>
        <tr><td>Expires:</td><td><asp:Label ID="ExpiresOn" runat="server" /></td></tr>
        <tr><td>Description:</td><td><asp:Label ID="Description" runat="server" /></td></tr>
      </table>
      <asp:Button ID="DownloadButton" runat="server" Text="Download" OnClick="DownloadButton_Click" />
    </div>
    <srt:Footer ID="footer1" runat="server" />
    <iframe id="DownloadFrame" style="display:none"></iframe>
  </form>
</body>
</html>
