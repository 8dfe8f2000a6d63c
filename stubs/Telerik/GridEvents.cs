// Stand-in for the commercial grid/page control library: the typed event arguments and handlers
// that RadGridView raises. Written from the callers in 003_ZennoNorMeltaLia.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}

namespace Telerik.WinControls.UI
{
    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);
    public delegate void CellMouseMoveEventHandler(object sender, MouseEventArgs e);
    public delegate void CommandCellClickEventHandler(object sender, GridViewCellEventArgs e);
    public delegate void GridViewCreateCellEventHandler(object sender, GridViewCreateCellEventArgs e);
    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);
    public delegate void CurrentRowChangingEventHandler(object sender, CurrentRowChangingEventArgs e);
    public delegate void ChildViewExpandingEventHandler(object sender, ChildViewExpandingEventArgs e);
    public delegate void GridViewCollectionChangedEventHandler(object sender, GridViewCollectionChangedEventArgs e);
    public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);
    public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);

    /// <summary>A cell event; RowIndex is -1 and Row the header row for a click on a column header.</summary>
    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column, IValueEditor editor)
        {
            Row = row;
            Column = column;
            ActiveEditor = editor;
        }

        public GridViewRowInfo Row { get; private set; }
        public GridViewDataColumn Column { get; private set; }
        public IValueEditor ActiveEditor { get; private set; }
        public int RowIndex { get { return Row.Index; } }
        public int ColumnIndex { get { return Row.ViewTemplate.Columns.IndexOf(Column); } }
        public object Value { get { return Row.Cells[ColumnIndex].Value; } }
    }

    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
        public GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewDataColumn column)
        {
            Row = row;
            Column = column;
        }

        public GridViewRowInfo Row { get; private set; }
        public GridViewDataColumn Column { get; private set; }
    }

    public class CellFormattingEventArgs : EventArgs
    {
        public CellFormattingEventArgs(GridCellElement cellElement)
        {
            CellElement = cellElement;
        }

        public GridCellElement CellElement { get; private set; }
        public GridViewRowInfo Row { get { return CellElement.RowInfo; } }
        public int RowIndex { get { return Row.Index; } }
    }

    public class GridViewCreateCellEventArgs : EventArgs
    {
        public GridViewCreateCellEventArgs(GridRowElement row, GridViewDataColumn column, Type cellType)
        {
            Row = row;
            Column = column;
            CellType = cellType;
        }

        public GridRowElement Row { get; private set; }
        public GridViewDataColumn Column { get; private set; }
        public Type CellType { get; private set; }
        /// <summary>Set by a handler to use its own cell element instead of the grid's.</summary>
        public GridCellElement CellElement { get; set; }
    }

    public class CurrentRowChangedEventArgs : EventArgs
    {
        public CurrentRowChangedEventArgs(GridViewRowInfo currentRow)
        {
            CurrentRow = currentRow;
        }

        public GridViewRowInfo CurrentRow { get; private set; }
    }

    /// <summary>
    /// Empty in this stub. Telerik's version also carries the current row and the row about to
    /// become current (CurrentRow and NewRow).
    /// </summary>
    public class CurrentRowChangingEventArgs : CancelEventArgs
    {
    }

    public class ChildViewExpandingEventArgs : CancelEventArgs
    {
        public ChildViewExpandingEventArgs(GridViewRowInfo parentRow)
        {
            ParentRow = parentRow;
        }

        public GridViewRowInfo ParentRow { get; private set; }
    }

    /// <summary>
    /// Empty in this stub. Telerik's version describes the change, with its action and the added or
    /// removed items.
    /// </summary>
    public class GridViewCollectionChangedEventArgs : EventArgs
    {
    }

    public class GridViewRowEventArgs : EventArgs
    {
        public GridViewRowEventArgs(GridViewRowInfo row)
        {
            Row = row;
        }

        public GridViewRowInfo Row { get; private set; }
    }

    public class GridViewRowCancelEventArgs : CancelEventArgs
    {
        public GridViewRowCancelEventArgs(GridViewRowInfo row)
        {
            Rows = new[] { row };
        }

        public GridViewRowInfo[] Rows { get; private set; }
    }

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public string ToolTipText { get; set; }
    }

    /// <summary>Raised by the grid's drag-drop service before a dragged row is moved.</summary>
    public class RadDropEventArgs : EventArgs
    {
    }
}
