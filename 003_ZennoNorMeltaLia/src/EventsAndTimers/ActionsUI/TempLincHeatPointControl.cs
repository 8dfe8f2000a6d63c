/*
 * Lets the user pick a heating set point for a SetTempLincHeatPoint item from a list of whole
 * degrees that counts down. SetValues fills the list and, when the addressed ITempLinc is not
 * Fahrenheit, takes its bounds from the device's MaxCoolPoint and MinHeatPoint and converts the
 * point to Celsius. GetValues writes back max minus the selected index.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix;
namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public partial class TempLincHeatPointControl : ScriptingParametersControl
    {
        bool isCelsius;

        /// <summary>
        /// These are the default bounds, giving 57 entries from 93 down to 37.
        /// </summary>
        int max = 93;
        int min = 35; 
        int heatPoint = 68;

        public TempLincHeatPointControl()
        {
            InitializeComponent();
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHeatPoint op = item as SetTempLincHeatPoint;
            if(op!=null)
                heatPoint = op.HeatSetPoint;
           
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
                        heatPoint = Converter.ToCelsius(heatPoint);
                    }
            }
            int initialIndex = 0;
            // With max 93, the default point of 68 lands at index 25. A point that matches no
            // entry falls back to index 0, the top value.
            for (int i = max; i > min + 1; i--)
            {
                cboPoints.Items.Add(i);
                if (i == heatPoint)
                    initialIndex = cboPoints.Items.Count - 1;
            }
            cboPoints.SelectedIndex = initialIndex;
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHeatPoint op = item as SetTempLincHeatPoint;

            if (op != null)
            {
                // isCelsius and max are fields set by the latest SetValues call, so this result
                // holds only after SetValues has run for the same item's device.
                if(isCelsius)
                    op.HeatSetPoint = (byte)Converter.ToFahrenheit((max - cboPoints.SelectedIndex));
                else
                    op.HeatSetPoint = (byte)(max - cboPoints.SelectedIndex);
            }
        }
    }
}
