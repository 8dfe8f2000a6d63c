using System;
using System.Net.NetworkInformation;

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
        public Camera()
            : base("Camera", "Network camera") { }

        [ZennoNor.Settings.Setting("url")]
        public string Url { get; set; }
        [ZennoNor.Settings.Setting("externalUrl")]
        public string ExternalUrl { get; set; }
        [ZennoNor.Settings.Setting("freq")]
        public int Frequency { get; set; }
        [ZennoNor.Settings.Setting("model")]
        public string Model { get; set; }
        [ZennoNor.Settings.Setting("leftUrl")]
        public string LeftUrl { get; set; }
        [ZennoNor.Settings.Setting("rightUrl")]
        public string RightUrl { get; set; }
        [ZennoNor.Settings.Setting("upUrl")]
        public string UpUrl { get; set; }
        [ZennoNor.Settings.Setting("downUrl")]
        public string DownUrl { get; set; }
        [ZennoNor.Settings.Setting("inUrl")]
        public string InUrl { get; set; }
        [ZennoNor.Settings.Setting("outUrl")]
        public string OutUrl { get; set; }
        [ZennoNor.Settings.Setting("stopUrl")]
        public string StopUrl { get; set; }
        [ZennoNor.Settings.Setting("stopDelay")]
        public int StopDelay { get; set; }
        [ZennoNor.Settings.Setting("userInfoParam")]
        public string UserInfoParam { get; set; }
        [ZennoNor.Settings.Setting("userName")]
        public string UserName { get; set; }
        [ZennoNor.Settings.Setting("password")]
        public string Password { get; set; }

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
    /// An infrared/serial network adapter, reached at its IP address.
    /// </summary>
    public class ITach : IPDevice
    {
        public ITach()
            : base("ITach", "Network infrared adapter") { }

        [ZennoNor.Settings.Setting("ipAddress")]
        public string IpAddress { get; set; }

        protected override string Host
        {
            get { return IpAddress; }
        }
    }
}
