using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZennoNor.TouchLinc;
using Telerik.WinControls.UI;
using System.IO;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SelectIconImageForm : Form
    {
        /// <summary>
        /// Types of list to display
        /// </summary>
        public enum IconType
        {
            /// <summary>
            /// Display All Icons
            /// </summary>
            All,
            /// <summary>
            /// Display Only Room Icons
            /// </summary>
            Rooms, 
            /// <summary>
            /// Display Only Devices
            /// </summary>
            Devices,
            /// <summary>
            /// Display Only Scenes
            /// </summary>
            Scenes
        }
      
        /// <summary>
        /// Type of icons to display
        /// </summary>
        public IconType _iconType  = IconType.All;
        /// <summary>
        /// File of the currently display icon
        /// </summary>
        public string _CurrentIconFile = null;

        /// <summary>
        /// Default to full menu
        /// </summary>
        /// <param name="type"></param>
        public SelectIconImageForm(IconType type)
        {
            InitializeComponent();

            string[] iconList = null;

            if (type == IconType.All)
            {
                // All Icons
                iconList = TouchLincIcons.GetAllIcons();
            }
            else if (type == IconType.Rooms)
            {
                // Rooms Only
                iconList = TouchLincIcons.GetAllRoomIcons();
            }
            else if (type == IconType.Devices)
            {
                // Devices Only
                iconList = TouchLincIcons.GetAllDeviceIcons();
            }
            else if (type == IconType.Scenes)
            {
                // Devices Only
                iconList = TouchLincIcons.GetAllDeviceIcons();
            }

            RadListDataItem item;

            // Now load the icons
            foreach (string file in iconList)
            {
                item = new RadListDataItem();
                // Image.FromFile throws if the file is missing or not an image, and keeps the file
                // open until the image is disposed.
                item.Image = Image.FromFile(file);
                // The selection handed back is the bare file name, e.g. Kitchen.png gives Kitchen.
                item.Value = Path.GetFileNameWithoutExtension(file);
                this.radListControl1.Items.Add(item);
            }

            // IconType members and cboFilter items share one order (All, Rooms, Devices, Scenes),
            // so the enum value serves as the index. Setting it raises
            // cboFilter_SelectedIndexChanged, which clears the list and reloads it for that index.
            cboFilter.SelectedIndex= (int) type;
        }

        /// <summary>
        /// Show Rooms or show Devices
        /// </summary>
        /// <param name="showRoom"></param>
        public SelectIconImageForm(bool showRoom)
        {
            this.InitializeComponent();

            // This constructor leaves cboFilter unselected, so the list holds only what LoadRooms
            // or LoadDevices adds.
            if (showRoom)
            {
                LoadRooms();
            }
            else
            {
                LoadDevices();
            }
        }

        /// <summary>
        /// Load all room icons
        /// </summary>
        public void LoadRooms()
        {          
            RadListDataItem item;
            // Every public field of RoomIcon is read as a constant; GetRawConstantValue throws
            // InvalidOperationException for a field that is not a literal.
            FieldInfo[] fields = typeof(TouchLincIcons.RoomIcon).GetFields();
           
            foreach (FieldInfo prop in fields)
            {
                item = new RadListDataItem();
                // The constant's text is both the selection returned and the key passed to
                // GetIconImage.
                item.Value = prop.GetRawConstantValue().ToString();
                item.Image = TouchLincIcons.GetIconImage(item.Value.ToString());
                this.radListControl1.Items.Add(item);
            }
        }

        /// <summary>
        /// Load device Icons
        /// </summary>
        public void LoadDevices()
        {
            RadListDataItem item;
            // Same reflection rules as LoadRooms, applied to DeviceIcon.
            FieldInfo[] fields = typeof(TouchLincIcons.DeviceIcon).GetFields();

            foreach (FieldInfo prop in fields)
            {
                item = new RadListDataItem();
                item.Value = prop.GetRawConstantValue().ToString();
                item.Image = TouchLincIcons.GetIconImage(item.Value.ToString());
                this.radListControl1.Items.Add(item);
            }
        }

        /// <summary>
        /// Close the form if we lose focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectRoomImageForm_Leave(object sender, EventArgs e)
        {
            // The form has no border or control box, so closing is done in code: here, on Cancel,
            // or on a pick.
            this.Close();
        }

        /// <summary>
        /// Close button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When the value has been changed, set the form to closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radListControl1_SelectedValueChanged(object sender, EventArgs e)
        {
            // Close always runs; with no selection _CurrentIconFile keeps its earlier value, so
            // callers read it after the form closes.
            if (this.radListControl1.SelectedValue!=null)
            {
                _CurrentIconFile = this.radListControl1.SelectedValue.ToString();
            }
            this.Close();
        }

        /// <summary>
        /// Filter the lists
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboFilter_SelectedIndexChanged(object sender, EventArgs e)
        {

            string[] iconList = null;

            int selectedIndex = cboFilter.SelectedIndex;

            // Each case casts IconType to int because cboFilter's item order matches the enum.
            switch (selectedIndex)
            {
                case (int)IconType.All:
                    // All Icons
                    iconList = TouchLincIcons.GetAllIcons();
                    break;

                case (int)IconType.Rooms:
                    // Rooms Only
                    iconList = TouchLincIcons.GetAllRoomIcons();
                    break;

                case (int)IconType.Devices:
                    // Devices Only
                    iconList = TouchLincIcons.GetAllDeviceIcons();
                    break;

                case (int)IconType.Scenes:
                    // Scenes Only
                    iconList = TouchLincIcons.GetAllSceneIcons();
                    break;
            }
            // Clearing first makes a filter change replace the list rather than append to it.
            this.radListControl1.Items.Clear();

            RadListDataItem item;

            // Now load the icons
            foreach (string file in iconList)
            {
                item = new RadListDataItem();
                item.Image = Image.FromFile(file);
                item.Value = item.Value = Path.GetFileNameWithoutExtension(file); ;
                this.radListControl1.Items.Add(item);
            }
        }
    }
}
