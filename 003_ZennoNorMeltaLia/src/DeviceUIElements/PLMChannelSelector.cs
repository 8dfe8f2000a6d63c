/*
 * Lists a device's non-private channels in a ListBox and reports the one chosen. Setting PLM to a
 * different device first detaches the old one, which clears the list binding. It then attaches the
 * new one, refilling a single reused list with each channel whose Private flag is false and
 * binding it with DisplayName as the shown text. Selection queries read the ListBox's selected
 * value, and every SelectedIndexChanged is raised outward as SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class PLMChannelSelector : UserControl
    {
        private IGallalixDevice _plm;
        private System.ComponentModel.IContainer components;
        private ListBox _lbxChannels;
        /// <summary>
        /// One list instance is cleared and refilled on each attach rather than replaced; the
        /// ListBox is unbound whenever this happens, so rebinding makes it read the new contents.
        /// </summary>
        private List<IGallalixChannel> _allChannels = new List<IGallalixChannel>();

        public PLMChannelSelector()
        {
            InitializeComponent();
        }

        public event EventHandler SelectionChanged;

        public IGallalixDevice PLM
        {
            get { return _plm; }
            set
            {
                // Assigning the same device does nothing, so the list is not rebuilt; the null
                // checks inside DetachPLM and AttachPLM cover swaps to and from no device.
                if (_plm != value)
                {
                    DetachPLM();
                    _plm = value;
                    AttachPLM();
                }
            }
        }

        private void AttachPLM()
        {
            if (_plm != null)
            {
                IGallalixChannel[] allChannels = _plm.GetChannels();
                _allChannels.Clear();
                foreach (IGallalixChannel channel in allChannels)
                {
                    // Private channels are left out, so a device whose channels are all private
                    // shows an empty list.
                    if (!channel.Private)
                    {
                        _allChannels.Add(channel);
                    }
                }
                _lbxChannels.DataSource = _allChannels;
                _lbxChannels.DisplayMember = "DisplayName";
            }
        }

        private void DetachPLM()
        {
            if (_plm != null)
            {
                _plm = null;
                // Setting DataSource to null empties the ListBox.
                _lbxChannels.DataSource = null;
            }
        }

        /// <summary>
        /// Because no ValueMember is set, SelectedValue is the channel object itself; this returns
        /// a one-element array, or null rather than an empty array when nothing is selected.
        /// </summary>
        public IGallalixChannel[] GetSelectedChannels()
        {
            if (_lbxChannels.SelectedIndex >= 0)
            {
                IGallalixChannel channel = _lbxChannels.SelectedValue as IGallalixChannel;
                if (channel != null)
                {
                    return new IGallalixChannel[] { channel };
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when nothing is selected, so callers must handle a missing channel.
        /// </summary>
        public IGallalixChannel GetCurrentChannel()
        {
            if (_lbxChannels.SelectedIndex >= 0)
            {
                IGallalixChannel channel = _lbxChannels.SelectedValue as IGallalixChannel;
                if (channel != null)
                {
                    return channel;
                }
            }
            return null;
        }

        /// <summary>
        /// When this changes the selection, the ListBox raises SelectedIndexChanged, so
        /// SelectionChanged fires just as it does for a user click.
        /// </summary>
        public void SetCurrentChannel(IGallalixChannel channel)
        {
            _lbxChannels.SelectedItem = channel;
        }

        public void RefreshLabels()
        {
        }
        

        /// <summary>
        /// Forwards with this control as the sender; the null check skips the call when nobody has
        /// subscribed.
        /// </summary>
        private void _lbxChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._lbxChannels = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // _lbxChannels
            // 
            this._lbxChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbxChannels.FormattingEnabled = true;
            this._lbxChannels.Location = new System.Drawing.Point(0, 0);
            this._lbxChannels.Name = "_lbxChannels";
            this._lbxChannels.Size = new System.Drawing.Size(260, 277);
            this._lbxChannels.TabIndex = 6;
            this._lbxChannels.SelectedIndexChanged += new System.EventHandler(this._lbxChannels_SelectedIndexChanged);
            // 
            // PLMChannelSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lbxChannels);
            this.Name = "PLMChannelSelector";
            this.Size = new System.Drawing.Size(260, 277);
            this.ResumeLayout(false);

        }
    }
}
