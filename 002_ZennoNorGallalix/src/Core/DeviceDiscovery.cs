/*
 * Runs discovery of one device at one address by sending direct messages through an IGallalix link
 * and collecting the replies that arrive at this object as its notification sink. StartDiscovery
 * pings the device, then requests its ID. The ID and product data arrive later through the
 * IGallalixNotify callbacks, which fill the cached fields and signal AutoResetEvents that the
 * request methods block on. Status moves from Pending to Inprogress and then to NoDeviceFound,
 * Failed or Finished, and GetDeviceIdentity only builds a result in Finished. The instance
 * registers itself as sink in the constructor and unregisters only in Dispose.
 */
using System;
using ZennoNor.Logging;
using System.Threading;

namespace ZennoNor.Gallalix.Core
{
    /// <summary>
    /// Holds the discovery state for a single address. Reply handlers write the cached fields and
    /// the request methods read them after their event wait returns.
    /// </summary>
    internal sealed class DeviceDiscovery : IDisposable, IGallalixNotify
    {
        private static readonly ILog log = LogManager.GetLogger("AppLog");
        private IGallalix _gallalix = null;
        private int _startHop = 0;
        private GallalixAddress _address = GallalixAddress.InvalidAddress;
        private int _gallalixEngineVersion = 0;
        private DiscoveryStatus _status = DiscoveryStatus.Pending;
        /// <summary>
        /// The defaults of 5 are replaced in the constructor by a value of 2 or 3.
        /// </summary>
        private int _pingRetryCount = 5;
        private int _getDeviceIDRetryCount = 5;
        private int _getProductDataRetryCount = 5;
        private int _getEngineVersionRetryCount = 5;
        /// <summary>
        /// An AutoResetEvent releases one waiter and then resets. A Set with no waiter stays
        /// pending and satisfies the next WaitOne at once.
        /// </summary>
        private AutoResetEvent _getDeviceIDEvent = new AutoResetEvent(false);
        private AutoResetEvent _getProductDataEvent = new AutoResetEvent(false);
        /// <summary>
        /// Each flag pairs with the value field below it. Until a reply handler fills them, the
        /// values hold the Invalid sentinels.
        /// </summary>
        private bool _ipkValid = false;
        private GallalixProductKey _ipk = GallalixProductKey.InvalidProductKey;
        private bool _categoryValid = false;
        private GallalixCategory _cat = GallalixCategory.InvalidCategory;
        private bool _subcategoryValid = false;
        private GallalixSubcategory _subCat = GallalixSubcategory.InvalidSubcategory;
        private bool _devInfoValid = false;
        private GallalixDeviceInfo _devInfo = GallalixDeviceInfo.InvalidDeviceInfo;
        private bool _engineVersionValid = false;
        private bool _productIDRequestSent = false;

        /// <summary>
        /// Values go out as the first command byte of a direct message and are matched against
        /// Command1 of incoming messages. In this class the two SetButtonPressed values are only
        /// matched on incoming messages, never sent.
        /// </summary>
        private enum Commands : byte
        {
            Ping = 0x0f,
            ProductIDRequest = 0x10,
            ProductDataRequest = 0x03,
            GetGallalixEngineVersion = 0x0d,
            SetButtonPressedResponder = 0x01,
            SetButtonPressedController = 0x02
        }

        /// <summary>
        /// Registers this instance for messages from the given address before any request is sent.
        /// </summary>
        internal DeviceDiscovery(GallalixAddress address, IGallalix gallalix)
        {
            _address = address;
            _gallalix = gallalix;
            _gallalix.RegisterNotificationSink(address, this);

            // The start hop from global settings is used for both hop values of every direct
            // message built in SendDirectMessage.
            _startHop = ZennoNor.Settings.GlobalSettings.Instance.StartHop;
            int sendMessageRetryCount = gallalix.SendMessageRetryCount;
            // Confines the link's retry count to 2 or 3. A value outside that range becomes 3. For
            // example, 2 stays 2, while 1 or 5 becomes 3.
            if (sendMessageRetryCount < 2 || sendMessageRetryCount > 3)
            {
                sendMessageRetryCount = 3;
            }

            _pingRetryCount = sendMessageRetryCount;
            _getDeviceIDRetryCount = sendMessageRetryCount;
            _getProductDataRetryCount = sendMessageRetryCount;
            _getEngineVersionRetryCount = sendMessageRetryCount;
        }

