/*
 * Reads an update list XML, from the address in the settings or a built-in default, and exposes
 * the newest revision number and its download address; the properties fetch each on first read and
 * cache it. GetTouchLincIP separately asks a device for its IP address through the current
 * gateway. It subscribes a static handler, sends an extended message and waits up to three seconds
 * on a shared AutoResetEvent. The handler turns four reply bytes into a dotted address,
 * unsubscribes itself and signals the event. The address field and the event are static, so all
 * calls share them.
 */
using System;
using System.Xml;
using System.Threading;
using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.TouchLinc
{
    public class TouchLincUpdater
    {
        #region Constants

        public const int TOUCHLINC_PORT = 8221;

        private static string _newUpdatesUrl = "http://downloads.example/files/HouseLincUpdate.xml";

        #endregion
      
        #region Fields

        /// <summary>
        /// Set to null when loading fails, after which the getters return 0 or null.
        /// </summary>
        private XmlDocument _xml = new XmlDocument();
        private string _newUpdateFileLocation;
        private static string _touchLincIP;

        #endregion

        #region Properties

        /// <summary>
        /// Signalled by the handler when a reply arrives. It is reset before each request so that
        /// an earlier signal cannot end the wait.
        /// </summary>
        private static AutoResetEvent _getIpEvent = new AutoResetEvent(false);

        /// <summary>
        /// Cached after the first read. A 0 from a missing list is cached too and not fetched
        /// again.
        /// </summary>
        private float? _newVersion;
        public float NewVersion
        {
            get
            {
                
                if (!_newVersion.HasValue)
                {
                    _newVersion = GetServerVersionNumber();
                    return _newVersion.Value;
                }

                return _newVersion.Value;
            }
        }

        public string NewUpdateFileLocation
        {
            get 
            {
                // A null result is not cached, so GetNewFileLocation runs again on each read until
                // it finds a download node.
                if (_newUpdateFileLocation == null)
                {
                    _newUpdateFileLocation = GetNewFileLocation();
                }
                return _newUpdateFileLocation; 
            }
        }

        #endregion

        /// <summary>
        /// Reads the update list from the address in the settings' touchlinc node (updatesUrl),
        /// else from the published one; when it can't be read there is no new version.
        /// </summary>
        public TouchLincUpdater()
        {
            ISettingNode touchLinc = SLSettings.GetNodeAt("touchlinc", false);
            try
            {
                // Without a touchlinc node, or without an updatesUrl value in it, the default
                // address is loaded.
                _xml.Load(touchLinc == null ? _newUpdatesUrl : touchLinc.GetStringValue("updatesUrl", _newUpdatesUrl));
            }
            catch (Exception)
            {
                _xml = null;
            }
        }

        #region Methods

        public float GetServerVersionNumber()
        {
            if (_xml != null)
            {
                XmlNode node = _xml.SelectSingleNode("/updateinfo/touchlinc/revision");

                if (node != null)
                {
                    // The version attribute is parsed with the current culture, for example "2.5"
                    // becomes 2.5.
                    float revision = float.Parse(node.Attributes["version"].Value);
                    return revision;
                }
            }

            return 0;
        }

        public string GetNewFileLocation()
        {
            if (_xml != null)
            {
                XmlNode node = _xml.SelectSingleNode("/updateinfo/touchlinc/revision/download");

                if (node != null)
                {
                    return node.Attributes["uri"].Value;
                }
            }

            return null;
        }

        public static string GetTouchLincIP(string touchLincId)
        {
            // The previous result and any leftover signal are cleared before subscribing and
            // sending.
            _touchLincIP = null;
            _getIpEvent.Reset();


            IGallalixGateway currentGateway = GallalixCore.IGallalixCore.GetCurrentGateway();

            // The handler is attached before the message is sent, so a fast reply is not missed.
            currentGateway.OnGallalixExtendedMessageReceived += new GallalixExtendedMessageEventHandler(gateway_OnInsteonExtendedMessageReceived);
            GallalixExtendedMessage message = new GallalixExtendedMessage(currentGateway.GetGatewayDevice().Address, (GallalixAddress)touchLincId, new GallalixMessageFlags(0x15), 0x2E, 0x01);
            message.Data = new byte[14] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };
            GallalixCore.IGallalix.SendGallalixMessage(message, 1);


            
            if (_getIpEvent.WaitOne(3000, false)) //the call to get the IP takes only a couple ms, wait for 3 seconds
            {
                return _touchLincIP;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// wait for the speak response packet, containing the IP address 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void gateway_OnInsteonExtendedMessageReceived(object sender, GallalixExtendedMessageEventArgs e)
        {
            if ((e.Message.Command1 == 0x2E) && (e.Message.Command2 == 0x01)) //2E indicates a touchLinc response
            {
                _touchLincIP = string.Format("{0}.{1}.{2}.{3}", e.Message.Data[2], e.Message.Data[3], e.Message.Data[4], e.Message.Data[5]);

                IGallalixGateway currentGateway = GallalixCore.IGallalixCore.GetCurrentGateway();
                // Delegates compare by target and method, so this new delegate for the same static
                // method removes the one added in GetTouchLincIP.
                currentGateway.OnGallalixExtendedMessageReceived -= new GallalixExtendedMessageEventHandler(gateway_OnInsteonExtendedMessageReceived);

                _getIpEvent.Set();
            }
        }

    
        #endregion
    }
}
