<%@ Page Language="C#" Inherits="UploadDialog" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Upload</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
  <script type="text/javascript">
    // sends the chosen files to UploadFiles.aspx, which saves them in the folder of UploadDir
    function sendFiles() {
      var data = new FormData();
      var files = document.getElementById('files').files;
      for (var i = 0; i < files.length; i++)
        data.append('file' + i, files[i]);
      var url = 'UploadFiles.aspx?path=' + encodeURIComponent(document.getElementById('UploadDir').value)
        + '&session=' + encodeURIComponent(document.getElementById('SRTSessionId').value);
      var request = new XMLHttpRequest();
      request.onload = function () { uploadComplete(); };
      request.open('POST', url);
      request.send(data);
      return false;
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Label ID="InjectScript" runat="server" />
    <asp:HiddenField ID="UploadDir" runat="server" />
    <asp:HiddenField ID="SRTSessionId" runat="server" />
    <div class="dataentry">
      <p><asp:Localize ID="InstructionMsg" runat="server" Text="Choose the files to upload." /></p>
      <input type="file" id="files" multiple="multiple" /><br />
      <asp:Button ID="cmdSend" runat="server" Text="Send" OnClientClick="return sendFiles();" OnClick="cmdSend_Click" />
      <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
    </div>
  </form>
</body>
</html>
