// Stand-in for the commercial grid/page control library: its element tree. The real library draws
// every part of a control as an element; here the controls are plain WinForms controls, and an
// element is a small object that names a part (a cell, a row, a header) and carries the look a
// caller sets on it. Written from the callers in 003_ZennoNorMeltaLia.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    public enum ElementVisibility
    {
        Visible,
        Hidden
    }

    public enum ArrowDirection
    {
        Down
    }

    /// <summary>Names a property of an element, so that a caller can reset it.</summary>
    public sealed class RadProperty
    {
    }

    public class RadElement
    {
        public RadElement()
        {
            Children = new List<RadElement>();
            CreateChildElements();
        }

        public List<RadElement> Children { get; private set; }
        public ElementVisibility Visibility { get; set; }
        public Padding Padding { get; set; }

        public event EventHandler Click;

        internal void OnClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        protected virtual void CreateChildElements()
        {
        }

        /// <summary>The element type whose look this element takes.</summary>
        protected virtual Type ThemeEffectiveType
        {
            get { return GetType(); }
        }
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty ForeColorProperty = new RadProperty();

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public bool DrawBorder { get; set; }

        public void ResetValue(RadProperty property)
        {
            if (property == ForeColorProperty) ForeColor = Color.Empty;
        }
    }

    /// <summary>The root element of a control; a caller sets its padding and colours.</summary>
    public class RootRadElement : VisualElement
    {
        public bool ApplyShapeToControl { get; set; }
    }

    /// <summary>Finds the element under a point of a control.</summary>
    public class RadElementTree
    {
        private readonly Func<Point, RadElement> _hitTest;

        internal RadElementTree(Func<Point, RadElement> hitTest)
        {
            _hitTest = hitTest;
        }

        public RadElement GetElementAtPoint(Point point)
        {
            return _hitTest(point);
        }
    }

    /// <summary>The grid's row drag and drop: PreviewDragDrop comes before a dropped row is moved.</summary>
    public class RadDragDropService
    {
        public event EventHandler<RadDropEventArgs> PreviewDragDrop;

        internal void OnPreviewDragDrop()
        {
            if (PreviewDragDrop != null) PreviewDragDrop(this, new RadDropEventArgs());
        }
    }
}

namespace Telerik.WinControls.Themes
{
    // 003 names this namespace in a using line and takes nothing from it: the stand-in has no
    // themes, so the namespace holds only this marker.
    internal static class NoThemes
    {
    }
}

namespace Telerik.WinControls.UI
{
    public class GridRowElement : VisualElement
    {
        public GridRowElement(GridViewRowInfo rowInfo)
        {
            RowInfo = rowInfo;
        }

        public GridViewRowInfo RowInfo { get; private set; }
    }

    public class GridDataRowElement : GridRowElement
    {
        public GridDataRowElement(GridViewRowInfo rowInfo) : base(rowInfo)
        {
        }
    }

    public class GridCellElement : VisualElement
    {
        public GridCellElement(GridViewColumn column, GridRowElement row)
        {
            ColumnInfo = column;
            RowElement = row;
        }

        internal RadGridView Grid;

        public GridViewColumn ColumnInfo { get; private set; }
        public GridRowElement RowElement { get; private set; }
        public GridViewRowInfo RowInfo { get { return RowElement == null ? null : RowElement.RowInfo; } }
        public string ImageKey { get; set; }
        public Image BackgroundImage { get; set; }

        /// <summary>The cell's top-left corner in the grid's client coordinates.</summary>
        public Point Location
        {
            get { return Grid.CellBounds(this).Location; }
        }

        public Point PointToScreen(Point point)
        {
            return Grid.PointToScreen(point);
        }
    }

