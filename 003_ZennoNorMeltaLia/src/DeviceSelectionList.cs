/*
 * Lists devices as checkable rows with name, ID, type and location columns, and reports what the
 * user checks. AddDevices replaces the rows and keeps each device in its row's Tag, which
 * SelectedDevice and SelectedDevices read back. Checking a row raises SelectionChanged, and when
 * MultiSelect is false, checking one row unchecks the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Logging;

namespace ZennoNor.MeltaLia {
    public partial class DeviceSelectionList : UserControl {
        public DeviceSelectionList() {
            InitializeComponent();
        }

		public event EventHandler SelectionChanged;

        public bool MultiSelect {
            get {
                return _list.MultiSelect;
            }
            set {
                _list.MultiSelect = value;
            }
        }

        private void _list_ItemChecked(object sender, ItemCheckedEventArgs e) {
			// Unchecking the other rows fires ItemChecked again for each of them, so one click can
			// raise SelectionChanged several times. Those nested calls skip this loop because
			// their item is unchecked.
			if (!_list.MultiSelect && e.Item.Checked) {
				foreach (ListViewItem item in _list.CheckedItems) {
					if (item != e.Item) item.Checked = false;
				}
			}
			if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);

        }


        public void AddDevices(IGallalixDevice[] devices) {
            _list.Items.Clear();
            this.SuspendLayout();
            _list.SuspendLayout();
            try {

                foreach (IGallalixDevice device in devices) {
                    ListViewItem itm = new ListViewItem(device.DisplayName);
                    itm.Tag = device;
                    itm.SubItems.Add((string)device.Address);
                    itm.SubItems.Add(device.DefaultName);
                    itm.SubItems.Add(device.Location);
                    _list.Items.Add(itm);
                }
            }
            finally {
                _list.ResumeLayout(true);
                this.ResumeLayout(true);
                UpdateSizes();
            }
        }

		public IGallalixDevice SelectedDevice() {
			IGallalixDevice ret = null;
			if (_list.CheckedItems.Count > 0) {
				// Returns the device in the first checked row, or null when nothing is checked.
				ret  = _list.CheckedItems[0].Tag as IGallalixDevice;
			}
			return ret;
		}

		public IGallalixDevice[] SelectedDevices() {
			List<IGallalixDevice> ret = new List<IGallalixDevice>();
			IGallalixDevice item;

			foreach (ListViewItem listItem in _list.CheckedItems) {
				item = listItem.Tag as IGallalixDevice;

				if (item != null) {
					ret.Add(item);
				}
			}

			return ret.ToArray();
		}

        private void UpdateSizes() {
            // Fits each column to its widest cell, which replaces the widths set in the designer.
            _list.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
    }
}
