/*
 * Holds one payload in static fields shared by every instance, so constructing with data replaces
 * what all existing instances return. A count tracks live instances, and disposing or finalizing
 * the last one resets the payload to a bare object. Serialization writes nothing, and the
 * deserializing constructor only raises the count, so a deserialized instance reads whatever
 * payload its process already holds.
 */
using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;



namespace ZennoNor.MeltaLia
{
    [Serializable] 
    public class ClipboardTransfer : IDisposable, ISerializable
    {
        public ClipboardTransfer(SerializationInfo information, StreamingContext context)
        {
            lock (_lock)
            {
                _count++;
            }
        }

        public ClipboardTransfer(object data)
        {
            lock (_lock)
            {
                _count++;
                _data = data;
            }
        }

        public Type DataType
        {
            get 
            {
                Type dataType;
                lock (_lock)
                {
                    dataType = _data.GetType();
                }

                return dataType;
            }  
        }

        public object GetData()
        {
            object data;
            lock (_lock)
            {
                data = _data;
            }

            return data;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _count--;
                // After two constructions and two disposals the count is zero, so DataType then
                // reports System.Object.
                if (_count <= 0)
                {
                    _data = new object();
                }
            }
            // Keeps the finalizer from lowering the count a second time for an instance that was
            // already disposed.
            GC.SuppressFinalize(this);
        }

        ~ClipboardTransfer()
        {
            Dispose();
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        #endregion
        static private readonly object _lock = new object();
        static object _data = new object();
        static int _count = 0;
    }
}
