/*
 * Carries a group number and the two command bytes of a group command. Each is one byte, stored as
 * given in the constructor and exposed read-only.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class PLMGroupCommandEventArgs : EventArgs
    {
        private byte _group;
        private byte _command1;
        private byte _command2;

        public PLMGroupCommandEventArgs(byte group, byte command1, byte command2)
        {
            _group = group;
            _command1 = command1;
            _command2 = command2;
        }

        public byte Group
        {
            get { return _group; }
        }

        public byte Command1
        {
            get { return _command1; }
        }

        public byte Command2
        {
            get { return _command2; }
        }

    }

}