        /// <summary>
        /// Canceled is not assigned anywhere in this class.
        /// </summary>
        internal enum DiscoveryStatus
        {
            Pending,
            Inprogress,
            NoDeviceFound,
            Finished,
            Failed,
            Canceled
        }

        public DiscoveryStatus Status
        {
            get
            {
                return _status;
            }
        }

        public bool IPKValid
        {
            get
            {
                return _ipkValid;
            }
        }

        public bool CategoryValid
        {
            get
            {
                return _categoryValid;
            }
        }

        public bool SubcategoryValid
        {
            get
            {
                return _subcategoryValid;
            }
        }

        public bool DeviceInfoValid
        {
            get
            {
                return _devInfoValid;
            }
        }

        public bool EngineVersionValid
        {
            get
            {
                return _engineVersionValid;
            }
        }

        public GallalixProductKey IPK
        {
            get
            {
                return _ipk;
            }
        }

        public GallalixCategory Category
        {
            get
            {
                return _cat;
            }
        }

        public GallalixSubcategory Subcategory
        {
            get
            {
                return _subCat;
            }
        }

        public GallalixDeviceInfo DeviceInfo
        {
            get
            {
                return _devInfo;
            }
        }

        public int EngineVersion
        {
            get
            {
                return _gallalixEngineVersion;
            }
        }

        /// <summary>
        /// Returns null and logs a warning unless the status is Finished. If no device info was
        /// received, it builds one from the cached category and subcategory with a firmware of 0
        /// and an empty string, so callers get an identity either way.
        /// </summary>
        public GallalixDeviceIdentity GetDeviceIdentity()
        {
            GallalixDeviceIdentity devId = null;
            if (DiscoveryStatus.Finished != _status)
            {
                log.WarnFormat("Unable to create device identity current status is: {0}", _status);
                return null;
            }

            GallalixDeviceInfo devInfo = null;

            if (this.DeviceInfoValid)
            {
                devInfo = this.DeviceInfo;
            }
            else
            {
                devInfo = new GallalixDeviceInfo(_cat, _subCat, new GallalixFirmware(0, String.Empty));
            }

            devId = new GallalixDeviceIdentity(_address, devInfo, _ipk);
            return devId;
        }

        #region IGallalixNotify

        /// <summary>
        /// Explicit implementations keep the callbacks off the class's public surface and forward
        /// them to the private handlers.
        /// </summary>
        void IGallalixNotify.OnGallalixMessage(GallalixMessage message)
        {
            this.OnGallalixMessage(message);
        }

        void IGallalixNotify.OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            this.OnGallalixExtendedMessage(message);
        }

        #endregion

        /// <summary>
        /// Blocks the caller. With a retry count of 3, the ID step alone can take three 3-second
        /// waits, plus the time spent on the ping sends. The returned value is true exactly when
        /// the status ends as Finished.
        /// </summary>
        internal bool StartDiscovery()
        {
            _status = DiscoveryStatus.Inprogress;

            bool retVal = false;
            retVal = PingDevice();
            if (false == retVal)
            {
                // No device found....
                _status = DiscoveryStatus.NoDeviceFound;
                return retVal;
            }

            // Add the address to the monitiored Addresses
            IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
            // The address is put under gateway monitoring only after a successful ping. It is
            // removed again only on the Finished path.
            if (gateway != null)
            {
                gateway.AddAddressForMonitoring(_address);
            }

            bool deviceFound = false;

            _engineVersionValid = true;
            deviceFound = GetDeviceID();

            if (false == deviceFound)
            {
                _status = DiscoveryStatus.Failed;
            }
            else
            {
                _status = DiscoveryStatus.Finished;
                if (gateway != null)
                {
                    gateway.RemoveAddressForMonitoring(_address);
                }
            }

            return deviceFound;
        }

        /// <summary>
        /// An attempt succeeds only when the send reports Success and yields a non-null reply, and
        /// the loop stops at the first success. With a count of 3 and no replies, it makes three
        /// sends and returns false.
        /// </summary>
        private bool PingDevice()
        {
            bool retVal = false;
            int retryCount = 0;
            do
            {
                log.DebugFormat("Pinging device at address: {0}", _address);
                GallalixMessage replyMessage = this.SendDirectMessage(
                    (GallalixCommand)(byte)Commands.Ping, (GallalixCommand)0x00);

                if (replyMessage != null)
                {
                    log.Debug("Ping successful");
                    retVal = true;
                }
                else
                {
                    log.Debug("Ping Failed");
                }
                retryCount++;
            } while (false == retVal && retryCount < _pingRetryCount);

            return retVal;
        }

