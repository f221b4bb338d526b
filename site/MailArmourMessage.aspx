<%@ Page Language="C#" Inherits="MailArmourMessage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>MailArmour Message</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
  <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
    <script type="text/javascript">
      function reloadDownloadFrame() {
        document.getElementById('DownloadFrame').src = 'Download.aspx?t=' + new Date().getTime();
      }
    </script>
  </telerik:RadCodeBlock>
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <srt:Header ID="Header1" runat="server" />
    <div class="dataentry">
      <asp:Label ID="MailArmourError" runat="server" CssClass="errormessage" Text="The message could not be read." />
      <table>
        <tr><td>Subject:</td><td><asp:Label ID="EmailSubject" runat="server" /></td></tr>
        <tr><td>From:</td><td><asp:Label ID="EmailFrom" runat="server" /></td></tr>
        <tr><td>To:</td><td><asp:Label ID="EmailTo" runat="server" /></td></tr>
        <tr><td>Sent:</td><td><asp:Label ID="EmailSent" runat="server" /></td></tr>
        <tr><td>Expires:</td><td><asp:Label ID="EmailExpires" runat="server" /></td></tr>
      </table>
      <asp:Button ID="DownloadButton" runat="server" Text="Download" OnClick="DownloadButton_Click" />
      <div id="RTFSection" runat="server">This message is in rich text format: download it to read it.</div>
      <iframe id="emailMessage" runat="server" style="width:100%;height:300px"></iframe>
      <div id="Attachments" runat="server">
        <p>Attachments:</p>
        <table id="attachTable" runat="server"></table>
      </div>
    </div>
    <srt:Footer ID="Footer1" runat="server" />
    <iframe id="DownloadFrame" style="display:none"></iframe>
  </form>
</body>
</html>
