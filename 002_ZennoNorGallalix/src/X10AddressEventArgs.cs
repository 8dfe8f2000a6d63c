/*
 * Passes one X10 address to event handlers; it is set at construction and readable through
 * Address.
 */
using System;
using ZennoNor.X10;

namespace ZennoNor.Gallalix
{
    public class X10AddressEventArgs : EventArgs
    {
        private X10Address _address;

        public X10AddressEventArgs(X10Address address)
        {
            _address = address;
        }

        public X10Address Address
        {
            get { return _address; }
        }
    }
}
