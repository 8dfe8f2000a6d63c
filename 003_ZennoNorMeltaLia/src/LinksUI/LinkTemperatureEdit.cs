using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.LinksUI
{
    /// <summary>
    /// Link edit control for accepting user input regarding a Thermostat controller/responder link
    /// </summary>
	public partial class LinkTemperatureEdit : LinkEditControl
	{
		public LinkTemperatureEdit()
		{
			InitializeComponent();
		}

        public override void SetLink(ResponderLink link)
        {
            base.SetLink(link);
            TemperatureControlLink l = link as TemperatureControlLink;
            if (l != null)
            {
                _coolSelector.SelectedTemperature = l.CoolTemp;
                _heatSelector.SelectedTemperature = l.HeatTemp;
                // Called directly to reapply the two-step gap between cool and heat after both are
                // loaded. The handler reads neither sender nor e.
                _coolSelector_SelectionChangeCommitted(null, null);
                _modeSelector.SelectedMode = l.ThermostatMode;
                chkLinkToOff.Checked = l.LinkedToOff;
            }
        }

        protected override void SaveChanges()
        {
            TemperatureControlLink l = _link as TemperatureControlLink;
            if (l != null)
            {
                // A null selection keeps the link's existing value rather than clearing it.
                if (_coolSelector.SelectedTemperature != null)
                    l.CoolTemp = _coolSelector.SelectedTemperature;

                if (_heatSelector.SelectedTemperature != null)
                    l.HeatTemp = _heatSelector.SelectedTemperature;

                if (_modeSelector.SelectedMode != null)
                    l.ThermostatMode = _modeSelector.SelectedMode;

                l.LinkedToOff = chkLinkToOff.Checked;
            }
        }

        public GallalixTemperature CoolTemp
        {
            get { return _coolSelector.SelectedTemperature; }
        }

        public GallalixTemperature HeatTemp
        {
            get { return _heatSelector.SelectedTemperature; }
        }
        
        public ThermostatMode Mode
        {
            get { return _modeSelector.SelectedMode; }
        }

        /// <summary>
        /// Returns an empty string for other link types. The mode and both temperatures are
        /// dereferenced, so they must be set on the link.
        /// </summary>
        public static string FormatLinkInfo(ResponderLink link)
        {
            TemperatureControlLink l = link as TemperatureControlLink;
            if (l == null)
                return String.Empty;

            StringBuilder b = new StringBuilder();
            b.Append("Mode: ");
            b.Append(l.ThermostatMode.DisplayName);
            b.Append(LinkEditControl._tab);
            b.Append("Cool Setting: ");
            b.Append(l.CoolTemp.DisplayName);
            b.Append(LinkEditControl._tab);
            b.Append("Heat Setting: ");
            b.Append(l.HeatTemp.DisplayName);
            b.Append("    Respond to: ");
            if (l.LinkedToOff)
            {
                b.Append("Off");
            }
            else
            {
                b.Append("On");
            }
            return b.ToString();
        }

        private void _coolSelector_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Keeps the heat index at least two above the cool index, moving heat up (cool 5, heat
            // 6 gives heat 7). If cool is within the last two items, heat cannot move, so cool
            // drops to heat minus two when heat is at index 2 or above.
            if (_coolSelector.SelectedIndex + 2 > _heatSelector.SelectedIndex)
            {
                if (_coolSelector.SelectedIndex < _coolSelector.Items.Count - 2)
                    _heatSelector.SelectedIndex = _coolSelector.SelectedIndex + 2;
                else if (_heatSelector.SelectedIndex >= 2)
                    _coolSelector.SelectedIndex = _heatSelector.SelectedIndex - 2;
            }
        }

        private void _heatSelector_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Same rule seen from heat: cool moves down (heat 4, cool 3 gives cool 2). At heat
            // index 0 or 1 cool cannot go lower, so heat is pushed back to cool plus two when cool
            // is not within the last two items.
            if (_heatSelector.SelectedIndex - 2 < _coolSelector.SelectedIndex)
            {
                if (_heatSelector.SelectedIndex > 1)
                    _coolSelector.SelectedIndex = _heatSelector.SelectedIndex - 2;
                else if (_coolSelector.SelectedIndex < _heatSelector.Items.Count - 2)
                    _heatSelector.SelectedIndex = _coolSelector.SelectedIndex + 2;
            }
        }
	}
}
