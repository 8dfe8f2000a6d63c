/*
 * Edits a locking link whose LinkType is 1 for lock, 2 for unlock and 3 for both, plus a reverse
 * flag. SetLink maps the type onto three radio buttons and SaveChanges maps them back.
 * FormatLinkInfo reads the type as two bit flags and builds one instruction line per action.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.LinksUI
{
    /// <summary>
    /// User control for editing the link information for a locking link.
    /// </summary>
	public partial class LockingLinkEdit : LinkEditControl
	{
		public LockingLinkEdit()
		{
			InitializeComponent();
		}

        public override void SetLink(ResponderLink link)
        {
            base.SetLink(link);
            LockingLink l = link as LockingLink;
            if (l != null)
            {
                // A LinkType other than 1, 2 or 3 leaves every radio button unchecked.
                rdoLock.Checked = l.LinkType == 0x01;
                rdoUnlock.Checked = l.LinkType == 0x02;
                rdoBoth.Checked = l.LinkType == 0x03;
                chkReverse.Checked = l.ReversedLink;
            }
        }

        protected override void SaveChanges()
        {
            LockingLink l = _link as LockingLink;
            if (l != null)
            {
                // With no button checked the else branch applies, so the link is saved as type 3.
                if (rdoLock.Checked)
                    l.LinkType = 0x01;
                else if (rdoUnlock.Checked)
                    l.LinkType = 0x02;
                else
                    l.LinkType = 0x03;

                l.ReversedLink = chkReverse.Checked;
            }
        }

        public static string FormatLinkInfo(ResponderLink link)
        {
            LockingLink l = link as LockingLink;
            if (l == null || l.Responder == null || l.Responder.Device == null)
                return String.Empty;

            StringBuilder b = new StringBuilder();
            // Bit 0x01 adds the lock line and bit 0x02 the unlock line. Type 3, not reversed,
            // gives "Press On to Lock" then "Press Off to Unlock", each ending in CRLF; reversing
            // swaps On and Off.
            if ((l.LinkType & 0x01) == 0x01)
            {
                if (l.ReversedLink)
                    b.Append("Press Off to Lock\r\n");
                else
                    b.Append("Press On to Lock\r\n");
            }

            if ((l.LinkType & 0x02) == 0x02)
            {
                if (l.ReversedLink)
                    b.Append("Press On to Unlock\r\n");
                else
                    b.Append("Press Off to Unlock\r\n");
            }

            return b.ToString();
        }
	}
}