    public class GridDataCellElement : GridCellElement
    {
        public GridDataCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
        }
    }

    public class GridCommandCellElement : GridDataCellElement
    {
        public GridCommandCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
        }

        public int RowIndex { get { return RowInfo.Index; } }
    }

    /// <summary>The cell left of a row that shows the plus or minus of its child rows.</summary>
    public class GridGroupExpanderCellElement : GridCellElement
    {
        public GridGroupExpanderCellElement(GridRowElement row) : base(null, row)
        {
            Expander = new RadElement();
        }

        public RadElement Expander { get; private set; }
    }

    /// <summary>The header above the expander cells.</summary>
    public class GridHeaderIndentCellElement : GridCellElement
    {
        public GridHeaderIndentCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
        }
    }

    public class GridHeaderCellElement : GridCellElement
    {
        public GridHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
            Arrow = new ArrowElement();
        }

        public ArrowElement Arrow { get; private set; }

        /// <summary>Brings a header cell up to date with its column; the plain header has nothing to
        /// update, since the DataGridView draws it.</summary>
        public virtual void UpdateInfo()
        {
        }
    }

    public class ArrowElement : RadElement
    {
        public ArrowDirection Direction { get; set; }
        public bool ShouldPaint { get; set; }
    }

    /// <summary>The cell that would hold a child table; child rows show inline here, so the grid makes none.</summary>
    public class GridDetailViewCellElement : GridCellElement
    {
        public GridDetailViewCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
            ChildTableElement = new GridTableElement(null);
        }

        public GridTableElement ChildTableElement { get; private set; }
    }

    public class RadDropDownButtonElement : RadElement
    {
        public RadDropDownButtonElement()
        {
            Items = new List<RadElement>();
        }

        public string Text { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public List<RadElement> Items { get; private set; }
    }

    /// <summary>A menu item that hosts a control; the stand-in draws no element menus, so it keeps
    /// only the size a caller sets.</summary>
    public class RadMenuHostItem : RadElement
    {
        public RadMenuHostItem(Control hostedControl)
        {
        }

        public Size MaxSize { get; set; }
    }

    public class RadPageViewStripElement : VisualElement
    {
        public StripViewButtons StripButtons { get; set; }
        public bool ShowItemCloseButton { get; set; }
        public bool ShowHorizontalLine { get; set; }
    }

    [Flags]
    public enum StripViewButtons
    {
        None = 0
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>The table of a grid: batches updates, sets row and header heights and scrolls.</summary>
    public class GridTableElement : VisualElement
    {
        private readonly RadGridView _grid;
        private int _rowHeight;

        internal GridTableElement(RadGridView grid)
        {
            _grid = grid;
        }

        /// <summary>Until the matching EndUpdate, changes to the rows are shown only once, at the end.</summary>
        public void BeginUpdate()
        {
            _grid.BeginUpdate();
        }

        public void EndUpdate()
        {
            _grid.EndUpdate(true);
        }

        /// <summary>Shows the changes made since BeginUpdate; with false the grid is not redrawn if nothing changed.</summary>
        public void EndUpdate(bool performUpdate)
        {
            _grid.EndUpdate(performUpdate);
        }

        public int TableHeaderHeight
        {
            get { return _grid.ColumnHeadersHeight; }
            set { _grid.ColumnHeadersHeight = value; }
        }

        public int RowHeight
        {
            get { return _rowHeight; }
            set
            {
                _rowHeight = value;
                _grid.SetRowHeight(value);
            }
        }

        public ScrollBar VScrollBar
        {
            get { return _grid.VScrollBar; }
        }

        /// <summary>Scrolls to the top-level row at that index; an index out of range is ignored.</summary>
        public void ScrollToRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < _grid.Rows.Count) ScrollToRow(_grid.Rows[rowIndex]);
        }

        public void ScrollToRow(GridViewRowInfo row)
        {
            row.EnsureVisible();
        }

        public void EnsureRowVisible(GridViewRowInfo row)
        {
            row.EnsureVisible();
        }

        /// <summary>Scrolls so that the shown row at rowIndex and the column at columnIndex come first.</summary>
        public void ScrollTo(int rowIndex, int columnIndex)
        {
            _grid.ScrollTo(rowIndex, columnIndex);
        }
    }

    /// <summary>The grid's main element; it gives the grid's services.</summary>
    public class RadGridViewElement : VisualElement
    {
        internal readonly RadDragDropService DragDropService = new RadDragDropService();

        public T GetService<T>() where T : class
        {
            return DragDropService as T;
        }
    }

    /// <summary>Handles the mouse for a grid. A subclass may look at the cell under the mouse
    /// first; the base methods do what the grid does by default.</summary>
    public class BaseGridBehavior
    {
        public RadGridView GridControl { get; internal set; }

        /// <summary>The cell under the mouse, or null.</summary>
        public GridCellElement CellAtPoint
        {
            get { return GridControl.ElementTree.GetElementAtPoint(GridControl.MousePoint) as GridCellElement; }
        }

        public virtual bool OnMouseDown(MouseEventArgs e)
        {
            GridControl.DefaultMouseDown(e);
            return true;
        }

        public virtual bool OnMouseMove(MouseEventArgs e)
        {
            GridControl.DefaultMouseMove(e);
            return true;
        }

        public virtual bool OnMouseUp(MouseEventArgs e)
        {
            GridControl.DefaultMouseUp(e);
            return true;
        }
    }
}
