namespace ZennoNor.Gallalix.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// A sink list that is itself a sink: it forwards each message to every member in order.
    /// </summary>
    internal class IGallalixNotifyList : List<IGallalixNotify>, IGallalixNotify
    {

        /// <summary>
        /// Holds the list lock while forwarding, the same lock GallalixDeviceSinkList takes in Add
        /// and Remove, so the list cannot change mid-loop. A sink that throws stops delivery to the
        /// rest.
        /// </summary>
        void IGallalixNotify.OnGallalixMessage(GallalixMessage message)
        {
            lock (this)
            {
                foreach (IGallalixNotify device in this)
                {
                    device.OnGallalixMessage(message);
                }
            }
        }

        void IGallalixNotify.OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            lock (this)
            {
                foreach (IGallalixNotify device in this)
                {
                    device.OnGallalixExtendedMessage(message);
                }
            }
        }
    }
}
