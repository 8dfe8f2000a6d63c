using System;
using ZennoNor.Gallalix;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// This class is a generic EventArgs<T> for GallalixExtendedMessages
    /// </summary>
    public class GallalixExtendedMessageEventArgs
    {
        /// <summary>
        /// Unlike GallalixMessageEventArgs below, this class does not derive from EventArgs, so it
        /// cannot be used where an EventArgs is required.
        /// </summary>
        private GallalixExtendedMessage _message;

        public GallalixExtendedMessageEventArgs(GallalixExtendedMessage message)
        {
            _message = message;
        }

        public GallalixExtendedMessage Message
        {
            get
            {
                return _message;
            }
        }
    }

    /// <summary>
    /// this class is a generic EventArgs<T> for GallalixMessages
    /// </summary>
    public class GallalixMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the message given at construction; there is no setter, so a handler cannot replace
        /// it.
        /// </summary>
        private GallalixMessage _message;

        public GallalixMessageEventArgs(GallalixMessage message)
        {
            _message = message;
        }

        public GallalixMessage Message
        {
            get
            {
                return _message;
            }
        }
    }
}
