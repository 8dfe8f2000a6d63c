namespace ZennoNor.Gallalix.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// A sink list that is itself a sink: it forwards each message to every member in order.
    /// </summary>
    internal class IGallalixNotifyList : List<IGallalixNotify>, IGallalixNotify
    {

        /// <summary>
        /// Copies the list under the list lock, the same lock GallalixDeviceSinkList takes in Add
        /// and Remove, then forwards outside the lock, so changes apply from the next message.
        /// A sink that throws stops delivery to the rest.
        /// </summary>
        void IGallalixNotify.OnGallalixMessage(GallalixMessage message)
        {
            IGallalixNotify[] devices;
            lock (this)
            {
                devices = ToArray();
            }
            foreach (IGallalixNotify device in devices)
            {
                device.OnGallalixMessage(message);
            }
        }

        void IGallalixNotify.OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            IGallalixNotify[] devices;
            lock (this)
            {
                devices = ToArray();
            }
            foreach (IGallalixNotify device in devices)
            {
                device.OnGallalixExtendedMessage(message);
            }
        }
    }
}