        /// <summary>
        /// The direct reply only acknowledges the request. The product data itself comes in an
        /// extended message parsed by OnGallalixExtendedMessage, which sets the event this method
        /// waits on.
        /// </summary>
        private bool GetDeviceProductData()
        {
            bool retVal = false;
            int retryCount = 0;

            do
            {
                log.DebugFormat("Getting product data for device: {0}", _address);
                GallalixMessage replyMessage = this.SendDirectMessage((GallalixCommand)(byte)Commands.ProductDataRequest,
                                            (GallalixCommand)0x00);

                if (replyMessage != null)
                {
                    log.Debug("ProductDataRequest sent");
                    // Waits up to 3 seconds for the extended reply handled in
                    // OnGallalixExtendedMessage; a timeout counts as one failed attempt.
                    bool finished = _getProductDataEvent.WaitOne(3 * 1000, false);
                    if (finished)
                    {
                        // This check reads category and subcategory from _devInfo, which is filled
                        // by the ID-reply handlers, not from the product-data fields.
                        byte subCat = (byte)_devInfo.SubCategory;
                        if ((byte)_devInfo.Category == 0x10 && (subCat == 1 || subCat == 3))
                        {
                            // The reply to this extra send is discarded, so it does not affect the
                            // method's result.
                            this.SendDirectMessage((GallalixCommand)0x20, (GallalixCommand)0x18);
                        }
                        log.Debug("ProductDataRequest finished");
                        retVal = true;
                    }
                    else
                    {
                        log.WarnFormat("ProductDataRequest for {0} did not finish", _address);
                    }
                }
                else
                {
                    log.Debug("GetDeviceProductData failed");
                }

                retryCount++;
            } while (false == retVal && retryCount < _getProductDataRetryCount);

            return retVal;
        }

        /// <summary>
        /// The acknowledging direct reply carries no ID. The device info comes as a separate
        /// standard message handled in OnGallalixMessage, which sets _getDeviceIDEvent.
        /// </summary>
        private bool GetDeviceID()
        {
            bool retVal = false;
            int retryCount = 0;
            do
            {
                log.DebugFormat("Getting device ID for device: {0}", _address);
                GallalixMessage replyMessage = this.SendDirectMessage(
                            (GallalixCommand)(byte)Commands.ProductIDRequest, (GallalixCommand)0x00);

                if (replyMessage != null)
                {
                    log.Debug("GetDeviceID sent");
                    // Set only while waiting, so the default branch of OnGallalixMessage accepts an
                    // ID reply only while a request is outstanding.
                    _productIDRequestSent = true;
                    // The event is signalled from OnGallalixMessage on another thread. With no
                    // signal within 3 seconds the attempt is retried.
                    bool finished = _getDeviceIDEvent.WaitOne(3 * 1000, false);
                    if (finished)
                    {
                        log.Debug("GetDeviceID finished");
                        retVal = true;
                    }
                    else
                    {
                        log.WarnFormat("GetDeviceID for {0} did not finish", _address);
                    }
                    _productIDRequestSent = false;
                }
                else
                {
                    log.Debug("GetDeviceID Failed");
                }

                retryCount++;
            } while (false == retVal && retryCount < _getDeviceIDRetryCount);

            return retVal;
        }

        /// <summary>
        /// No event wait is used here, because the version is taken straight from the direct reply.
        /// </summary>
        private bool GetEngineVersion()
        {
            bool retVal = false;
            int retryCount = 0;

            do
            {
                log.DebugFormat("Getting engine version for device: {0}", _address);
                GallalixMessage replyMessage = this.SendDirectMessage(
                            (GallalixCommand)(byte)Commands.GetGallalixEngineVersion, (GallalixCommand)0x00);
                if (replyMessage != null)
                {
                    int engVer = replyMessage.Command2;
                    // The version is the reply's Command2 plus one. For example, a Command2 of 0
                    // gives 1 and a Command2 of 2 gives 3.
                    _gallalixEngineVersion = engVer + 1;
                    _engineVersionValid = true;
                    retVal = true;
                }
                retryCount++;
            } while (false == retVal && retryCount < _getEngineVersionRetryCount);

            return retVal;
        }

