/*
 * Editable combo box of GallalixTemperature values built once from raw byte codes. The user can
 * pick one or type a number, and the shown text is parsed back into a temperature on read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.UIElements
{
    public class TemeratureSelector : ComboBox
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every instance.
        /// </summary>
        private static readonly GallalixTemperature[] values;

        #region Constructor
        public TemeratureSelector() : base()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
            Populate();
        }

        static TemeratureSelector()
        {
            List<GallalixTemperature> temps = new List<GallalixTemperature>();
            // Steps down by 2 from 0xC6 to 0x46, the last value not below 0x45, giving 65 values,
            // highest first. The loop stops at 0x44, before the byte could wrap below zero.
            for (byte b = 0xC6; b >=0x45; b -= 2)
            {
                temps.Add(new GallalixTemperature(b));
            }

            values = temps.ToArray();
        }
        #endregion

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
            // Accepted keys return unhandled, so the box inserts them; digits pass only while the
            // text is under four characters.
            if (Char.IsNumber(e.KeyChar) && text.Length < 4)
            {
                return;
            }
            
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            // check for the decimal..
            if (e.KeyChar == '.')
            {
                // A '.' is accepted at any text length.
                return;
            }

            // Everything else, letters included, is swallowed.
            e.Handled = true;
            base.OnKeyPress(e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds to the items without clearing them; the constructor is its only caller.
        /// </summary>
        private void Populate()
        {
            foreach (GallalixTemperature temp in values)
            {
                Items.Add(temp);
            }
        }
        #endregion

        #region Public Propwerties
        public GallalixTemperature SelectedTemperature
        {
            get
            {
                // Reads the shown text, typed or picked, rather than the selected item.
                return GallalixTemperature.FromTempString(Text);
            }
            set
            {
                // Null clears the text.
                if (null == value)
                {
                    Text = string.Empty;
                }
                else
                {
                    Text = value.DisplayName;
                }
            }
        }
        #endregion
    }
}
