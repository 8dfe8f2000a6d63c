/*
 * Lets the user pick a cooling set point from a drop-down list of whole degrees that counts down,
 * and copies it between that list and a SetTempLincCoolPoint item. SetValues builds the list and
 * switches to Celsius limits when the item's address resolves to an ITempLinc that is not
 * Fahrenheit. GetValues reads the choice back, so it depends on the max and isCelsius values that
 * SetValues leaves behind.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix;
namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public partial class TempLincCoolPointControl : ScriptingParametersControl
    {
        bool isCelsius;

        /// <summary>
        /// These are the default bounds. The list runs from max down to min + 2, so 95 and 37 give
        /// 57 entries, from 95 to 39.
        /// </summary>
        int max = 95;
        int min = 37;
        int coolPoint = 78;
        public TempLincCoolPointControl()
        {
            InitializeComponent();
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincCoolPoint op = item as SetTempLincCoolPoint;
            if (op != null)
                coolPoint = op.CoolSetPoint;
            cboPoints.Items.Clear();
            // update according to device type, check if celsius or fahrenheit
            if (item.SourceID.Attributes.ContainsKey("address"))
            {
                ITempLinc tempLinc = GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)item.SourceID.Attributes["address"]) as ITempLinc;
                if (tempLinc != null)
                    if (!tempLinc.IsFahrenheit)
                    {
                        isCelsius = true;
                        max = tempLinc.MaxCoolPoint;
                        min = tempLinc.MinHeatPoint;
                        coolPoint = Converter.ToCelsius(coolPoint);
                    }
            }
            int initialIndex = 0;
            // Each entry is one less than the one before, so an entry's value is max minus its
            // index. With max 95, a stored point of 78 sits at index 17. A point that is not in
            // the list leaves the selection at index 0.
            for (int i = max; i > min + 1; i--)
            {
                cboPoints.Items.Add(i);
                if (i == coolPoint)
                    initialIndex = cboPoints.Items.Count - 1;
            }
            cboPoints.SelectedIndex = initialIndex;
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincCoolPoint op = item as SetTempLincCoolPoint;
            if (op != null)
            {
                // This applies the value-equals-max-minus-index rule in reverse, and a Celsius
                // choice goes back through ToFahrenheit before it is stored.
                if (isCelsius)
                    op.CoolSetPoint = (byte)Converter.ToFahrenheit((max - cboPoints.SelectedIndex));
                else
                    op.CoolSetPoint = (byte)(max - cboPoints.SelectedIndex);
            }
        }
    }
}