        private void OnGallalixMessage(GallalixMessage message)
        {
            log.Debug("Message received");
            // Bytes that match no Commands value still cast without error and fall through to the
            // default branch.
            Commands cmd = (Commands)message.Command1;
            switch(cmd)
            {
                case Commands.SetButtonPressedController:
                    {
                        // The device info is decoded from the message's ToAddress bytes rather
                        // than from a payload.
                        _devInfo = GallalixDeviceInfo.FromBytes(message.ToAddress.AddressBytes);
                        _devInfoValid = true;
                        _getDeviceIDEvent.Set();
                    }
                    break;

                // This case is accepted whether or not an ID request is outstanding, so a late
                // message still sets the event and satisfies the next wait.
                case Commands.SetButtonPressedResponder:
                    {
                        _devInfo = GallalixDeviceInfo.FromBytes(message.ToAddress.AddressBytes);
                        _devInfoValid = true;
                        _getDeviceIDEvent.Set();
                    }
                    break;

                default:
                    {
                        // Check for a response to a device ID for a responder only device.
                        if (_productIDRequestSent)
                        {
                            // Only these two high/mid address-byte pairs are taken as an ID reply
                            // in the default branch. Any other message is ignored.
                            if ((message.ToAddress.AddressHigh == 0x01 && message.ToAddress.AddressMid == 0x09) ||
                        		(message.ToAddress.AddressHigh == 0x00 && message.ToAddress.AddressMid == 0x04))
                            {
                                _devInfo = GallalixDeviceInfo.FromBytes(message.ToAddress.AddressBytes);
                                _devInfoValid = true;
                                // Clearing the flag stops a second matching message from setting
                                // the event again for the same request.
                                _productIDRequestSent = false;
                                _getDeviceIDEvent.Set();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only ProductDataRequest is handled here, and every other extended command is ignored.
        /// </summary>
        private void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            log.Debug("Extended message received");
            Commands cmd = (Commands)message.Command1;
            switch(cmd)
            {
                case Commands.ProductDataRequest:
                    byte[] data = message.GetDataBytes();
                    // The IPK is read from data offset 1, the category from byte 4 and the
                    // subcategory from byte 5. Data shorter than six bytes throws an index
                    // exception on the handler's thread.
                    _ipk = GallalixProductKey.FromBytes(data, 1);
                    _ipkValid = true;

                    _cat = (GallalixCategory)data[4];
                    _categoryValid = true;

                    _subCat = (GallalixSubcategory)data[5];
                    _subcategoryValid = true;
                    
                    log.DebugFormat("GetDeviceProductData Successful: cat: {0}, sub cat: {1},  IPK: {2}", 
                        _cat, _subCat, _ipk);
                    // This signal releases the wait in GetDeviceProductData, which then reads the
                    // fields set above.
                    _getProductDataEvent.Set();
                    break;
            }
        }

        /// <summary>
        /// Returns null whenever the send reports no Success, so every caller treats null as one
        /// failed attempt. _address is passed for both address arguments of the message.
        /// </summary>
        private GallalixMessage SendDirectMessage(GallalixCommand c1, GallalixCommand c2)
        {
            GallalixMessage replyMessage = null;
            // Builds a direct-message flag set, passing false and the start hop for both hop
            // arguments.
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                false, _startHop, _startHop);

            GallalixMessage msg = new GallalixMessage(_address, _address, flags, (byte)c1, (byte)c2);
            SendMessageResult result = _gallalix.SendGallalixMessage(msg);
            if (result.Success)
            {
                replyMessage = result.Reply;
            }
            return replyMessage;
        }

        /// <summary>
        /// Unregisters only on explicit Dispose; the finalizer path leaves _gallalix alone.
        /// </summary>
        private void PrivateDispose(bool disposing)
        {
            if (disposing)
            {
                if (_gallalix != null)
                {
                    _gallalix.UnregisterNotificationSink(this);
                }
            }
        }

        /// <summary>
        /// Unregisters the sink before suppressing finalization, so the finalizer does not run
        /// later for an already disposed instance.
        /// </summary>
        public void Dispose()
        {
            PrivateDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On this path PrivateDispose receives false and does nothing, so the sink stays
        /// registered unless Dispose was called.
        /// </summary>
        ~DeviceDiscovery()
        {
            PrivateDispose(false);
        }
    }
}
