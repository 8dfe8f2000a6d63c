// Stand-in for the commercial grid/page control library: the data model of its grid. A template
// holds the columns, rows, sort order and settings of one level of the grid; the master template
// holds the top-level rows and child templates hold the rows shown under them. Written from the
// callers in 003_ZennoNorMeltaLia.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.Data
{
    /// <summary>Sorts a template's rows by the column whose Name or FieldName is PropertyName.</summary>
    public class SortDescriptor
    {
        /// <summary>
        /// A descriptor made with this public constructor always sorts ascending, because Direction
        /// has no public setter here. In Telerik both Direction and the two-argument constructor
        /// are public.
        /// </summary>
        public SortDescriptor()
        {
        }

        internal SortDescriptor(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; set; }
        internal ListSortDirection Direction { get; private set; }
    }

    /// <summary>At most one descriptor per property: adding one for a property replaces the old one.</summary>
    public class SortDescriptorCollection : Collection<SortDescriptor>
    {
        internal event EventHandler Changed;

        public void AddRange(params SortDescriptor[] descriptors)
        {
            foreach (SortDescriptor descriptor in descriptors) Add(descriptor);
        }

        public bool Contains(string propertyName)
        {
            return IndexOf(propertyName) >= 0;
        }

        internal int IndexOf(string propertyName)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Names.Same(this[i].PropertyName, propertyName)) return i;
            }
            return -1;
        }

        protected override void InsertItem(int index, SortDescriptor item)
        {
            int old = IndexOf(item.PropertyName);
            if (old >= 0)
            {
                Items.RemoveAt(old);
                if (old < index) index--;
            }
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    internal static class Names
    {
        /// <summary>Column, cell and sort names are matched without regard to case.</summary>
        public static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode
    {
        None,
        Fill
    }

    public enum RadSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// Only Bottom exists in this stub. Telerik's SystemRowPosition also has Top.
    /// </summary>
    public enum SystemRowPosition
    {
        Bottom
    }

    public class GridViewTemplate : ISupportInitialize
    {
        private GridViewAutoSizeColumnsMode _autoSizeColumnsMode;

        public GridViewTemplate()
        {
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            Templates = new GridViewTemplateCollection(this);
            SortDescriptors = new SortDescriptorCollection();
            SortDescriptors.Changed += delegate { if (Grid != null) Grid.OnSortChanged(this); };
            HeaderRow = new GridViewTableHeaderRowInfo(this);
            AllowAddNewRow = AllowDeleteRow = AllowEditRow = AllowRowResize = AllowColumnReorder = true;
            EnableSorting = ShowColumnHeaders = ShowRowHeaderColumn = AutoGenerateColumns = true;
        }

        /// <summary>Set on the master template only; child templates reach the grid through Parent.</summary>
        internal RadGridView MasterOf;
        /// <summary>The list property of a bound item whose items become this template's rows.</summary>
        internal PropertyDescriptor ChildListProperty;

        internal GridViewTemplate Parent { get; set; }
        public GridViewColumnCollection Columns { get; private set; }
        public GridViewRowCollection Rows { get; private set; }
        public GridViewTemplateCollection Templates { get; private set; }
        public SortDescriptorCollection SortDescriptors { get; private set; }
        internal GridViewTableHeaderRowInfo HeaderRow { get; private set; }

        internal RadGridView Grid
        {
            get { return MasterOf ?? (Parent == null ? null : Parent.Grid); }
        }

        internal int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public bool AllowAddNewRow { get; set; }
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowColumnReorder { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool AllowEditRow { get; set; }
        public bool AllowRowReorder { get; set; }
        public bool AllowRowResize { get; set; }
        public SystemRowPosition AddNewRowPosition { get; set; }
        public bool AutoGenerateColumns { get; set; }
        public bool EnableAlternatingRowColor { get; set; }
        public bool EnableGrouping { get; set; }
        public bool EnableSorting { get; set; }
        public bool MultiSelect { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowRowHeaderColumn { get; set; }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return _autoSizeColumnsMode; }
            set
            {
                _autoSizeColumnsMode = value;
                if (MasterOf != null) MasterOf.ApplySettings();
            }
        }

        /// <summary>Redraws the grid from the rows of its templates.</summary>
        public void Refresh()
        {
            Changed();
        }

        internal void Changed()
        {
            if (Grid != null) Grid.RefreshView();
        }

        internal GridViewRowInfo NewRow()
        {
            return Templates.Count > 0 ? new GridViewHierarchyRowInfo(this) : new GridViewDataRowInfo(this);
        }

        /// <summary>The rows in the order they are shown: sorted by SortDescriptors, ties kept in row order.</summary>
        internal IEnumerable<GridViewRowInfo> Sorted(IEnumerable<GridViewRowInfo> rows)
        {
            List<GridViewRowInfo> list = rows.ToList();
            List<KeyValuePair<GridViewDataColumn, ListSortDirection>> keys = new List<KeyValuePair<GridViewDataColumn, ListSortDirection>>();
            foreach (SortDescriptor descriptor in SortDescriptors)
            {
                GridViewDataColumn column = Columns.FirstOrDefault(c => Names.Same(c.Name, descriptor.PropertyName) || Names.Same(c.FieldName, descriptor.PropertyName));
                if (column != null) keys.Add(new KeyValuePair<GridViewDataColumn, ListSortDirection>(column, descriptor.Direction));
            }
            if (keys.Count == 0) return list;
            Comparison<GridViewRowInfo> compare = delegate(GridViewRowInfo a, GridViewRowInfo b)
            {
                foreach (KeyValuePair<GridViewDataColumn, ListSortDirection> key in keys)
                {
                    int result = CompareValues(a.Cells[key.Key].Value, b.Cells[key.Key].Value);
                    if (result != 0) return key.Value == ListSortDirection.Descending ? -result : result;
                }
                return list.IndexOf(a) - list.IndexOf(b);
            };
            List<GridViewRowInfo> sorted = new List<GridViewRowInfo>(list);
            sorted.Sort(compare);
            return sorted;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class GridViewTemplateCollection : Collection<GridViewTemplate>
    {
        private readonly GridViewTemplate _owner;

        internal GridViewTemplateCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        public void AddRange(params GridViewTemplate[] templates)
        {
            foreach (GridViewTemplate template in templates) Add(template);
        }

        protected override void InsertItem(int index, GridViewTemplate item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
            if (_owner.Grid != null) _owner.Grid.OnColumnsChanged();
        }
    }

    /// <summary>Links the rows of a child template to the parent rows whose key cells hold the same values.</summary>
    public class GridViewRelation
    {
        public string RelationName { get; set; }
        public GridViewTemplate ParentTemplate { get; set; }
        public GridViewTemplate ChildTemplate { get; set; }
        public StringCollection ParentColumnNames { get; set; }
        public StringCollection ChildColumnNames { get; set; }

        internal bool Links(GridViewRowInfo parent, GridViewRowInfo child)
        {
            if (ParentColumnNames == null || ChildColumnNames == null || ParentColumnNames.Count == 0) return false;
            for (int i = 0; i < ParentColumnNames.Count && i < ChildColumnNames.Count; i++)
            {
                GridViewCellInfo parentCell = parent.Cells[ParentColumnNames[i]];
                GridViewCellInfo childCell = child.Cells[ChildColumnNames[i]];
                if (parentCell == null || childCell == null || !Equals(parentCell.Value, childCell.Value)) return false;
            }
            return true;
        }
    }

    #region Columns

    public abstract class GridViewColumn
    {
        private string _name;
        private string _headerText;
        private Image _headerImage;
        private int _width = 100;
        private bool _isVisible = true;
        private bool _allowResize = true;
        private int _minWidth;
        private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;
        private ContentAlignment _headerTextAlignment = ContentAlignment.MiddleCenter;

        /// <summary>The WinForms column that shows this column; null for child template columns.</summary>
        internal DataGridViewColumn View;
        internal GridViewTemplate OwnerTemplate;

        public string Name
        {
            get { return _name; }
            set { _name = value; Sync(); }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; Sync(); }
        }

        /// <summary>Drawn at the right of the header.</summary>
        public Image HeaderImage
        {
            get { return _headerImage; }
            set { _headerImage = value; if (View != null && View.DataGridView != null) View.DataGridView.InvalidateCell(View.HeaderCell); }
        }

        public int Width
        {
            get { return View != null ? View.Width : _width; }
            set
            {
                _width = Math.Max(_minWidth, MaxWidth > 0 ? Math.Min(MaxWidth, value) : value);
                if (View != null) View.Width = Math.Max(2, _width);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; Sync(); }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; Sync(); }
        }

        public int MaxWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowSort { get; set; }
        public TextImageRelation TextImageRelation { get; set; }

        public bool AllowResize
        {
            get { return _allowResize; }
            set { _allowResize = value; Sync(); }
        }

        public ContentAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; Sync(); }
        }

        public ContentAlignment HeaderTextAlignment
        {
            get { return _headerTextAlignment; }
            set { _headerTextAlignment = value; Sync(); }
        }

        internal GridViewColumn()
        {
            AllowSort = true;
        }

        /// <summary>The WinForms column type that shows this column.</summary>
        internal virtual Type ViewType
        {
            get { return typeof(DataGridViewTextBoxColumn); }
        }

        internal DataGridViewColumn CreateView()
        {
            View = (DataGridViewColumn)Activator.CreateInstance(ViewType);
            View.SortMode = DataGridViewColumnSortMode.Programmatic;
            View.FillWeight = Math.Max(1, _width);
            View.Width = Math.Max(2, _width);
            Sync();
            return View;
        }

        /// <summary>Keeps the last width shown before the WinForms column is dropped.</summary>
        internal void ReleaseView()
        {
            if (View != null) _width = View.Width;
            View = null;
        }

        internal virtual void Sync()
        {
            if (View == null) return;
            View.Name = _name;
            View.HeaderText = _headerText;
            View.Visible = _isVisible;
            View.MinimumWidth = Math.Max(2, _minWidth);
            View.Resizable = _allowResize ? DataGridViewTriState.True : DataGridViewTriState.False;
            View.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)_textAlignment;
            View.HeaderCell.Style.Alignment = (DataGridViewContentAlignment)_headerTextAlignment;
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        private RadSortOrder _sortOrder;
        private string _formatString;

        public GridViewDataColumn()
        {
        }

        public GridViewDataColumn(string name, string fieldName)
        {
            Name = name;
            FieldName = fieldName;
            HeaderText = name;
        }

        /// <summary>The property of a bound item that the cells of this column show.</summary>
        public string FieldName { get; set; }
        public Type DataType { get; set; }
        public bool EnableExpressionEditor { get; set; }
        public bool DisableHTMLRendering { get; set; }

        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; Sync(); }
        }

        /// <summary>Kept as a sort descriptor of the column's template.</summary>
        public RadSortOrder SortOrder
        {
            get
            {
                if (OwnerTemplate == null) return _sortOrder;
                int i = OwnerTemplate.SortDescriptors.IndexOf(Name);
                if (i < 0) return RadSortOrder.None;
                return OwnerTemplate.SortDescriptors[i].Direction == ListSortDirection.Ascending ? RadSortOrder.Ascending : RadSortOrder.Descending;
            }
            set
            {
                _sortOrder = value;
                if (OwnerTemplate != null) ApplySortOrder();
            }
        }

        /// <summary>A sort order set before the column joined a template becomes its sort descriptor.</summary>
        internal void OnAttached()
        {
            if (_sortOrder != RadSortOrder.None) ApplySortOrder();
        }

        private void ApplySortOrder()
        {
            SortDescriptorCollection descriptors = OwnerTemplate.SortDescriptors;
            if (_sortOrder != RadSortOrder.None)
            {
                descriptors.Add(new SortDescriptor(Name, _sortOrder == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }
            else if (descriptors.Contains(Name))
            {
                descriptors.RemoveAt(descriptors.IndexOf(Name));
            }
        }

        /// <summary>Makes the column as wide as its widest shown value or its header (Mono's
        /// GetPreferredWidth answers its minimum whatever the cells hold).</summary>
        public void BestFit()
        {
            if (View != null && View.DataGridView != null)
                Width = View.DataGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[View.Index].PreferredSize.Width).Concat(new[] { View.HeaderCell.PreferredSize.Width }).Max();
        }

        internal override void Sync()
        {
            base.Sync();
            if (View != null) View.DefaultCellStyle.Format = _formatString;
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn()
        {
        }

        public GridViewTextBoxColumn(string name, string fieldName) : base(name, fieldName)
        {
        }
    }

    /// <summary>
    /// Adds nothing to GridViewDataColumn here, so it shows as a plain text column. Telerik's
    /// decimal column edits with a spin editor and has settings such as DecimalPlaces.
    /// </summary>
    public class GridViewDecimalColumn : GridViewDataColumn
    {
    }

    public class GridViewImageColumn : GridViewDataColumn
    {
        internal override Type ViewType
        {
            get { return typeof(DataGridViewImageColumn); }
        }

        internal override void Sync()
        {
            base.Sync();
            if (View != null) View.DefaultCellStyle.NullValue = null;
        }
    }

    /// <summary>A column of check boxes; the grid itself ticks them (RadGridView.Toggle).</summary>
    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        internal override Type ViewType
        {
            get { return typeof(DataGridViewCheckBoxColumn); }
        }

        internal override void Sync()
        {
            base.Sync();
            if (View != null) View.ReadOnly = true;
        }
    }

    /// <summary>A column of buttons; a click on one raises the grid's CommandCellClick.</summary>
    public class GridViewCommandColumn : GridViewDataColumn
    {
        private string _defaultText;
        private bool _useDefaultText;

        public bool StretchVertically { get; set; }

        public string DefaultText
        {
            get { return _defaultText; }
            set { _defaultText = value; Sync(); }
        }

        public bool UseDefaultText
        {
            get { return _useDefaultText; }
            set { _useDefaultText = value; Sync(); }
        }

        internal override Type ViewType
        {
            get { return typeof(DataGridViewButtonColumn); }
        }

        internal override void Sync()
        {
            base.Sync();
            DataGridViewButtonColumn view = View as DataGridViewButtonColumn;
            if (view == null) return;
            view.Text = _defaultText;
            view.UseColumnTextForButtonValue = _useDefaultText;
        }
    }

    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
        private readonly GridViewTemplate _owner;

        internal GridViewColumnCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <summary>The column of that name, or null.</summary>
        public GridViewDataColumn this[string name]
        {
            get { return this.FirstOrDefault(c => Names.Same(c.Name, name)); }
        }

        public void AddRange(params GridViewDataColumn[] columns)
        {
            foreach (GridViewDataColumn column in columns) Add(column);
        }

        protected override void InsertItem(int index, GridViewDataColumn item)
        {
            item.OwnerTemplate = _owner;
            base.InsertItem(index, item);
            item.OnAttached();
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerTemplate = null;
            base.RemoveItem(index);
            OnChanged();
        }

        internal void OnChanged()
        {
            if (_owner.Grid != null) _owner.Grid.OnColumnsChanged();
        }
    }

    #endregion

    #region Rows and cells

    public class GridViewRowCollection : Collection<GridViewRowInfo>
    {
        internal readonly GridViewTemplate Owner;

        internal GridViewRowCollection(GridViewTemplate owner)
        {
            Owner = owner;
        }

        internal GridViewRowCollection(GridViewTemplate owner, IList<GridViewRowInfo> rows) : base(rows)
        {
            Owner = owner;
        }

        /// <summary>Adds a row whose cells take the values in column order.</summary>
        public GridViewRowInfo Add(params object[] values)
        {
            GridViewRowInfo row = Owner.NewRow();
            for (int i = 0; i < values.Length && i < Owner.Columns.Count; i++)
            {
                row.Cells[i].SetValue(values[i]);
            }
            base.Add(row);
            return row;
        }

        public GridViewRowInfo AddNew()
        {
            return Add(new object[0]);
        }

        public void Move(int oldIndex, int newIndex)
        {
            GridViewRowInfo row = this[oldIndex];
            Items.RemoveAt(oldIndex);
            Items.Insert(newIndex, row);
            Owner.Changed();
        }

        protected override void InsertItem(int index, GridViewRowInfo item)
        {
            item.ViewTemplate = Owner;
            base.InsertItem(index, item);
            Owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            GridViewRowInfo row = this[index];
            base.RemoveItem(index);
            Forget(row);
            Owner.Changed();
        }

        protected override void ClearItems()
        {
            List<GridViewRowInfo> rows = this.ToList();
            base.ClearItems();
            rows.ForEach(Forget);
            Owner.Changed();
        }

        private void Forget(GridViewRowInfo row)
        {
            row.Selected = false;
            if (Owner.Grid != null) Owner.Grid.OnRowRemoved(row);
        }
    }

    /// <summary>The rows shown under a parent row; removing one removes it from its template.</summary>
    public class GridViewChildRowCollection : GridViewRowCollection
    {
        internal GridViewChildRowCollection(GridViewTemplate owner, IList<GridViewRowInfo> rows) : base(owner, rows)
        {
        }

        protected override void RemoveItem(int index)
        {
            GridViewRowInfo row = this[index];
            Items.RemoveAt(index);
            Owner.Rows.Remove(row);
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveItem(0);
        }
    }

    public class GridViewRowInfo
    {
        internal bool Selected;
        internal bool Expanded;
        internal GridViewRowInfo BoundParent;
        /// <summary>The WinForms row that shows this row while it is shown.</summary>
        internal DataGridViewRow View;
        private int _height;

        internal GridViewRowInfo(GridViewTemplate template)
        {
            ViewTemplate = template;
            Cells = new GridViewCellInfoCollection(this);
        }

        internal GridViewTemplate ViewTemplate { get; set; }

        internal RadGridView Grid
        {
            get { return ViewTemplate == null ? null : ViewTemplate.Grid; }
        }

        public GridViewCellInfoCollection Cells { get; private set; }
        public object Tag { get; set; }
        public object DataBoundItem { get; internal set; }

        /// <summary>The position in its template's rows; -1 when in none.</summary>
        public int Index
        {
            get { return ViewTemplate == null ? -1 : ViewTemplate.Rows.IndexOf(this); }
        }

        /// <summary>1 for a top-level row, 2 for the rows under it; a header row is one less.</summary>
        public virtual int HierarchyLevel
        {
            get { return ViewTemplate.Level + 1; }
        }

        /// <summary>The row this row is shown under; null for a top-level row.</summary>
        public GridViewRowInfo Parent
        {
            get
            {
                if (BoundParent != null || ViewTemplate == null || ViewTemplate.Parent == null || Grid == null) return BoundParent;
                GridViewRelation relation = Grid.Relations.FirstOrDefault(r => r.ChildTemplate == ViewTemplate);
                return relation == null ? null : ViewTemplate.Parent.Rows.FirstOrDefault(p => relation.Links(p, this));
            }
        }

        /// <summary>The rows of the first child template that belong to this row, in shown order.</summary>
        public GridViewChildRowCollection ChildRows
        {
            get
            {
                GridViewTemplate child = ViewTemplate != null && ViewTemplate.Templates.Count > 0 ? ViewTemplate.Templates[0] : null;
                List<GridViewRowInfo> rows = child == null ? new List<GridViewRowInfo>()
                    : child.Sorted(child.Rows.Where(r => r.Parent == this)).ToList();
                return new GridViewChildRowCollection(child, rows);
            }
        }

        public bool HasChildRows()
        {
            return ChildRows.Count > 0;
        }

        public bool IsSelected
        {
            get { return Selected; }
            set
            {
                if (Grid != null) Grid.Select(this, value);
                else Selected = value;
            }
        }

        public bool IsCurrent
        {
            get { return Grid != null && Grid.CurrentRow == this; }
            set
            {
                if (Grid == null) return;
                if (value) Grid.CurrentRow = this;
                else if (Grid.CurrentRow == this) Grid.CurrentRow = null;
            }
        }

        public bool IsExpanded
        {
            get { return Expanded; }
            set
            {
                if (Grid != null) Grid.Expand(this, value);
                else Expanded = value;
            }
        }

        /// <summary>0 until set: the row then has the grid's row height.</summary>
        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                if (View != null) View.Height = value;
            }
        }

        public void EnsureVisible()
        {
            if (Grid != null) Grid.EnsureVisible(this);
        }

        /// <summary>Shows the current values of the row's cells.</summary>
        public void InvalidateRow()
        {
            if (Grid != null) Grid.ShowValues(this);
        }
    }

    public class GridViewDataRowInfo : GridViewRowInfo
    {
        internal GridViewDataRowInfo(GridViewTemplate template) : base(template)
        {
        }
    }

    /// <summary>A row of a template that has child templates.</summary>
    public class GridViewHierarchyRowInfo : GridViewDataRowInfo
    {
        internal GridViewHierarchyRowInfo(GridViewTemplate template) : base(template)
        {
        }

        /// <summary>The view of the rows under this row.</summary>
        public GridViewInfo ActiveView
        {
            get { return new GridViewInfo(ViewTemplate.Templates[0]); }
        }
    }

    /// <summary>The row of column headers of a template; a click on a header comes with this row.</summary>
    public class GridViewTableHeaderRowInfo : GridViewRowInfo
    {
        internal GridViewTableHeaderRowInfo(GridViewTemplate template) : base(template)
        {
        }

        public override int HierarchyLevel
        {
            get { return ViewTemplate.Level; }
        }
    }

    public class GridViewInfo
    {
        internal GridViewInfo(GridViewTemplate template)
        {
            ViewTemplate = template;
        }

        public GridViewTemplate ViewTemplate { get; private set; }
    }

    public class GridViewCellInfoCollection
    {
        private readonly GridViewRowInfo _row;
        private readonly Dictionary<GridViewDataColumn, GridViewCellInfo> _cells = new Dictionary<GridViewDataColumn, GridViewCellInfo>();

        internal GridViewCellInfoCollection(GridViewRowInfo row)
        {
            _row = row;
        }

        /// <summary>The cell of the column of that name, or null when the row's template has no such column.</summary>
        public GridViewCellInfo this[string columnName]
        {
            get { return this[_row.ViewTemplate.Columns[columnName]]; }
        }

        public GridViewCellInfo this[int columnIndex]
        {
            get { return this[_row.ViewTemplate.Columns[columnIndex]]; }
        }

        internal GridViewCellInfo this[GridViewDataColumn column]
        {
            get
            {
                if (column == null) return null;
                GridViewCellInfo cell;
                if (!_cells.TryGetValue(column, out cell)) _cells[column] = cell = new GridViewCellInfo(_row, column);
                return cell;
            }
        }
    }

    /// <summary>A cell; in a bound row its value is the bound item's property named by the column's FieldName.</summary>
    public class GridViewCellInfo
    {
        private readonly GridViewRowInfo _row;
        private readonly GridViewDataColumn _column;
        private object _value;

        internal GridViewCellInfo(GridViewRowInfo row, GridViewDataColumn column)
        {
            _row = row;
            _column = column;
        }

        public object Tag { get; set; }

        public object Value
        {
            get
            {
                PropertyDescriptor property = BoundProperty;
                return property != null ? property.GetValue(_row.DataBoundItem) : _value;
            }
            set
            {
                SetValue(value);
                if (_row.Grid != null) _row.Grid.OnCellValueSet(_row, _column);
            }
        }

        /// <summary>Stores a value without redrawing it, for a value the grid already shows.</summary>
        internal void SetValue(object value)
        {
            PropertyDescriptor property = BoundProperty;
            if (property != null) property.SetValue(_row.DataBoundItem, value);
            else _value = value;
        }

        private PropertyDescriptor BoundProperty
        {
            get
            {
                if (_row.DataBoundItem == null || string.IsNullOrEmpty(_column.FieldName)) return null;
                return TypeDescriptor.GetProperties(_row.DataBoundItem).Find(_column.FieldName, true);
            }
        }
    }

    #endregion
}
