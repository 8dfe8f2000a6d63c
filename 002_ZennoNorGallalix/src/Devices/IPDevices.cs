using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// A device on the IP network rather than the powerline/radio network: it is reached by its
    /// host name or address, and its settings are the user's.
    /// </summary>
    public abstract class IPDevice : ScriptingDevice
    {
        protected IPDevice(string name, string description)
            : base(name, description) { }

        protected abstract string Host { get; }

        public override bool Ping(int totalAttempts)
        {
            if (string.IsNullOrEmpty(Host))
                return false;
            using (Ping ping = new Ping())
            {
                for (int attempt = 0; attempt < totalAttempts; attempt++)
                {
                    try
                    {
                        if (ping.Send(Host, 1000).Status == IPStatus.Success)
                            return true;
                    }
                    catch (PingException)
                    {
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A network camera: its picture address (on the local network and from outside), the
    /// refresh time in seconds, the pan/tilt/zoom command addresses with the delay in
    /// milliseconds before the stop command, and the login.
    /// </summary>
    public class Camera : IPDevice
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// A camera whose settings give no refresh time takes the image's default, one second.
        /// </summary>
        public Camera()
            : base("Camera", "Network camera")
        {
            Frequency = 1;
        }

        /// <summary>
        /// The settings are kept by property name; a change is told to the page showing the camera.
        /// </summary>
        private T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return _values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        private void Set(object value, [CallerMemberName] string name = null)
        {
            _values[name] = value;
            OnPropertyChanged(name);
        }

        [ZennoNor.Settings.Setting("url")]
        public string Url { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("externalUrl")]
        public string ExternalUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("freq")]
        public int Frequency { get { return Get<int>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("model")]
        public string Model { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("leftUrl")]
        public string LeftUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("rightUrl")]
        public string RightUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("upUrl")]
        public string UpUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("downUrl")]
        public string DownUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("inUrl")]
        public string InUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("outUrl")]
        public string OutUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("stopUrl")]
        public string StopUrl { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("stopDelay")]
        public int StopDelay { get { return Get<int>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("userInfoParam")]
        public string UserInfoParam { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("userName")]
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        [ZennoNor.Settings.Setting("password")]
        public string Password { get { return Get<string>(); } set { Set(value); } }

        protected override string Host
        {
            get
            {
                Uri uri;
                return Uri.TryCreate(Url, UriKind.Absolute, out uri) ? uri.Host : null;
            }
        }
    }

    /// <summary>
    /// An infrared/serial network adapter, reached at its IP address; it takes its commands on a
    /// TCP port.
    /// </summary>
    public class ITach : IPDevice
    {
        public const int CommandPort = 4998;

        public ITach()
            : base("ITach", "Network infrared adapter")
        {
            AddActionDescriptor(ScriptingItemDescriptor.Get("SendIR"), SendIR);
        }

        [ZennoNor.Settings.Setting("ipAddress")]
        public string IpAddress { get; set; }

        protected override string Host
        {
            get { return IpAddress; }
        }

        /// <summary>
        /// Sends the action's infrared code, as one line ending in a carriage return, to the
        /// command port; false when the iTach can't be reached.
        /// </summary>
        private bool SendIR(Scripting.Action action)
        {
            byte[] line = Encoding.ASCII.GetBytes(((SendIRAction)action)._irCode + "\r");
            try
            {
                using (TcpClient client = new TcpClient(IpAddress, CommandPort))
                    client.GetStream().Write(line, 0, line.Length);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
