/*
 * Drop-down-only combo box of GallalixRampRate values. When its handle is created, it fills itself
 * with the default friendly list unless SetItemData has already filled it.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.UIElements
{
    public class RampRateSelector : ComboBox
    {
        public RampRateSelector() : base()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #region Overriden Methods
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Items are shown by their FriendlyName property.
            this.DisplayMember = "FriendlyName";
            // if there are no items in there, we should add some.
            if (Items.Count == 0)
            {
                // Filling waits for the handle and happens only when the box is empty, so items
                // supplied earlier through SetItemData are kept.
                GallalixRampRate[] rates = GallalixRampRate.GetUserFriendlyValues();
                foreach (GallalixRampRate r in rates)
                {
                    this.Items.Add(r);
                }
            }
        }
        #endregion

        #region Public Properties
        public GallalixRampRate SelectedRate
        {
            // Null when nothing is selected.
            get { return this.SelectedItem as GallalixRampRate; }
            set
            {
                for (int x = 0; x < Items.Count; x++)
                {
                    // A zero rate is replaced by 0x1B before matching; the check sits inside the
                    // loop, so with no items nothing changes.
                    if (value == 0)
                    {
                        value = (GallalixRampRate)0x1B;
                    }
                    GallalixRampRate r = Items[x] as GallalixRampRate;
                    if (r == value)
                    {
                        // Selects the first equal item; if none matches, the selection stays as it
                        // was.
                        SelectedIndex = x;
                        return;
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        public void SetItemData(GallalixRampRate.RampRateInfo[] ramprates)
        {
            // Replaces all items with the friendly values built from the given info.
            Items.Clear();
            GallalixRampRate[] rates = GallalixRampRate.GetUserFriendlyValues(ramprates);
            foreach (GallalixRampRate r in rates)
            {
                Items.Add(r);
            }
        }
        #endregion
    }
}
