namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Editor for a MorningLinc member's scene response, kept in the member's Tag: bit 3 (0x08)
    /// locks, bit 2 (0x04) unlocks and bit 4 (0x10) swaps which of On and Off does it.
    /// </summary>
    public class SceneResponseMorningLincEditor : SceneResponseRelayEditor
    {
        public SceneResponseMorningLincEditor()
            : base(new string[] { "Lock when On, Unlock when Off", "Lock when On", "Unlock when Off",
                                  "Lock when Off, Unlock when On", "Lock when Off", "Unlock when On" },
                   new byte[] { 0x0C, 0x08, 0x04, 0x1C, 0x18, 0x14 })
        {
        }

        /// <summary>
        /// Read as the member's settings display shows it: the lock bit alone is lock only, and
        /// neither bit is unlock only. Writing keeps the Tag's other bits.
        /// </summary>
        protected override byte ResponseValue
        {
            get
            {
                byte tag = _member.Tag;
                byte action = (tag & 0x0C) == 0x0C ? (byte)0x0C : ((tag & 0x08) == 0x08 ? (byte)0x08 : (byte)0x04);
                return (byte)(action | (tag & 0x10));
            }
            set { _member.Tag = (byte)((_member.Tag & ~0x1C) | value); }
        }
    }
}
