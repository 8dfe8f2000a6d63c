/*
 * Masked text box for entering an address as three dot-separated pairs of hex digits, converting
 * to and from GallalixAddress. Keystrokes are filtered to hex digits, and the mask fixes the
 * layout and uppercases letters. Every text change is forwarded as an AddressChanged event whose
 * handlers are kept in the control's Events list.
 */
using System;
using System.ComponentModel;


namespace ZennoNor.MeltaLia
{
    public class InsteonAddressEdit : System.Windows.Forms.MaskedTextBox
    {
        #region Constructor
        public InsteonAddressEdit() : base()
        {
            TextChanged += new EventHandler(InsteonAddressEdit_TextChanged);
        }
        #endregion

        #region Overriden methods
        protected override void InitLayout()
        {
            base.InitLayout();
            // '>' uppercases what follows and each 'A' needs a letter or digit, so a complete
            // entry looks like 1A.2B.3C; the Mask property below ignores writes, so this is where
            // the mask is fixed.
            base.Mask = ">AA.AA.AA";
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // With nothing entered, the default text holds only the literal dots and spaces, so
            // trimming leaves ".  ."; the caret is then put at the start so typing fills from the
            // first position.
            if (Text.Trim() == ".  .")
            {
                Select(0, 0);
            }
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            string text = string.Empty;
            text += e.KeyChar;
            // Only hex digits in either case reach the base handler; any other character is marked
            // handled so the box ignores it.
            if ((text[0] >= '0' && text[0] <= '9')
                || (text[0] >= 'A' && text[0] <= 'F')
                || (text[0] >= 'a' && text[0] <= 'f'))
            {
                base.OnKeyPress(e);
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Query Methods
        public ZennoNor.Gallalix.GallalixAddress GetAddress()
        {
            ZennoNor.Gallalix.GallalixAddress ret = ZennoNor.Gallalix.GallalixAddress.InvalidAddress;
            // A partly filled mask gives InvalidAddress without parsing; only a complete one is
            // parsed by SafeFromString.
            if (MaskCompleted)
            {
                ret = ZennoNor.Gallalix.GallalixAddress.SafeFromString(Text);
            }
            return ret;
        }

        public void SetAddress(ZennoNor.Gallalix.GallalixAddress address)
        {
            // InvalidAddress empties the box rather than showing a string form.
            if (address == ZennoNor.Gallalix.GallalixAddress.InvalidAddress)
            {
                Text = string.Empty;
                return;
            }

            Text = address.StringAddress();
        }
        #endregion

        #region Public Properties
        [Browsable(false)]
        public new string Mask { get { return base.Mask; } set { } }
        #endregion

        #region AddressChanged event stuff
        public event EventHandler AddressChanged
        {
            add
            {
                Events.AddHandler(_addressChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(_addressChangedEventKey, value);
            }
        }
        /// <summary>
        /// Per-instance key under which this event's handlers are stored in the component's Events
        /// list.
        /// </summary>
        private readonly Object _addressChangedEventKey = new object();
        #endregion

        #region More Properties
        public ZennoNor.Gallalix.GallalixAddress Address
        {
            get
            {
                return GetAddress();
            }
            set
            {
                SetAddress(value);
            }
        }
        /// <summary>
        /// True once every mask position is filled; it does not check that the text parses as an
        /// address.
        /// </summary>
        public bool ValidAddress
        {
            get
            {
                return MaskCompleted;
            }
        }
        #endregion

        #region Generic Event Raising
        private void InsteonAddressEdit_TextChanged(System.Object sender, System.EventArgs e)
        {
            // Fires for every text change, including partial typing and changes made by
            // SetAddress, so handlers also see incomplete addresses.
            FireAddressChangedEvent();
        }
        private void FireAddressChangedEvent()
        {
            EventHandler handler = Events[_addressChangedEventKey] as EventHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
