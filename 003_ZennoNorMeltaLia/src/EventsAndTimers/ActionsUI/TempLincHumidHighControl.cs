/*
 * Maps the humidity set point of a SetTempLincHumidHighPoint item to a fixed list that runs from
 * 99 down to 20, where the index equals 99 minus the value.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix;
namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public partial class TempLincHumidHighControl : ScriptingParametersControl
    {
        public TempLincHumidHighControl()
        {
            InitializeComponent();
            for (int i = 99; i >= 20; i--)
                cboPoints.Items.Add(i);
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHumidHighPoint op = item as SetTempLincHumidHighPoint;
            if (op != null)
                cboPoints.SelectedIndex = 99 - op.HighHumiditySetPoint;
            else
                cboPoints.SelectedIndex = 9;
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;
            SetTempLincHumidHighPoint op = item as SetTempLincHumidHighPoint;
            if (op != null)
                op.HighHumiditySetPoint = (byte)(99 - cboPoints.SelectedIndex);
        }
    }
}
