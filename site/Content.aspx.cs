/*
 * Drives a web page that browses a remote file system for the current session: it lists one remote
 * directory in a Telerik grid, lets the user select rows, and enables toolbar actions from the
 * selection count and per-path permission strings. The current directory is kept in three places
 * (the CurRemoteDir hidden field, the "CurRemoteDir" session key and, on first use, the server's
 * working directory), and every navigation step updates all three before rebinding the grid. A
 * toolbar click reaches RemoteToolbar_OnClick, which dispatches to an action such as GoHome,
 * GoUpOneLevel, DeleteSelected or DownloadSelection; that action ends in Refresh or
 * SetCurrentRemoteDirectory, which then call BindListView and UpdateUIState. Downloads are not
 * streamed here; the path and MIME type go into session keys and a client script is registered.
 * Each method catches and logs its own exceptions, so a failure leaves the page partly updated
 * instead of failing the request.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using SRT.Titan.Interop;
using System.Web.Script.Serialization;


/// <summary>
/// Holds one checked grid row as GetSelectedItems builds it: Path is the row name joined to the
/// current directory, and Behavior is the integer parsed from the row's hidden behavior field.
/// </summary>
internal struct FileItemInfo
{
    private string _path;
    private int _behavior;
    private string _permissions;
    internal string Path
    {
        get
        {
            return this._path;
        }
        set
        {
            this._path = value;
        }
    }
    internal int Behavior
    {
        get
        {
            return this._behavior;
        }
        set
        {
            this._behavior = value;
        }
    }
    internal string Permissions
    {
        get
        {
            return this._permissions;
        }
        set
        {
            this._permissions = value;
        }
    }
}

/// <summary>
/// Action flags computed by GetSelectedBehavior. Each field is nullable, and a fresh instance has
/// every flag null; UpdateToolbarState compares with == true, so null counts as disabled.
/// </summary>
internal class Behaviors
{
    internal bool? download;
    internal bool? move;
    internal bool? rename;
    internal bool? addFile;
    internal bool? delete;
    internal bool? properties;
    internal bool? addFolder;
}

public class Content : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    #region Constants

    /// <summary>
    /// These strings must equal the CommandName of the RemoteToolbar buttons, because
    /// GetToolbarButton and RemoteToolbar_OnClick look buttons up by them; GoUpButton and
    /// DownloadButton are also reused elsewhere.
    /// </summary>
    private const string GoUpButton = "up";
    private const string DeleteButton = "delete";
    private const string DownloadButton = "download";
    private const string RenameButton = "rename";
    private const string MoveButton = "move";
    private const string PropertyButton = "properties";
    private const string UploadButton = "upload";
    private const string UploadClientButton = "clientupload";
    private const string RefreshButton = "refresh";
    private const string LogoutButton = "logout";
    private const string HomeButton = "home";
    private const string NewFolderButton = "newfolder";

    private const int StreamTransferSize = 1024;
    #endregion

    #region Controls

    protected RadCodeBlock RadCodeBlock1;
    protected RadStyleSheetManager RadStyleSheetManager1;
    protected RadScriptManager RadScriptManager;
    protected RadAjaxManager RadAjaxManager;
    protected Localize FileCountStatusText;
    protected Localize ConfirmDelete;
    protected Localize ConfirmFolderDownload;
    protected HiddenField CurDirHiddenField;
    protected HiddenField CurDirHiddenBehavior;
    protected HiddenField UploadDir;
    protected HiddenField CurRemoteDir;
    protected RadToolBar RemoteToolbar;
    protected TextBox RemoteLocationCombobox;
    protected ImageButton Go;
    protected CustomValidator RemoteLocationURLValidator;
    protected Image LoadPanelImage;
    protected Localize LoadingMessage;
    protected RadAjaxLoadingPanel AjaxLoadingPanel;
    protected RadGrid RemoteContentListView;
    protected RadPane GridPane;
    protected RadSplitter GridSplitterContainer;
    protected Localize StatusMessage;
    protected HtmlTableCell ErrorMessage;
    protected HtmlTable StatusTable;
    protected HtmlGenericControl UploadErrorMsg;
    protected HtmlTableCell tdFile;
    protected Localize FooterMessageStart;
    protected HyperLink SRTLink;
    protected Localize FooterMessageEnd;
    protected RadWindow RenameDialog;
    protected RadWindow NewFolderDialog;
    protected RadWindow MoveDialog;
    protected RadWindow UploadDialog;
    protected RadWindow UploadClientDialog;
    protected RadWindow PropertiesDialog;
    protected RadWindowManager RadWindowManager;
    protected HtmlForm form1;

    #endregion

    #region SessionVariables

    /// <summary>
    /// Typed view of the running HttpApplication, cast to the site's generated global_asax class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    #endregion

    #region PageEventHandler

    /// <summary>
    /// Runs on every request before control events. It resets the validator, gives each
    /// non-separator button a 60px width, and copies the resolved current directory into
    /// CurDirHiddenField; on a first visit that resolution may query the server and seed the
    /// session.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        RemoteLocationURLValidator.IsValid = true;
        try
        {
            foreach (RadToolBarItem itm in RemoteToolbar.Items)
            {
                RadToolBarButton btn = itm as RadToolBarButton;
                if (btn != null && !btn.IsSeparator)
                {
                    btn.Width = Unit.Pixel(60);
                }
            }


            this.CurDirHiddenField.Value = this.GetCurrentRemoteDirectory();

            // Pressing Enter (key code 13) in the location box clicks the Go button, found by its
            // UniqueID, and returns false to cancel the key's default handling; other keys return
            // true.
            this.RemoteLocationCombobox.Attributes.Add("onkeydown", "if(event.which || event.keyCode){if ((event.which == 13) || (event.keyCode == 13)) {document.getElementById('" + Go.UniqueID + "').click();return false;}} else {return true}; ");
            // Clears any message left over from the last request; handlers that run later in the
            // page lifecycle may set it again.
            ErrorMessage.InnerHtml = "";

            this.RemoteContentListView.MasterTableView.GetColumn("Size").ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// custom validation of the remote location
    /// </summary>
    protected void RemoteURlValidation(object source, ServerValidateEventArgs args)
    {
        try
        {
            args.IsValid = false;
            string remoteDirectory = this.RemoteLocationCombobox.Text.Trim();

            if (String.IsNullOrEmpty(remoteDirectory))
            {
                remoteDirectory = "";
            }
            if (remoteDirectory.EndsWith("/"))
            {
                remoteDirectory += ".";
            }

            if (remoteDirectory.Length > 0 && RemoteContentProvider.IsDirectory(this, remoteDirectory))
            {
                args.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Called only when the selected row checkbox is toggled.
    /// Only change the selected state of the item in the MasterTableView,
    /// then delegate message to UpdateUIState function that will enable/disable buttons and
    /// refresh the UI settings on the page.
    /// </summary>
    protected void ToggleRowSelection(object sender, EventArgs e)
    {
        try
        {
            ((sender as CheckBox).Parent.Parent as GridItem).Selected = (sender as CheckBox).Checked;
            UpdateUIState();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Called when the differentiate checkbox in the header is clicked on.
    /// Select all checkboxes and mark the MasterTableView as selected if the
    /// differentiate checkbox is checked.
    ///
    /// If the checkbox is not checked then it will be unselect all checkboxes.
    ///
    /// Then final message is delegate to the UpdateUIState function that will enable/disable buttons and
    /// refresh the UI settings on the page.
    /// </summary>
    protected void ToggleSelectedState(object sender, EventArgs e)
    {
        try
        {
            // Each row checkbox is set as well as item.Selected, because GetSelectedItems reads
            // the checkboxes and not the Selected flag.
            if ((sender as CheckBox).Checked)
            {
                // Select all checkboxes
                foreach (GridDataItem item in this.RemoteContentListView.MasterTableView.Items)
                {
                    ((item.FindControl("ItemCheckBox")) as CheckBox).Checked = true;
                    item.Selected = true;
                }
            }
            else
            {
                // unSelect all checkboxes
                foreach (GridDataItem item in this.RemoteContentListView.MasterTableView.Items)
                {
                    ((item.FindControl("ItemCheckBox")) as CheckBox).Checked = false;
                    item.Selected = false;
                }
            }

            UpdateUIState();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }


    #endregion

    #region FileSystemFunctions

    /// <summary>
    /// Lookup order is hidden field, then session, then the server's working directory for this
    /// session, then "/" when there is no file system or the server returns nothing. Only a value
    /// found by the server or by the "/" fallback is also stored as "UsersHomeDir", which GoHome
    /// later uses. If an exception is thrown, whatever was resolved before it is returned, which
    /// may be null.
    /// </summary>
    private string GetCurrentRemoteDirectory()
    {
        string sCurRemoteDir = null;
        try
        {
            sCurRemoteDir = this.CurRemoteDir.Value;
            if (String.IsNullOrEmpty(sCurRemoteDir))
            {
                sCurRemoteDir = (string)this.Session["CurRemoteDir"];
                if (String.IsNullOrEmpty(sCurRemoteDir))
                {
                    FileSystem fs = SRTServer.CreateFileSystem();
                    if (fs != null)
                    {
                        //get the startup directory from server if isn't stored already
                        String session = SRTSession;
                        fs.GetCWD(session, out sCurRemoteDir);
                        if (String.IsNullOrEmpty(sCurRemoteDir))
                        {
                            sCurRemoteDir = "/";
                        }
                    }
                    else
                    {
                        sCurRemoteDir = "/";
                    }
                    this.CurRemoteDir.Value = sCurRemoteDir;
                    this.Session["UsersHomeDir"] = sCurRemoteDir;
                    Session["CurRemoteDir"] = sCurRemoteDir;
                }
                else
                {
                    // A session value found while the hidden field is empty is copied back into
                    // the field, so later calls in the same request stop at the first check.
                    this.CurRemoteDir.Value = sCurRemoteDir;
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }

        return sCurRemoteDir;
    }

    private int GetSelectedCount()
    {
        return GetSelectedItems().Count;
    }

    /// <summary>
    /// Collects rows whose "ItemCheckBox" is checked and builds their full paths from the current
    /// directory. If a behavior value fails Convert.ToInt32, the exception is logged and the rows
    /// gathered before it are returned.
    /// </summary>
    private List<FileItemInfo> GetSelectedItems()
    {
        List<FileItemInfo> remoteSelectedPath = new List<FileItemInfo>();
        try
        {
            foreach (GridDataItem item in this.RemoteContentListView.MasterTableView.Items)
            {
                if (((item.FindControl("ItemCheckBox")) as CheckBox).Checked)
                {
                    Label namePath = (item.FindControl("RemoteContentNameLabel")) as Label;
                    HiddenField behaviorData = (item.FindControl("RemoteContentBehavior")) as HiddenField;
                    FileItemInfo info = new FileItemInfo();
                    info.Path = this.ConcatenatePathToCurDir(namePath.Text);
                    info.Behavior = Convert.ToInt32(behaviorData.Value);
                    remoteSelectedPath.Add(info);
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return remoteSelectedPath;
    }

    /// <summary>
    /// Sets flags from the selection count first, then clears them from permission strings. With
    /// two rows checked, only delete starts true; download, rename, move and properties are false.
    /// With none checked and an empty upload directory, addFile and addFolder start true and the
    /// directory's permissions decide them. Any exception returns an all-null Behaviors, which
    /// disables every button.
    /// </summary>
    private Behaviors GetSelectedBehavior()
    {
        Behaviors behaviors = new Behaviors();
        try
        {
            List<FileItemInfo> itemsSelected = GetSelectedItems();
            string uploadDir = this.UploadDir.Value.Trim();
            int count = itemsSelected.Count;

            behaviors.delete = count > 0;
            behaviors.download = (count == 1);
            behaviors.rename = (count == 1);
            behaviors.move = (count == 1);
            behaviors.properties = (count <= 1);

            behaviors.addFile = (count == 0 && uploadDir.Length == 0);
            behaviors.addFolder = (count == 0);

            FileSystem fs = SRTServer.CreateFileSystem();
            // This default is replaced by dashes when there is no file system or no session, and
            // is overwritten by GetPermissions whenever a file system exists.
            string perm = "RWADNMRLI";
            String session = SRTSession;
            int error = 0;
            if ((fs == null) || (String.IsNullOrEmpty(session)))
            {
                perm = "---------";
            }

            if (fs != null)
            {
                fs.GetPermissions(session, this.GetCurrentRemoteDirectory(), out perm);
            }

            if (error == 0)
            {
                // Only strings of at least 9 characters are read. Position 5 decides new-folder
                // and position 1 decides upload; a shorter or empty string leaves both as the
                // count rules set them.
                if (!String.IsNullOrEmpty(perm) && perm.Length >= 9)
                {
                    if (behaviors.addFolder == true)
                    {
                        behaviors.addFolder = perm[5] != '-';
                    }
                    if (behaviors.addFile == true)
                    {
                        behaviors.addFile = perm[1] != '-';
                    }
                }
            }

            // Each selected item can only turn flags off, and a cleared flag stays cleared. One
            // item without the needed position therefore disables that action for the whole
            // selection: position 3 for delete, 0 for download and 4 for both rename and move.
            foreach (FileItemInfo fiInfo in itemsSelected)
            {
                error = fs.GetPermissions(session, fiInfo.Path, out perm);
                // When an item returns no permission string, the current directory's string is
                // used for it instead.
                if (String.IsNullOrEmpty(perm))
                {
                    fs.GetPermissions(session, this.GetCurrentRemoteDirectory(), out perm);
                }

                if (error == 0)
                {
                    if (!String.IsNullOrEmpty(perm) && perm.Length >= 9)
                    {
                        if ((behaviors.delete == true) && (perm[3] == '-'))
                        {
                            behaviors.delete = false;
                        }
                        if ((behaviors.download == true) && (perm[0] == '-'))
                        {
                            behaviors.download = false;
                        }
                        if ((behaviors.rename == true) && (perm[4] == '-'))
                        {
                            behaviors.rename = false;
                        }
                        if ((behaviors.move == true) && (perm[4] == '-'))
                        {
                            behaviors.move = false;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
            behaviors = new Behaviors();
        }
        return behaviors;
    }

    /// <summary>
    /// Refreshes the controls that depend on the current directory. Up is disabled only at exactly
    /// "/", the toolbar flags are recomputed, and the location box shows the directory. The
    /// server's last error replaces the message cell only when its code is non-zero.
    /// </summary>
    private void UpdateUIState()
    {
        try
        {
            String sCurRemoteDir = GetCurrentRemoteDirectory();
            if (String.IsNullOrEmpty(sCurRemoteDir))
            {
                sCurRemoteDir = "";
            }

            RadToolBarItem btn = GetToolbarButton(GoUpButton);
            btn.Enabled = sCurRemoteDir != "/";

            UpdateToolbarState();

            this.RemoteLocationCombobox.Text = sCurRemoteDir;

            int error = 0;
            string errMsg = "";
            this.GetServer().GetLastError(out error, out errMsg);
            if (error != 0)
            {
                ErrorMessage.InnerHtml = errMsg;
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Listing is allowed only when the string has at least 8 characters and position 7 is not '-'.
    /// For example, "---------" is denied and so is any string shorter than 8.
    /// </summary>
    private bool CanListFiles(string permissions)
    {
        bool allow = false;
        if ((permissions.Length >= 8) && (permissions[7] != '-'))
        {
            //user have permission to read the items in the folder
            allow = true;
        }

        return allow;
    }

    /// <summary>
    /// Returns "---------" when there is no file system or an exception is thrown; CanListFiles
    /// denies that string.
    /// </summary>
    private string GetFilePermission(string sFileSpec)
    {
        String perm = "---------";
        try
        {
            FileSystem fs = SRTServer.CreateFileSystem();
            String session = SRTSession;
            if (fs != null)
            {
                fs.GetPermissions(session, sFileSpec, out perm);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }

        return perm;
    }

    /// <summary>
    /// Navigates only when the target is listable. It then updates the hidden fields and the
    /// session so the next GetCurrentRemoteDirectory call returns the new path, and only after that
    /// rebinds the grid and the toolbar. On denial the directory stays the same and an error is
    /// shown.
    /// </summary>
    private void SetCurrentRemoteDirectory(string path)
    {
        try
        {
            string permissions = GetFilePermission(path);
            if (CanListFiles(permissions))
            {
                this.CurDirHiddenField.Value = path;
                this.CurRemoteDir.Value = path;
                this.Session["CurRemoteDir"] = path;
                BindListView(true);
                UpdateUIState();
            }
            else
            {
                UpdateErrorMessage("Access Denied: no permissions to view folder");
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    #endregion

    /// <summary>
    /// Returns the first button whose CommandName equals name, or null when none matches. Callers
    /// set Enabled on the result without a null check, and the exception that follows is caught and
    /// logged by them.
    /// </summary>
    private RadToolBarItem GetToolbarButton(string name)
    {
        RadToolBarItem result = null;
        try
        {
            foreach (RadToolBarItem btn in RemoteToolbar.Items)
            {
                RadToolBarButton b = btn as RadToolBarButton;
                if (b != null)
                {
                    if (b.CommandName == name)
                    {
                        result = btn;
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return result;
    }

    /// <summary>
    /// Applies the flags from one GetSelectedBehavior call. Both upload buttons follow addFile.
    /// </summary>
    private void UpdateToolbarState()
    {
        try
        {
            Behaviors behaviors = GetSelectedBehavior();

            RadToolBarItem tbItem = GetToolbarButton(DeleteButton);
            tbItem.Enabled = behaviors.delete == true;

            tbItem = GetToolbarButton(DownloadButton);
            tbItem.Enabled = behaviors.download == true;

            tbItem = GetToolbarButton(RenameButton);
            tbItem.Enabled = behaviors.rename == true;

            tbItem = GetToolbarButton(MoveButton);
            tbItem.Enabled = behaviors.move == true;

            tbItem = GetToolbarButton(PropertyButton);
            tbItem.Enabled = behaviors.properties == true;

            tbItem = GetToolbarButton(UploadButton);
            tbItem.Enabled = behaviors.addFile == true;

            tbItem = GetToolbarButton(UploadClientButton);
            tbItem.Enabled = behaviors.addFile == true;

            tbItem = GetToolbarButton(NewFolderButton);
            tbItem.Enabled = behaviors.addFolder == true;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Joins a row name to the directory that GetCurrentRemoteDirectory resolves, using the page's
    /// ConcatenatePath.
    /// </summary>
    private string ConcatenatePathToCurDir(string path)
    {
        return this.ConcatenatePath(GetCurrentRemoteDirectory(), path);
    }

    /// <summary>
    /// A name click treats the row as a folder when its "icon" image URL contains "folder". Folders
    /// are navigated into; anything else is handed to DownloadPath with isFolder false, so it gets
    /// the octet-stream type.
    /// </summary>
    protected void RemoteContentItem_Click(object source, EventArgs e)
    {
        try
        {
            LinkButton linkButton = source as LinkButton;
            if (linkButton != null)
            {
                Label label = linkButton.FindControl("RemoteContentNameLabel") as Label;
                if (label != null && label.Text.Length > 0)
                {
                    bool isFolder = false;
                    Image folderImg = linkButton.Parent.FindControl("icon") as Image;
                    if (folderImg != null && folderImg.ImageUrl.Contains("folder"))
                    {
                        isFolder = true;
                    }

                    string path = ConcatenatePathToCurDir(label.Text);
                    if (isFolder)
                    {
                        SetCurrentRemoteDirectory(path);
                    }
                    else
                    {
                        DownloadPath(path, isFolder);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Nothing is sent from here. The MIME type ("application/zip" for folders) and the path are
    /// stored in session, and a startup script calling reloadDownloadFrame() is registered.
    /// DownloadButton serves as the script key, so one type and key is registered only once per
    /// response.
    /// </summary>
    protected void DownloadPath(String path, bool isFolder)
    {
        try
        {
            this.Session["DownloadMimeType"] = (isFolder == true) ? "application/zip" : "application/octet-stream";
            this.Session["DownloadItem"] = path;
            ScriptManager.RegisterStartupScript(this, this.GetType(), DownloadButton, "reloadDownloadFrame();", true);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    #region GridViewEventHandlers

    /// <summary>
    /// Always sets DataSource. It calls DataBind only when bind is true, because the NeedDataSource
    /// handler passes false and the grid then binds by itself. A non-zero status shows the server's
    /// message, and code 5012 clears the session and redirects to Logon.aspx.
    /// </summary>
    protected void BindListView(bool bind)
    {
        try
        {
            SRT.Titan.Interop.ServerAPIResult status = null;
            this.RemoteContentListView.DataSource =
                RemoteContentProvider.SelectDirectoryContent(this, ListFilter.All,
                                                             this.GetCurrentRemoteDirectory(), out status);
            if (status.ErrorCode == 0)
            {
                if (bind)
                {
                    RemoteContentListView.DataBind();
                }
                UpdateStatusBarCount();
            }
            else
            {
                UpdateErrorMessage(this.SRTServer.GetErrorMessage(status.ErrorCode));
                if (status.ErrorCode == 5012)
                {
                    this.CleanupSession();
                    // Passing false leaves the response running, so the methods that called this
                    // one continue after the redirect is issued.
                    Response.Redirect("~/Logon.aspx", false);
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Counts rows whose Type is exactly "Folder" as directories and all others as files, then
    /// formats FileCountStatusText with the directory count first. Three folders and five files
    /// give format arguments (3, 5). Nothing changes unless the data source is a
    /// List&lt;FileElement&gt;.
    /// </summary>
    private void UpdateStatusBarCount()
    {
        try
        {
            List<FileElement> dataSource = this.RemoteContentListView.DataSource as List<FileElement>;
            if (dataSource != null)
            {
                int fileCount = 0;
                int dirCount = 0;
                for (int i = 0; i < dataSource.Count; i++)
                {
                    if (dataSource[i].Type == "Folder")
                    {
                        dirCount++;
                    }
                    else
                    {
                        fileCount++;
                    }
                }
                this.StatusMessage.Text = String.Format(this.FileCountStatusText.Text, dirCount, fileCount);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }


    /// <summary>
    /// Handler for Need DataSource event
    /// </summary>
    protected void RemoteContentListView_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
    {
        try
        {
            BindListView(false);
            UpdateUIState();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    #endregion GridViewEventHandlers

    #region ToolbarEventHandlers

    /// <summary>
    /// No action when GetParentDirectory returns null. SetCurrentRemoteDirectory still checks list
    /// permission on the parent.
    /// </summary>
    protected void UpButton_Click(object sender, EventArgs e)
    {
        try
        {
            String parentDir = RemoteContentProvider.GetParentDirectory(GetCurrentRemoteDirectory());
            if (parentDir != null)
            {
                SetCurrentRemoteDirectory(parentDir);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Navigates when the trimmed text names a directory; otherwise it enables and shows the
    /// validator. Unlike RemoteURlValidation, this path does not append "." to a trailing slash.
    /// </summary>
    protected void Go_Click(Object o, EventArgs e)
    {
        try
        {
            string path = this.RemoteLocationCombobox.Text.Trim();
            if (path.Length > 0)
            {
                if (RemoteContentProvider.IsDirectory(this, path))
                {
                    SetCurrentRemoteDirectory(path);
                }
                else
                {
                    this.RemoteLocationURLValidator.Enabled = true;
                    this.RemoteLocationURLValidator.Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    #endregion ToolbarEventHandlers

    #region ContextMenuEventHandlers

    /// <summary>
    /// Rebinds the grid with an explicit DataBind and then refreshes the toolbar, location box and
    /// error cell.
    /// </summary>
    private void Refresh()
    {
        try
        {
            BindListView(true);
            UpdateUIState();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Deletes each checked item in turn and continues after a failure. A row whose Behavior
    /// contains all bits of FileElement.folderBehavior goes to DeleteFolder with force passed as 1;
    /// every other row goes to DeleteFile. errMsg keeps the last failure message. Code 5012 clears
    /// the session, redirects and returns at once, skipping the refresh.
    /// </summary>
    private void DeleteSelected()
    {
        try
        {
            bool force = true;
            int error = 0;
            string errMsg = "";

            List<FileItemInfo> selection = GetSelectedItems();
            if (selection.Count > 0)
            {
                foreach (FileItemInfo fileInfo in selection)
                {
                    string itemPath = fileInfo.Path;
                    if ((fileInfo.Behavior & FileElement.folderBehavior) == FileElement.folderBehavior)
                    {
                        error = this.SRTFileSystem.DeleteFolder(this.SRTSession, itemPath, Convert.ToInt32(force));
                    }
                    else
                    {
                        error = this.SRTFileSystem.DeleteFile(this.SRTSession, itemPath);
                    }
                    if (error != 0)
                    {
                        errMsg = this.SRTServer.GetErrorMessage(error);
                        UpdateErrorMessage(this.SRTServer.GetErrorMessage(error));
                        if (error == 5012)
                        {
                            this.CleanupSession();
                            Response.Redirect("~/Logon.aspx", false);
                            return;
                        }
                    }
                }
                Refresh();
                // Runs after Refresh, so it replaces any message that UpdateUIState just set. When
                // every delete succeeded, errMsg is empty and the message cell is cleared.
                UpdateErrorMessage(errMsg);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Writes msg as InnerHtml, so it is rendered as markup rather than as plain text.
    /// </summary>
    private void UpdateErrorMessage(String msg)
    {
        try
        {
            this.ErrorMessage.InnerHtml = msg;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Checks list permission on the parent so it can show a parent-specific message;
    /// SetCurrentRemoteDirectory then checks the same permission again.
    /// </summary>
    private void GoUpOneLevel()
    {
        try
        {
            String parentDir = RemoteContentProvider.GetParentDirectory(GetCurrentRemoteDirectory());
            if (parentDir != null)
            {
                String permission = GetFilePermission(parentDir);
                if (CanListFiles(permission))
                {
                    SetCurrentRemoteDirectory(parentDir);
                }
                else
                {
                    UpdateErrorMessage("Access Denied: no permissions to view parent folder");
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Only the first checked item is used; the download button is enabled only when exactly one
    /// row is checked. The server's IsDirectory answer chooses between the zip and octet-stream
    /// types.
    /// </summary>
    private void DownloadSelection()
    {
        try
        {
            List<FileItemInfo> selection = GetSelectedItems();
            if (selection.Count > 0)
            {
                bool folder = RemoteContentProvider.IsDirectory(this, selection[0].Path);
                DownloadPath(selection[0].Path, folder);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Uses the "UsersHomeDir" that GetCurrentRemoteDirectory stored on first resolution, or "/"
    /// when it is missing. Refresh rebinds again after SetCurrentRemoteDirectory, which has already
    /// bound once on success.
    /// </summary>
    private void GoHome()
    {
        try
        {
            String homeDir = (String)this.Session["UsersHomeDir"];
            if (String.IsNullOrEmpty(homeDir))
            {
                homeDir = "/"; //defaults to root
            }
            SetCurrentRemoteDirectory(homeDir);
            Refresh();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Clears the session and redirects to Logon.aspx without ending the response, so
    /// RemoteToolbar_OnClick still runs UpdateToolbarState afterwards.
    /// </summary>
    private void Logout()
    {
        try
        {
            this.CleanupSession();
            Response.Redirect("~/Logon.aspx", false);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Dispatches on CommandName. Command names not listed in the switch reach no case and only get
    /// the toolbar update at the end.
    /// </summary>
    protected void RemoteToolbar_OnClick(object sender, RadToolBarEventArgs e)
    {
        try
        {
            RadToolBarButton tbutton = e.Item as RadToolBarButton;
            if (tbutton != null)
            {
                switch (tbutton.CommandName)
                {
                    case HomeButton:
                        GoHome();
                        break;
                    case LogoutButton:
                        {
                            Logout();
                        }
                        break;
                    case RefreshButton:
                        {
                            Refresh();
                        }
                        break;
                    case GoUpButton:
                        {
                            GoUpOneLevel();
                        }
                        break;
                    case DeleteButton:
                        DeleteSelected();
                        break;
                    case DownloadButton:
                        DownloadSelection();
                        break;
                }
            }
            // Recomputes button states after every click, including unhandled commands, so they
            // match the current selection and permissions.
            this.UpdateToolbarState();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    #endregion ContextMenuEventHandlers
}
