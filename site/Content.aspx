<%@ Page Language="C#" Inherits="Content" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Cornerstone MFT</title>
  <srt:StyleSheetJs ID="StyleSheet1" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
    <telerik:RadScriptManager ID="RadScriptManager" runat="server" />
    <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
    <telerik:RadAjaxManager ID="RadAjaxManager" runat="server" />
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
      <script type="text/javascript">
        function reloadDownloadFrame() {
          document.getElementById('DownloadFrame').src = 'Download.aspx?t=' + new Date().getTime();
        }
        function refreshParentPage() {
          eval(document.querySelector('#RemoteToolbar a[data-command=refresh]').href.substring(11));
        }
        function selectedPath() {
          var boxes = document.querySelectorAll('#RemoteContentListView input[name$=ItemCheckBox]');
          for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].checked) {
              var dir = document.getElementById('CurDirHiddenField').value;
              var name = boxes[i].parentNode.parentNode.querySelector('span[id*=RemoteContentNameLabel]').textContent;
              return (dir.charAt(dir.length - 1) == '/' ? dir : dir + '/') + name;
            }
          }
          return null;
        }
        function onToolbarClientClick(command) {
          var dir = encodeURIComponent(document.getElementById('CurDirHiddenField').value);
          var src = encodeURIComponent(selectedPath() || '');
          var dialogs = {
            rename: ['RenameDialog', 'RenameDialog.aspx?src=' + src],
            move: ['MoveDialog', 'MoveDialog.aspx?src=' + src],
            properties: ['PropertiesDialog', 'PropertiesDialog.aspx?src=' + (src || dir)],
            upload: ['UploadDialog', 'UploadDialog.aspx?parent=' + dir + '&session=<%= GetSRTSession() %>'],
            clientupload: ['UploadClientDialog', 'UploadClient.aspx?parent=' + dir],
            newfolder: ['NewFolderDialog', 'NewFolderDialog.aspx?parent=' + dir]
          };
          openRadWindow(dialogs[command][0], dialogs[command][1]);
        }
      </script>
    </telerik:RadCodeBlock>
    <srt:Header ID="header1" runat="server" />
    <asp:Localize ID="FileCountStatusText" runat="server" Visible="false" Text="{0} folder(s), {1} file(s)" />
    <asp:Localize ID="ConfirmDelete" runat="server" Visible="false" Text="Delete the selected items?" />
    <asp:Localize ID="ConfirmFolderDownload" runat="server" Visible="false" Text="The folder is downloaded as a zip file." />
    <asp:HiddenField ID="CurDirHiddenField" runat="server" />
    <asp:HiddenField ID="CurDirHiddenBehavior" runat="server" />
    <asp:HiddenField ID="UploadDir" runat="server" />
    <asp:HiddenField ID="CurRemoteDir" runat="server" />
    <telerik:RadToolBar ID="RemoteToolbar" runat="server" OnButtonClick="RemoteToolbar_OnClick" OnClientButtonClicking="onToolbarClientClick">
      <Items>
        <telerik:RadToolBarButton CommandName="up" Text="Up" />
        <telerik:RadToolBarButton CommandName="home" Text="Home" />
        <telerik:RadToolBarButton CommandName="refresh" Text="Refresh" />
        <telerik:RadToolBarButton IsSeparator="true" />
        <telerik:RadToolBarButton CommandName="delete" Text="Delete" Enabled="false" />
        <telerik:RadToolBarButton CommandName="download" Text="Download" Enabled="false" />
        <telerik:RadToolBarButton CommandName="rename" Text="Rename" Enabled="false" PostBack="false" />
        <telerik:RadToolBarButton CommandName="move" Text="Move" Enabled="false" PostBack="false" />
        <telerik:RadToolBarButton CommandName="properties" Text="Properties" PostBack="false" />
        <telerik:RadToolBarButton IsSeparator="true" />
        <telerik:RadToolBarButton CommandName="upload" Text="Upload" PostBack="false" />
        <telerik:RadToolBarButton CommandName="clientupload" Text="Upload Client" PostBack="false" />
        <telerik:RadToolBarButton CommandName="newfolder" Text="New Folder" PostBack="false" />
        <telerik:RadToolBarButton IsSeparator="true" />
        <telerik:RadToolBarButton CommandName="logout" Text="Logout" />
      </Items>
    </telerik:RadToolBar>
    <div>
      <asp:TextBox ID="RemoteLocationCombobox" runat="server" Width="400px" />
      <asp:ImageButton ID="Go" runat="server" ImageUrl="~/Images/go.gif" AlternateText="Go" OnClick="Go_Click" ValidationGroup="Location" />
      <asp:CustomValidator ID="RemoteLocationURLValidator" runat="server" ValidationGroup="Location" Display="Dynamic"
        EnableClientScript="false" CssClass="errormessage" OnServerValidate="RemoteURlValidation" ErrorMessage="The location is not a folder." />
    </div>
    <telerik:RadAjaxLoadingPanel ID="AjaxLoadingPanel" runat="server" Visible="false">
      <asp:Image ID="LoadPanelImage" runat="server" ImageUrl="~/Images/loading.gif" />
      <asp:Localize ID="LoadingMessage" runat="server" Text="Loading..." />
    </telerik:RadAjaxLoadingPanel>
    <telerik:RadSplitter ID="GridSplitterContainer" runat="server">
      <telerik:RadPane ID="GridPane" runat="server">
        <telerik:RadGrid ID="RemoteContentListView" runat="server" OnNeedDataSource="RemoteContentListView_NeedDataSource">
          <MasterTableView>
            <Columns>
              <telerik:GridTemplateColumn UniqueName="Select">
                <HeaderTemplate><asp:CheckBox ID="SelectAllCheckBox" runat="server" AutoPostBack="true" OnCheckedChanged="ToggleSelectedState" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="ItemCheckBox" runat="server" AutoPostBack="true" OnCheckedChanged="ToggleRowSelection" /></ItemTemplate>
              </telerik:GridTemplateColumn>
              <telerik:GridTemplateColumn UniqueName="Name" HeaderText="Name">
                <ItemTemplate>
                  <asp:Image ID="icon" runat="server" ImageUrl='<%# GetImageFromType(Eval("Type")) %>' />
                  <asp:LinkButton ID="RemoteContentLink" runat="server" CausesValidation="false" OnClick="RemoteContentItem_Click"><asp:Label
                    ID="RemoteContentNameLabel" runat="server" Text='<%# Eval("Name") %>' /></asp:LinkButton>
                  <asp:HiddenField ID="RemoteContentBehavior" runat="server" Value='<%# Eval("Behavior") %>' />
                </ItemTemplate>
              </telerik:GridTemplateColumn>
              <telerik:GridTemplateColumn UniqueName="Size" HeaderText="Size">
                <ItemTemplate><asp:Label ID="SizeLabel" runat="server" Text='<%# Eval("Size") %>' /></ItemTemplate>
              </telerik:GridTemplateColumn>
              <telerik:GridTemplateColumn UniqueName="Modified" HeaderText="Modified">
                <ItemTemplate><asp:Label ID="ModifiedLabel" runat="server" Text='<%# Eval("Modified") %>' /></ItemTemplate>
              </telerik:GridTemplateColumn>
            </Columns>
          </MasterTableView>
        </telerik:RadGrid>
      </telerik:RadPane>
    </telerik:RadSplitter>
    <table id="StatusTable" runat="server" class="statustable">
      <tr>
        <td><asp:Localize ID="StatusMessage" runat="server" /></td>
        <td id="ErrorMessage" runat="server" class="errormessage"></td>
        <td id="tdFile" runat="server"><span id="UploadErrorMsg" runat="server" class="errormessage"></span></td>
      </tr>
    </table>
    <div class="logonfooter">
      <asp:Localize ID="FooterMessageStart" runat="server" Text="Powered by " />
      <asp:HyperLink ID="SRTLink" runat="server" NavigateUrl="http://www.vendor.example/products/cornerstone/" Text="Cornerstone MFT" />
      <asp:Localize ID="FooterMessageEnd" runat="server" Text="." />
    </div>
    <telerik:RadWindowManager ID="RadWindowManager" runat="server">
      <telerik:RadWindow ID="RenameDialog" runat="server" Title="Rename" />
      <telerik:RadWindow ID="MoveDialog" runat="server" Title="Move" />
      <telerik:RadWindow ID="PropertiesDialog" runat="server" Title="Properties" />
      <telerik:RadWindow ID="UploadDialog" runat="server" Title="Upload" />
      <telerik:RadWindow ID="UploadClientDialog" runat="server" Title="Upload Client" />
      <telerik:RadWindow ID="NewFolderDialog" runat="server" Title="New Folder" />
    </telerik:RadWindowManager>
    <iframe id="DownloadFrame" style="display:none"></iframe>
  </form>
</body>
</html>
