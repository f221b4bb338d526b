/*
 * Lets the user pick a destination folder for a file or folder and then moves it there by renaming
 * its path on the server. On the first load, Page_Load stores the item from the "src" request
 * value in Session["MoveItem"] and roots a folder tree at Session["UsersHomeDir"].
 * BindTreeToDirectory fills the tree one level at a time, first for the root and then each time a
 * node is expanded. Ok_Click rebuilds the chosen folder's path from the node texts, appends the
 * item's name and calls RenameFile. Cancel, a missing "src" or a successful rename closes the
 * dialog.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

public class MoveDialog : SRTPage
{
    #region Controls
    protected Label InjectScript;
    protected System.Web.UI.ScriptManager ScriptManager;
    protected RadTreeView MoveTreeView;
    protected Button Ok;
    protected Button Cancel;
    protected Label ErrorMessage;
    protected HtmlForm MoveForm;
    #endregion

    #region Event Handlers
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The tree is built only on the first request, so node expansions and button clicks
            // keep the tree they posted back with.
            if (!Page.IsPostBack)
            {
                string src = Request["src"];
                if (String.IsNullOrEmpty(src))
                {
                    CloseDialog(false);
                }
                else
                {
                    // Later postbacks read the item to move from the session, so Ok_Click and
                    // BindTreeToDirectory work only after this first load has run.
                    Session["MoveItem"] = src.Trim();
                    string usersHomeDir = (string)Session["UsersHomeDir"];
                    if (!String.IsNullOrEmpty(usersHomeDir))
                    {
                        RadTreeNode rootNode = new RadTreeNode(usersHomeDir);
                        if (rootNode != null)
                        {
                            rootNode.ImageUrl = "~/App_Themes/" + Page.Theme + "/Images/folder.gif";
                            rootNode.Expanded = true;
                            MoveTreeView.Nodes.Add(rootNode);
                            BindTreeToDirectory(usersHomeDir, rootNode);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    protected override bool IsDialog()
    {
        return true;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Adds the subfolders of dirPath as children of parentNode, leaving out the item being moved.
    /// If the server reports an error, no children are added and the error text is shown instead.
    /// </summary>
    private void BindTreeToDirectory(string dirPath, RadTreeNode parentNode)
    {
        try
        {
            string item = (string)Session["MoveItem"];
            if (!String.IsNullOrEmpty(item))
            {
                SRT.Titan.Interop.ServerAPIResult result = null;
                IEnumerable content = RemoteContentProvider.SelectDirectoryContent(this, ListFilter.Folders, dirPath, out result);
                if (result.ErrorCode == 0)
                {
                    foreach (FileElement fe in content)
                    {
                        // The compare ignores case, so "/A/B" also leaves out "/a/b". A moved
                        // folder never gets a node, so neither it nor anything below it can be
                        // chosen as the destination.
                        if (item.ToLower() != fe.Path.ToLower())
                        {
                            RadTreeNode node = new RadTreeNode(fe.Name);
                            // Each child loads its own subfolders only when it is expanded,
                            // through MoveTreeView_NodeExpand, using the full path stored in
                            // Value.
                            node.ExpandMode = TreeNodeExpandMode.ServerSide;
                            node.Value = fe.Path;
                            node.ImageUrl = "~/App_Themes/" + Page.Theme + "/Images/folder.gif";
                            parentNode.Nodes.Add(node);
                        }
                    }
                }
                else
                {
                    ErrorMessage.Text = SRTServer.GetErrorMessage(result.ErrorCode);
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
    #endregion

    #region Button Click Callbacks
    /// <summary>
    /// Builds the destination path from the selected node's Text and the Text of each of its
    /// ancestors. Value is not used because the root node has no Value.
    /// </summary>
    protected void Ok_Click(object sender, EventArgs e)
    {
        try
        {
            RadTreeNode node = MoveTreeView.SelectedNode;
            if (node != null)
            {
                string destPath = null;
                // Walks from the selected node up to the root, adding each parent name at the
                // front. With root "/home/u", child "docs" and selected node "a", the path becomes
                // "a", then "docs/a", then "/home/u/docs/a".
                for (; node != null; node = node.Parent as RadTreeNode)
                {
                    if (destPath == null)
                    {
                        destPath = node.Text;
                    }
                    else
                    {
                        // A root of "/" adds no extra slash, giving "/docs/a" rather than
                        // "//docs/a".
                        if (node.Text == "/")
                        {
                            destPath = node.Text + destPath;
                        }
                        else
                        {
                            destPath = node.Text + "/" + destPath;
                        }
                    }
                }

                if (!destPath.EndsWith("/"))
                {
                    destPath += "/";
                }

                string item = (string)Session["MoveItem"];
                if (!String.IsNullOrEmpty(item))
                {
                    // Only the last segment of the item is kept. "/home/u/x.txt" moved to
                    // "/home/u/docs/a/" becomes "/home/u/docs/a/x.txt". An item with no "/" is not
                    // moved.
                    int lastSlashIndex = item.LastIndexOf("/");
                    if (lastSlashIndex >= 0)
                    {
                        destPath += item.Substring(lastSlashIndex + 1);

                        SRT.Titan.Interop.ServerAPIResult result = SRTFileSystem.RenameFile(SRTSession, item, destPath);
                        if (result.ErrorCode == 0)
                        {
                            CloseDialog(true);
                        }
                        else
                        {
                            ErrorMessage.Text = SRTServer.GetErrorMessage(result.ErrorCode);
                            // Session not valid?
                            if (result.ErrorCode == 5012)
                            {
                                CleanupSession();

                                // Send back to logon page
                                Response.Redirect("~/Logon.aspx", false);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    protected void Cancel_Click(object sender, EventArgs e)
    {
        try
        {
            CloseDialog(false);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    protected void MoveTreeView_NodeExpand(object sender, RadTreeNodeEventArgs e)
    {
        RadTreeNode node = e.Node;
        // Clearing the children first means expanding the same node again reloads its folders
        // without adding duplicates.
        node.Nodes.Clear();
        BindTreeToDirectory(node.Value, node);
    }
    #endregion
}
