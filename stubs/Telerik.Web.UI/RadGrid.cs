// Stand-in for Telerik's RadGrid: binds a DataSource (at DataBind, or by itself at PreRender),
// applies MasterTableView.FilterExpression as a DataView RowFilter, sorts, pages, and raises the
// grid events this console handles. The shown rows' cells and data keys live in ViewState, so a
// command posted back from a row finds its item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class RadGrid : CompositeDataBoundControl
    {
        private static readonly int[] PageSizes = { 10, 20, 50 };
        private readonly GridTableView masterTableView;
        private bool bindAtPreRender;

        public RadGrid()
        {
            masterTableView = new GridTableView(this);
        }

        public event EventHandler<GridPageChangedEventArgs> PageIndexChanged;
        public event EventHandler<GridPageSizeChangedEventArgs> PageSizeChanged;
        public event EventHandler<GridSortCommandEventArgs> SortCommand;
        public event EventHandler<GridItemEventArgs> ItemDataBound;
        public event EventHandler<GridCommandEventArgs> EditCommand;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridTableView MasterTableView
        {
            get { return masterTableView; }
        }

        public bool AllowPaging { get; set; }

        public bool AllowSorting { get; set; }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        public override object DataSource
        {
            get { return base.DataSource; }
            set
            {
                base.DataSource = value;
                bindAtPreRender = true;
            }
        }

        private int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 0); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        internal string FilterExpression
        {
            get { return (string)ViewState["FilterExpression"] ?? ""; }
            set { ViewState["FilterExpression"] = value; }
        }

        internal object GetDataKeyValue(int itemIndex, string keyName)
        {
            object[] keys = (object[])((ArrayList)ViewState["DataKeys"])[itemIndex];
            return keys[Array.IndexOf(masterTableView.DataKeyNames, keyName)];
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "RadGrid");
            base.AddAttributesToRender(writer);
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (bindAtPreRender)
            {
                DataBind();
            }
            base.OnPreRender(e);
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            bindAtPreRender = false;
            base.PerformDataBinding(data);
        }

        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            List<GridColumn> columns = new List<GridColumn>(masterTableView.Columns);
            List<object> rows = new List<object>();
            ArrayList keys = new ArrayList();
            if (dataBinding)
            {
                // Filtering, sorting and column generation happen only when the source resolves to
                // a DataView, as a DataTable or DataView does. Any other source is listed
                // unfiltered and unsorted, whereas Telerik's grid also sorts and filters other
                // enumerable sources.
                DataView view = dataSource as DataView;
                if (view != null)
                {
                    string sort = (string)ViewState["SortExpression"];
                    if (sort != null)
                    {
                        sort = "[" + sort + "]" + ((bool)ViewState["SortDescending"] ? " DESC" : " ASC");
                    }
                    view = new DataView(view.Table, FilterExpression, sort, DataViewRowState.CurrentRows);
                    dataSource = view;
                    // Columns are generated only when none are declared, and there is no
                    // AutoGenerateColumns property. In Telerik's grid, generation is on by default
                    // and the generated columns follow any declared ones.
                    if (columns.Count == 0)
                    {
                        List<string> fields = new List<string>();
                        foreach (DataColumn column in view.Table.Columns)
                        {
                            fields.Add(column.ColumnName);
                        }
                        ViewState["AutoColumns"] = fields.ToArray();
                    }
                }
                List<object> all = new List<object>();
                foreach (object row in dataSource)
                {
                    all.Add(row);
                }
                int pageCount = AllowPaging ? Math.Max(1, (all.Count + PageSize - 1) / PageSize) : 1;
                CurrentPageIndex = Math.Min(CurrentPageIndex, pageCount - 1);
                ViewState["PageCount"] = pageCount;
                int first = AllowPaging ? CurrentPageIndex * PageSize : 0;
                rows = all.GetRange(first, AllowPaging ? Math.Min(PageSize, all.Count - first) : all.Count);
                ViewState["DataKeys"] = keys;
            }
            else
            {
                foreach (object row in dataSource)
                {
                    rows.Add(row);
                }
            }
            if (columns.Count == 0 && ViewState["AutoColumns"] != null)
            {
                foreach (string field in (string[])ViewState["AutoColumns"])
                {
                    columns.Add(new GridBoundColumn { DataField = field, HeaderText = field });
                }
            }

            Table table = new Table { ID = "t", CssClass = "rgMasterTable" };
            Controls.Add(table);
            TableHeaderRow header = new TableHeaderRow();
            table.Rows.Add(header);
            for (int c = 0; c < columns.Count; c++)
            {
                TableHeaderCell cell = new TableHeaderCell();
                header.Cells.Add(cell);
                GridBoundColumn bound = columns[c] as GridBoundColumn;
                if (AllowSorting && bound != null)
                {
                    cell.Controls.Add(new LinkButton { ID = "s" + c, Text = bound.HeaderText, CommandName = "Sort", CommandArgument = bound.DataField });
                }
                else
                {
                    cell.Text = columns[c].HeaderText;
                }
            }

            for (int r = 0; r < rows.Count; r++)
            {
                GridDataItem item = new GridDataItem(masterTableView, r, columns);
                table.Rows.Add(item);
                for (int c = 0; c < columns.Count; c++)
                {
                    TableCell cell = new TableCell();
                    item.Cells.Add(cell);
                    columns[c].InitializeCell(cell, r);
                    if (dataBinding)
                    {
                        columns[c].FillCell(cell, rows[r]);
                    }
                }
                if (dataBinding)
                {
                    object[] rowKeys = new object[masterTableView.DataKeyNames.Length];
                    for (int k = 0; k < rowKeys.Length; k++)
                    {
                        object value = DataBinder.GetPropertyValue(rows[r], masterTableView.DataKeyNames[k]);
                        rowKeys[k] = value is DBNull ? null : value;
                    }
                    keys.Add(rowKeys);
                    // Only data rows raise ItemDataBound here; Telerik's grid raises it for
                    // header, pager and other items as well.
                    if (ItemDataBound != null)
                    {
                        ItemDataBound(this, new GridItemEventArgs(item));
                    }
                }
            }

            if (AllowPaging)
            {
                TableRow pager = new TableRow { CssClass = "rgPager" };
                table.Rows.Add(pager);
                TableCell cell = new TableCell { ColumnSpan = Math.Max(1, columns.Count) };
                pager.Cells.Add(cell);
                int pageCount = (int)(ViewState["PageCount"] ?? 1);
                for (int p = 0; p < pageCount; p++)
                {
                    cell.Controls.Add(new LinkButton { ID = "p" + p, Text = (p + 1).ToString(), CommandName = "Page", CommandArgument = p.ToString(), Enabled = p != CurrentPageIndex });
                    cell.Controls.Add(new LiteralControl(" "));
                }
                cell.Controls.Add(new LiteralControl(" Page size: "));
                foreach (int size in PageSizes)
                {
                    cell.Controls.Add(new LinkButton { ID = "z" + size, Text = size.ToString(), CommandName = "PageSize", CommandArgument = size.ToString(), Enabled = size != PageSize });
                    cell.Controls.Add(new LiteralControl(" "));
                }
            }
            return rows.Count;
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            GridCommandEventArgs gridCommand = args as GridCommandEventArgs;
            CommandEventArgs command = args as CommandEventArgs;
            // An Edit command only raises EditCommand. Telerik's grid also puts the row into edit
            // mode unless the handler cancels, and no edit form is ever built here.
            if (gridCommand != null && gridCommand.CommandName == "Edit")
            {
                if (EditCommand != null)
                {
                    EditCommand(this, gridCommand);
                }
                return true;
            }
            if (command == null)
            {
                return false;
            }
            switch (command.CommandName)
            {
                case "Sort":
                    string field = (string)command.CommandArgument;
                    // Sorting toggles between ascending and descending only; Telerik's grid by
                    // default also has a third, unsorted state.
                    ViewState["SortDescending"] = field == (string)ViewState["SortExpression"] && !(bool)ViewState["SortDescending"];
                    ViewState["SortExpression"] = field;
                    // The event comes after the sort state has changed and cannot cancel it.
                    // Telerik raises SortCommand before sorting, with the new sort expression and
                    // order in its arguments.
                    if (SortCommand != null)
                    {
                        SortCommand(this, new GridSortCommandEventArgs());
                    }
                    return true;
                case "Page":
                    CurrentPageIndex = int.Parse((string)command.CommandArgument);
                    if (PageIndexChanged != null)
                    {
                        PageIndexChanged(this, new GridPageChangedEventArgs());
                    }
                    return true;
                case "PageSize":
                    PageSize = int.Parse((string)command.CommandArgument);
                    CurrentPageIndex = 0;
                    if (PageSizeChanged != null)
                    {
                        PageSizeChanged(this, new GridPageSizeChangedEventArgs());
                    }
                    return true;
            }
            return false;
        }
    }

    /// <summary>The grid's table: its data keys, columns and filter.</summary>
    [ParseChildren(true)]
    public class GridTableView
    {
        private readonly RadGrid owner;
        private readonly GridColumnCollection columns = new GridColumnCollection();

        internal GridTableView(RadGrid owner)
        {
            this.owner = owner;
            DataKeyNames = new string[0];
        }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataKeyNames { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        public string FilterExpression
        {
            get { return owner.FilterExpression; }
            set { owner.FilterExpression = value; }
        }

        /// <summary>No row is ever inserted in the grid here: records open on their own edit pages.</summary>
        public bool IsItemInserted { get; set; }

        internal RadGrid Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Rebind calls DataBind on the grid's current DataSource; Telerik's Rebind raises
        /// NeedDataSource, an event this stub does not have.
        /// </summary>
        public void Rebind()
        {
            owner.DataBind();
        }

        /// <summary>No row is ever put in edit mode in the grid here, so there is nothing to clear.</summary>
        public void ClearEditItems()
        {
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
    }

    public abstract class GridColumn
    {
        private string uniqueName;

        public string HeaderText { get; set; }

        public string UniqueName
        {
            get { return uniqueName ?? DefaultUniqueName; }
            set { uniqueName = value; }
        }

        internal abstract string DefaultUniqueName { get; }

        internal virtual void InitializeCell(TableCell cell, int itemIndex)
        {
        }

        internal virtual void FillCell(TableCell cell, object dataItem)
        {
        }
    }

    /// <summary>Shows one field, formatted by DataFormatString if it has one; an empty value shows as &amp;nbsp;. The text is not HTML-encoded.</summary>
    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }

        public string DataFormatString { get; set; }

        internal override string DefaultUniqueName
        {
            get { return DataField; }
        }

        internal override void FillCell(TableCell cell, object dataItem)
        {
            object value = DataBinder.GetPropertyValue(dataItem, DataField);
            string text = value == null || value is DBNull ? "" : string.IsNullOrEmpty(DataFormatString) ? value.ToString() : string.Format(DataFormatString, value);
            cell.Text = text == "" ? "&nbsp;" : text;
        }
    }

    /// <summary>A link in each row that raises the grid's EditCommand for that row.</summary>
    public class GridEditCommandColumn : GridColumn
    {
        public GridEditCommandColumn()
        {
            EditText = "Edit";
        }

        public string EditText { get; set; }

        internal override string DefaultUniqueName
        {
            get { return "EditCommandColumn"; }
        }

        internal override void InitializeCell(TableCell cell, int itemIndex)
        {
            cell.Controls.Add(new LinkButton { ID = "e" + itemIndex, Text = EditText, CommandName = "Edit" });
        }
    }

    public class GridItem : TableRow
    {
        internal GridItem(GridTableView owner)
        {
            OwnerTableView = owner;
        }

        public GridTableView OwnerTableView { get; private set; }
    }

    public class GridDataItem : GridItem
    {
        private readonly List<GridColumn> columns;
        private readonly int itemIndex;

        internal GridDataItem(GridTableView owner, int itemIndex, List<GridColumn> columns) : base(owner)
        {
            this.itemIndex = itemIndex;
            this.columns = columns;
        }

        /// <summary>The cell of the column with that UniqueName.</summary>
        public TableCell this[string columnUniqueName]
        {
            get { return Cells[columns.FindIndex(c => c.UniqueName == columnUniqueName)]; }
        }

        public object GetDataKeyValue(string keyName)
        {
            return OwnerTableView.Owner.GetDataKeyValue(itemIndex, keyName);
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            CommandEventArgs command = args as CommandEventArgs;
            if (command == null)
            {
                return false;
            }
            RaiseBubbleEvent(this, new GridCommandEventArgs(this, command));
            return true;
        }
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(GridItem item, CommandEventArgs originalArgs) : base(originalArgs)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    /// <summary>
    /// These argument classes carry nothing, unlike Telerik's, which give the new page index, the
    /// new page size or the sort expression and order.
    /// </summary>
    public class GridPageChangedEventArgs : EventArgs
    {
    }

    public class GridPageSizeChangedEventArgs : EventArgs
    {
    }

    public class GridSortCommandEventArgs : EventArgs
    {
    }
}
