<%@ Page Language="C#" Inherits="UploadClient" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Upload Client</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="InjectScript" runat="server" />
    <div class="dataentry">
      <object type="application/x-java-applet" width="400" height="300">
        <param name="code" value="UploadClient.class" />
        <param id="uploadId1" runat="server" name="uploadURL" />
        <param id="uploadId2" runat="server" name="postURL" />
      </object><br />
      <asp:Button ID="Close" runat="server" Text="Close" OnClick="Cancel_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
  </form>
</body>
</html>
