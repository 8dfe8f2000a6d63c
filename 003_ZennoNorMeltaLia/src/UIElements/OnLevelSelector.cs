/*
 * Editable combo box for choosing an on-level. It offers levels for 100 and 0 percent first, then
 * 90 down to 10 in steps of ten. Typing is limited to digits, one percent sign and control keys,
 * and the shown text is parsed back into a GallalixOnLevel on read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.UIElements
{
    public class OnLevelSelector : ComboBox
    {
        /// <summary>
        /// Shared by all instances; Populate copies it into Items.
        /// </summary>
        private static readonly GallalixOnLevel[] values = new GallalixOnLevel[]{GallalixOnLevel.FromPercent(100), GallalixOnLevel.FromPercent(0),
            GallalixOnLevel.FromPercent(90), GallalixOnLevel.FromPercent(80), GallalixOnLevel.FromPercent(70), GallalixOnLevel.FromPercent(60),GallalixOnLevel.FromPercent(50),
            GallalixOnLevel.FromPercent(40), GallalixOnLevel.FromPercent(30),GallalixOnLevel.FromPercent(20),GallalixOnLevel.FromPercent(10)};
        
        public OnLevelSelector() : base()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
            Populate();
        }

        #region Overriden Methods
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Items are shown by their DisplayName property.
            this.DisplayMember = "DisplayName";
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string text = this.Text;
            // Accepted keys return without being marked handled, so the box inserts them. Digits
            // pass only while the whole text is shorter than four characters, e.g. "100%" blocks
            // further digits.
            if (Char.IsNumber(e.KeyChar) && text.Length < 4)
            {
                return;
            }

            if (e.KeyChar == '%' && !text.Contains("%"))
            {
                return;
            }
            
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            // Any other key is swallowed.
            e.Handled = true;
            base.OnKeyPress(e);
        }
        #endregion
       
        #region Public methods
        public void Populate()
        {
            // Clears first, so calling it again restores the default list after
            // SetAvailableLevels.
            Items.Clear();
            foreach (GallalixOnLevel level in values)
            {
                Items.Add(level);
            }
        }

        public GallalixOnLevel SelectedLevel
        {
            get
            {
                // Parses whatever text is shown, typed or picked, instead of using the selected
                // item.
                return GallalixOnLevel.FromPercentString(Text);
            }
            set
            {
                // Null is ignored and leaves the current text.
                if (value != null)
                {
                    Text = value.DisplayName;
                }
            }
        }
        #endregion

        public void SetAvailableLevels(GallalixOnLevel[] levels)
        {
            // A null or empty array leaves the current items in place.
            if (levels != null && levels.Length > 0)
            {
                Items.Clear();
                Items.AddRange(levels);
            }
        }
    }
}
