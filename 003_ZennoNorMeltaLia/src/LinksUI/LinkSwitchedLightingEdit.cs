/*
 * Edits a switched lighting link as an On/Off radio pair: SetLink loads the link's state into the
 * buttons, SaveChanges writes the On button back to the link, and FormatLinkInfo renders a
 * one-line summary.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.LinksUI
{
    /// <summary>
    /// User control for editing the link information for a switched lighting link.
    /// </summary>
	public partial class LinkSwitchedLightingEdit : LinkEditControl
	{
		public LinkSwitchedLightingEdit()
		{
			InitializeComponent();
		}

        public override void SetLink(ResponderLink link)
        {
            base.SetLink(link);
            SwitchedLightingLink l = link as SwitchedLightingLink;
            if (l != null)
            {
                // Both flags are copied, so a link with neither flag true leaves neither button
                // checked.
                _rdoOff.Checked = l.Off;
                _rdoOn.Checked = l.On;
            }
        }

        protected override void SaveChanges()
        {
            SwitchedLightingLink l = _link as SwitchedLightingLink;
            if (l != null)
            {
                // Only On is written back, so with neither button checked the link is saved with
                // On false.
                l.On = _rdoOn.Checked;
            }
        }

        /// <summary>
        /// Gets whether the level is set to on, off, or neither (null)
        /// </summary>
        public Nullable<bool> On
        {
            // Null when neither button is checked; otherwise the On button's state.
            get { return !_rdoOn.Checked && !_rdoOff.Checked ? null : new Nullable<bool>(_rdoOn.Checked); }
        }

        public static string FormatLinkInfo(ResponderLink link)
        {
            SwitchedLightingLink l = link as SwitchedLightingLink;
            if (l == null)
                return String.Empty;

            StringBuilder b = new StringBuilder();
            b.Append("Level: ");
            // Gives "Level: On" or "Level: Off"; a link of any other type yields an empty string.
            if (l.On)
                b.Append("On");
            else
                b.Append("Off");

            return b.ToString();
        }
	}
}
