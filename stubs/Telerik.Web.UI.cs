// Stand-in for Telerik.Web.UI, which no registry serves: only the types and members that the
// project's files and markup use, rendered as plain HTML with full postbacks (no AJAX, no skins).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    // Plain containers: they render their children, or nothing where they have none.
    public class RadCodeBlock : Control { }
    public class RadStyleSheetManager : Control { }
    public class RadScriptManager : ScriptManager { }
    public class RadAjaxManager : Control { }
    public class RadAjaxLoadingPanel : Panel { }
    public class RadSplitter : Panel { }
    public class RadPane : Panel { }

    #region Grid

    public class GridNeedDataSourceEventArgs : EventArgs { }
    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);

    /// <summary>A column whose cells are made from its templates.</summary>
    public class GridTemplateColumn
    {
        private TableItemStyle _itemStyle = new TableItemStyle();
        public string UniqueName { get; set; }
        public string HeaderText { get; set; }
        public TableItemStyle ItemStyle { get { return _itemStyle; } }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridItem))]
        public ITemplate HeaderTemplate { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridItem))]
        public ITemplate ItemTemplate { get; set; }
    }

    /// <summary>
    /// Only template columns exist here, whereas Telerik's RadGrid also offers bound, button and
    /// other column kinds, and its GridColumnCollection holds any GridColumn rather than just
    /// GridTemplateColumn.
    /// </summary>
    public class GridColumnCollection : Collection<GridTemplateColumn> { }

    /// <summary>A row of the grid, the naming and data container of its cells' controls.</summary>
    public class GridItem : TableRow, INamingContainer, IDataItemContainer
    {
        private object _dataItem;
        private int _index;

        public GridItem(object dataItem, int index)
        {
            _dataItem = dataItem;
            _index = index;
        }

        public bool Selected { get; set; }
        public object DataItem { get { return _dataItem; } }
        public int DataItemIndex { get { return _index; } }
        public int DisplayIndex { get { return _index; } }
    }

    public class GridDataItem : GridItem
    {
        public GridDataItem(object dataItem, int index) : base(dataItem, index) { }
    }

    public class GridTableView
    {
        private GridColumnCollection _columns = new GridColumnCollection();
        private List<GridDataItem> _items = new List<GridDataItem>();
        private RadGrid _owner;

        internal GridTableView(RadGrid owner)
        {
            _owner = owner;
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns { get { return _columns; } }

        public List<GridDataItem> Items
        {
            get
            {
                _owner.CreateRows();
                return _items;
            }
        }

        internal List<GridDataItem> ItemList { get { return _items; } }

        /// <summary>
        /// An unknown name gives null here, unlike Telerik's GetColumn, which throws and leaves
        /// null-returning lookup to GetColumnSafe.
        /// </summary>
        public GridTemplateColumn GetColumn(string uniqueName)
        {
            foreach (GridTemplateColumn column in _columns)
            {
                if (column.UniqueName == uniqueName)
                    return column;
            }
            return null;
        }
    }

    /// <summary>
    /// A table of template columns. NeedDataSource is raised when the grid binds without data;
    /// the rows are rebuilt from view state on a postback, so that their controls' events reach the page.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadGrid : CompositeDataBoundControl
    {
        private GridTableView _master;

        public RadGrid()
        {
            _master = new GridTableView(this);
        }

        public event GridNeedDataSourceEventHandler NeedDataSource;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView { get { return _master; } }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        internal void CreateRows()
        {
            EnsureChildControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack && DataSource == null)
                DataBind();
        }

        /// <summary>
        /// Telerik's RadGrid raises NeedDataSource by itself whenever it needs data, such as on
        /// first load, on Rebind or when paging. This stub raises it only from DataBind while
        /// DataSource is null, and OnLoad calls DataBind only on the first request, so a postback
        /// rebuilds rows from view state without asking the page for data.
        /// </summary>
        public override void DataBind()
        {
            if (DataSource == null && NeedDataSource != null)
                NeedDataSource(this, new GridNeedDataSourceEventArgs());
            base.DataBind();
        }

        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            _master.ItemList.Clear();
            Table table = new Table();
            Controls.Add(table);

            GridItem header = new GridItem(null, -1);
            foreach (GridTemplateColumn column in _master.Columns)
            {
                TableHeaderCell cell = new TableHeaderCell();
                if (column.HeaderTemplate != null)
                    column.HeaderTemplate.InstantiateIn(cell);
                else
                    cell.Text = column.HeaderText;
                header.Cells.Add(cell);
            }
            table.Rows.Add(header);

            int count = 0;
            if (dataSource != null)
            {
                foreach (object dataItem in dataSource)
                {
                    GridDataItem item = new GridDataItem(dataItem, count);
                    foreach (GridTemplateColumn column in _master.Columns)
                    {
                        TableCell cell = new TableCell();
                        if (column.ItemTemplate != null)
                            column.ItemTemplate.InstantiateIn(cell);
                        item.Cells.Add(cell);
                    }
                    table.Rows.Add(item);
                    if (dataBinding)
                        item.DataBind();
                    _master.ItemList.Add(item);
                    count++;
                }
            }
            return count;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            foreach (GridDataItem item in _master.ItemList)
            {
                for (int i = 0; i < item.Cells.Count && i < _master.Columns.Count; i++)
                    item.Cells[i].MergeStyle(_master.Columns[i].ItemStyle);
            }
            base.Render(writer);
        }
    }

    #endregion

    #region ToolBar

    public class RadToolBarItem
    {
        private bool _enabled = true;
        public string Text { get; set; }
        public Unit Width { get; set; }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class RadToolBarButton : RadToolBarItem
    {
        private bool _postBack = true;
        public string CommandName { get; set; }
        public bool IsSeparator { get; set; }

        /// <summary>False: the click runs the toolbar's OnClientButtonClicking function instead.</summary>
        public bool PostBack { get { return _postBack; } set { _postBack = value; } }
    }

    public class RadToolBarItemCollection : Collection<RadToolBarItem> { }

    public class RadToolBarEventArgs : EventArgs
    {
        private RadToolBarItem _item;

        public RadToolBarEventArgs(RadToolBarItem item)
        {
            _item = item;
        }

        public RadToolBarItem Item { get { return _item; } }
    }

    public delegate void RadToolBarEventHandler(object sender, RadToolBarEventArgs e);

    /// <summary>A row of buttons; a click on an enabled one posts back and raises ButtonClick.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadToolBar : WebControl, IPostBackEventHandler
    {
        private RadToolBarItemCollection _items = new RadToolBarItemCollection();

        public RadToolBar() : base(HtmlTextWriterTag.Div) { }

        public event RadToolBarEventHandler ButtonClick;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadToolBarItemCollection Items { get { return _items; } }

        /// <summary>
        /// Telerik calls this client handler for every button click, with sender and event
        /// arguments that can cancel the postback. Here the function is called only for buttons
        /// whose PostBack is false, and it gets the button's CommandName as its one argument, so a
        /// handler written for Telerik's arguments will not work.
        /// </summary>
        public string OnClientButtonClicking { get; set; }

        protected override object SaveViewState()
        {
            bool[] enabled = new bool[_items.Count];
            for (int i = 0; i < enabled.Length; i++)
                enabled[i] = _items[i].Enabled;
            return new object[] { base.SaveViewState(), enabled };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            bool[] enabled = (bool[])state[1];
            for (int i = 0; i < enabled.Length && i < _items.Count; i++)
                _items[i].Enabled = enabled[i];
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index;
            if (int.TryParse(eventArgument, out index) && index >= 0 && index < _items.Count
                && _items[index].Enabled && ButtonClick != null)
            {
                ButtonClick(this, new RadToolBarEventArgs(_items[index]));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                RadToolBarButton button = _items[i] as RadToolBarButton;
                if (button != null && button.IsSeparator)
                {
                    writer.Write("<span class=\"rtbSeparator\">|</span>");
                    continue;
                }
                RadToolBarItem item = _items[i];
                if (!item.Width.IsEmpty)
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, item.Width.ToString());
                if (button != null)
                    writer.AddAttribute("data-command", button.CommandName);
                if (item.Enabled)
                {
                    string href = (button != null && !button.PostBack)
                        ? "javascript:" + OnClientButtonClicking + "('" + button.CommandName + "')"
                        : Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString());
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtbItem");
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtbItem rtbDisabled");
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                }
                writer.WriteEncodedText(item.Text ?? "");
                writer.RenderEndTag();
            }
        }
    }

    #endregion

    #region Window

    /// <summary>A dialog frame, hidden until openRadWindow(id, url) of RadWindow.js shows it.</summary>
    public class RadWindow : WebControl
    {
        public RadWindow() : base(HtmlTextWriterTag.Div) { }

        public string Title { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "RadWindow");
            writer.AddStyleAttribute("display", "none");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"rwTitle\">");
            writer.WriteEncodedText(Title ?? "");
            writer.Write("<a href=\"javascript:closeRadWindow(false)\">&times;</a></div><iframe name=\"");
            writer.Write(ClientID);
            writer.Write("\" style=\"width:100%;height:90%;border:0\"></iframe>");
        }
    }

    /// <summary>Holds the page's RadWindows and brings in their script.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class RadWindowManager : WebControl
    {
        public RadWindowManager() : base(HtmlTextWriterTag.Div) { }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(RadWindowManager), "RadWindow",
                ResolveClientUrl("~/Scripts/RadWindow.js"));
        }
    }

    #endregion

    #region TreeView

    /// <summary>
    /// Telerik's enum also has ServerSideCallBack and WebService modes, which are absent here.
    /// </summary>
    public enum TreeNodeExpandMode
    {
        ClientSide = 0,
        ServerSide = 1,
    }

    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private RadTreeNode _owner;

        internal RadTreeNodeCollection(RadTreeNode owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class RadTreeNode
    {
        private RadTreeNodeCollection _nodes;

        public RadTreeNode()
        {
            _nodes = new RadTreeNodeCollection(this);
        }

        public RadTreeNode(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public string ImageUrl { get; set; }
        public bool Expanded { get; set; }
        public bool Selected { get; set; }
        public TreeNodeExpandMode ExpandMode { get; set; }
        public RadTreeNode Parent { get; internal set; }
        public RadTreeNodeCollection Nodes { get { return _nodes; } }
    }

    public class RadTreeNodeEventArgs : EventArgs
    {
        private RadTreeNode _node;

        public RadTreeNodeEventArgs(RadTreeNode node)
        {
            _node = node;
        }

        public RadTreeNode Node { get { return _node; } }
    }

    public delegate void RadTreeNodeEventHandler(object sender, RadTreeNodeEventArgs e);

    /// <summary>
    /// A tree of nodes kept in view state. A click on a node selects it in the hidden field named
    /// after the tree (its index path, such as 0_1); a server-side node's "+" posts back NodeExpand.
    /// </summary>
    public class RadTreeView : WebControl, IPostBackDataHandler, IPostBackEventHandler
    {
        private RadTreeNodeCollection _nodes = new RadTreeNodeCollection(null);

        public RadTreeView() : base(HtmlTextWriterTag.Div) { }

        public event RadTreeNodeEventHandler NodeExpand;

        public RadTreeNodeCollection Nodes { get { return _nodes; } }

        public RadTreeNode SelectedNode { get { return FindSelected(_nodes); } }

        private static RadTreeNode FindSelected(RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                RadTreeNode found = node.Selected ? node : FindSelected(node.Nodes);
                if (found != null)
                    return found;
            }
            return null;
        }

        private RadTreeNode FindNode(string path)
        {
            RadTreeNode node = null;
            RadTreeNodeCollection nodes = _nodes;
            foreach (string part in (path ?? "").Split('_'))
            {
                int index;
                if (!int.TryParse(part, out index) || index < 0 || index >= nodes.Count)
                    return null;
                node = nodes[index];
                nodes = node.Nodes;
            }
            return node;
        }

        private static object[] SaveNodes(RadTreeNodeCollection nodes)
        {
            object[] state = new object[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                RadTreeNode n = nodes[i];
                // Selected is not stored in this stub's view state. After a postback the selection
                // comes only from the hidden field, which always renders empty, so a postback
                // without a fresh click leaves no node selected. Telerik keeps the selection
                // across postbacks, and it also has a NodeClick server event that this stub lacks.
                state[i] = new object[] { n.Text, n.Value, n.ImageUrl, n.Expanded, (int)n.ExpandMode, SaveNodes(n.Nodes) };
            }
            return state;
        }

        private static void LoadNodes(RadTreeNodeCollection nodes, object[] state)
        {
            foreach (object[] s in state)
            {
                RadTreeNode n = new RadTreeNode((string)s[0]);
                n.Value = (string)s[1];
                n.ImageUrl = (string)s[2];
                n.Expanded = (bool)s[3];
                n.ExpandMode = (TreeNodeExpandMode)(int)s[4];
                nodes.Add(n);
                LoadNodes(n.Nodes, (object[])s[5]);
            }
        }

        protected override object SaveViewState()
        {
            return new object[] { base.SaveViewState(), SaveNodes(_nodes) };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            _nodes.Clear();
            LoadNodes(_nodes, (object[])state[1]);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            RadTreeNode node = FindNode(postCollection[postDataKey]);
            if (node != null)
                node.Selected = true;
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        public void RaisePostBackEvent(string eventArgument)
        {
            RadTreeNode node = FindNode(eventArgument);
            if (node != null && NodeExpand != null)
            {
                node.Expanded = true;
                NodeExpand(this, new RadTreeNodeEventArgs(node));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RadTreeNode selected = SelectedNode;
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "_selected\" value=\"\" />");
            RenderNodes(writer, _nodes, "", selected);
        }

        private void RenderNodes(HtmlTextWriter writer, RadTreeNodeCollection nodes, string prefix, RadTreeNode selected)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            for (int i = 0; i < nodes.Count; i++)
            {
                RadTreeNode node = nodes[i];
                string path = prefix + i;
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                if (node.ExpandMode == TreeNodeExpandMode.ServerSide && !node.Expanded)
                    writer.Write("<a class=\"rtPlus\" href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, path) + "\">+</a> ");
                if (!string.IsNullOrEmpty(node.ImageUrl))
                    writer.Write("<img src=\"" + ResolveClientUrl(node.ImageUrl) + "\" alt=\"\" /> ");
                writer.Write("<a class=\"rtIn" + (node == selected ? " rtSelected" : "") + "\" data-node=\"" + path
                    + "\" href=\"javascript:void(0)\" onclick=\"document.getElementById('" + ClientID + "_selected').value='" + path
                    + "';\">");
                writer.WriteEncodedText(node.Text ?? "");
                writer.Write("</a>");
                if (node.Nodes.Count > 0)
                    RenderNodes(writer, node.Nodes, path + "_", selected);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    #endregion
}
