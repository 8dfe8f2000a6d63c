/*
 * Maps the low humidity set point of a SetTempLincHumidLowPoint item to a fixed list that runs
 * from 79 down to 0, where the index equals 79 minus the value.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix;
namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public partial class TempLincHumidLowControl : ScriptingParametersControl
    {
        public TempLincHumidLowControl()
        {
            InitializeComponent();
            for (int i = 79; i >= 0; i--)
                cboPoints.Items.Add(i);
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHumidLowPoint op = item as SetTempLincHumidLowPoint;
            if (op != null)
                cboPoints.SelectedIndex = 79 - op.LowHumiditySetPoint;
            else
                cboPoints.SelectedIndex = 49 ;
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHumidLowPoint op = item as SetTempLincHumidLowPoint;
            if (op != null)
                op.LowHumiditySetPoint = (byte)(79 - cboPoints.SelectedIndex);
        }
    }
}
