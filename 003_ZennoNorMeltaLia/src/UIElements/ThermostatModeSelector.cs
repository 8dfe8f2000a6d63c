/*
 * Fixed-choice list of four thermostat modes that starts with the fourth mode selected. Once the
 * handle exists, each mode is shown through its DisplayName property. SelectedMode reads and sets
 * the selection by matching mode objects in the list.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.UIElements
{
    public class ThermostatModeSelector : ComboBox
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ThermostatModeSelector()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Populate();
        }
        #endregion

        /*
        * PRIVATE
        */
        #region Private Methods
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.DisplayMember = "DisplayName";
        }

        /// <summary>
        /// Built once and shared by every selector, so each instance lists the same four mode
        /// objects, made from the bytes 0 to 3.
        /// </summary>
        private static ThermostatMode[] values = new ThermostatMode[] {
            (ThermostatMode)(byte)0,
            (ThermostatMode)(byte)1,
            (ThermostatMode)(byte)2,
            (ThermostatMode)(byte)3
        };

        private void Populate()
        {
            foreach (ThermostatMode value in values)
            {
                Items.Add(value);
            }

            // Index 3 holds the mode built from byte 3.
            SelectedIndex = 3;
        }
        #endregion

        /*
        * PUBLIC
        */
        #region Public Properties
        /// <summary>
        /// Returns the currently selected mode
        /// </summary>
        public ThermostatMode SelectedMode
        {
            // Gives null when nothing is selected.
            get { return SelectedItem as ThermostatMode; }
            set 
            {
                // A mode that matches no listed item leaves the current selection unchanged.
                for(int i = 0; i < Items.Count; i++)
                {
                    ThermostatMode item = Items[i] as ThermostatMode;
                    if (item == value)
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
               
            }

        }
        #endregion
    }
}
