/*
 * Lets a user edit the on level and ramp rate of a dimmable-lighting responder link through two
 * selector controls. SetLink fills the selectors from the link, SaveChanges writes any non-null
 * selections back to the base class's _link, and FormatLinkInfo builds a one-line text summary of
 * a link.
 */
using System.Text;
using ZennoNor.Gallalix;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.LinksUI
{
    public partial class LinkDimmableLightingEdit : LinkEditControl
    {
        public LinkDimmableLightingEdit()
        {
            InitializeComponent();
        }

        public override void SetLink(ZennoNor.Gallalix.ResponderLink link)
        {
            base.SetLink(link);
            // Links of any other type still go through base.SetLink, but the selectors keep
            // whatever they held before.
            DimmableLightingLink dlLink = link as DimmableLightingLink;
            if (dlLink != null)
            {
                _olSelector.SelectedLevel = dlLink.OnLevel;
                _rrSelector.SelectedRate = dlLink.RampRate;
            }
        }

        protected override void SaveChanges()
        {
            DimmableLightingLink dlLink = _link as DimmableLightingLink;
            if (dlLink != null)
            {
                // A null selection keeps the link's current value instead of clearing it, and the
                // same holds for the ramp rate below.
                if (_olSelector.SelectedLevel != null)
                {
                    dlLink.OnLevel = _olSelector.SelectedLevel;
                }
                if (_rrSelector.SelectedRate != null)
                {
                    dlLink.RampRate = _rrSelector.SelectedRate;
                }
            }
        }

        // Gets the selected on level.
        public GallalixOnLevel OnLevel
        {
            get { return _olSelector.SelectedLevel; }
        }

        // Gets the selected ramp rate.
        public GallalixRampRate RampRate
        {
            get { return _rrSelector.SelectedRate; }
        }

        public static string FormatLinkInfo(ResponderLink link)
        {
            DimmableLightingLink dlLink = link as DimmableLightingLink;
            // A link that is not a dimmable-lighting link gives an empty summary.
            if (dlLink == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append("Level: ");
            sb.Append(dlLink.OnLevel.DisplayName);
            // _tab separates the two parts, giving "Level: " plus the level's DisplayName, then
            // _tab, then "Ramp Rate: " plus the rate's FriendlyName.
            sb.Append(_tab);
            sb.Append("Ramp Rate: ");
            sb.Append(dlLink.RampRate.FriendlyName);

            return sb.ToString();
        }
    }

}
