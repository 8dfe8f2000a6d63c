// Stand-in for the commercial grid/page control library: its form, button, group box, label,
// list and page view, each built on the nearest WinForms control. Written from the callers in
// 003_ZennoNorMeltaLia.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadForm : Form, ISupportInitialize
    {
        public RadForm()
        {
            RootElement = new RootRadElement();
        }

        public RootRadElement RootElement { get; private set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public RadButton()
        {
            RootElement = new RootRadElement();
        }

        public RootRadElement RootElement { get; private set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A group box whose caption is HeaderText; it shows no header or footer images.</summary>
    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public RadGroupBox()
        {
            RootElement = new RootRadElement();
        }

        public RootRadElement RootElement { get; private set; }

        public string HeaderText
        {
            get { return Text; }
            set { Text = value; }
        }

        public Padding HeaderMargin { get; set; }
        public int HeaderImageIndex { get; set; }
        public string HeaderImageKey { get; set; }
        public int FooterImageIndex { get; set; }
        public string FooterImageKey { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>An item of a RadListControl: its image and the value it stands for.</summary>
    public class RadListDataItem
    {
        public Image Image { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }

    /// <summary>A list box that draws each RadListDataItem's image beside its value.</summary>
    public class RadListControl : ListBox, ISupportInitialize
    {
        public RadListControl()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>When set, each item is as high as its image.</summary>
        public bool AutoSizeItems { get; set; }
        public bool CaseSensitiveSort { get; set; }

        /// <summary>The Value of the selected item, or null.</summary>
        public new object SelectedValue
        {
            get
            {
                RadListDataItem item = SelectedItem as RadListDataItem;
                return item == null ? null : item.Value;
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            RadListDataItem item = Items[e.Index] as RadListDataItem;
            if (AutoSizeItems && item != null && item.Image != null) e.ItemHeight = item.Image.Height;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                RadListDataItem item = Items[e.Index] as RadListDataItem;
                int x = e.Bounds.X;
                if (item != null && item.Image != null)
                {
                    e.Graphics.DrawImage(item.Image, x, e.Bounds.Y, item.Image.Width, item.Image.Height);
                    x += item.Image.Width + 2;
                }
                TextRenderer.DrawText(e.Graphics, Convert.ToString(Items[e.Index]), e.Font,
                    new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A tab control whose pages are RadPageViewPages.</summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private readonly RadPageViewStripElement _strip = new RadPageViewStripElement();

        public TabPageCollection Pages
        {
            get { return TabPages; }
        }

        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; }
        }

        public event EventHandler SelectedPageChanged;

        /// <summary>The element at index 0 is the strip that holds the page tabs.</summary>
        public RadElement GetChildAt(int index)
        {
            if (index != 0) throw new ArgumentOutOfRangeException("index");
            return _strip;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedPageChanged != null) SelectedPageChanged(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadPageViewPage : TabPage
    {
    }

    /// <summary>The editor of a cell while it is being edited.</summary>
    public interface IValueEditor
    {
        object Value { get; set; }
    }

    /// <summary>The editor of a check box cell; the grid's ValueChanged event comes from it.</summary>
    public class RadCheckBoxEditor : IValueEditor
    {
        public object Value { get; set; }
    }
}
