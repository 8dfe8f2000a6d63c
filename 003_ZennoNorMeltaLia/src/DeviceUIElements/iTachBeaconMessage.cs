using System;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Parses one iTach beacon announcement into its named fields.
    /// </summary>
    internal class iTachBeaconMessage
    {
        public string UUID = string.Empty;      //The unique ID of the iTach.
        public string SDKClass = string.Empty;  //The class of the device, used to filter selected devices.
        public string Make = string.Empty;      //The company name associated with this device (“Global Cache”)
        public string Model = string.Empty;     //The model of this device (always “iTach”)
        public string Revision = string.Empty;  //The hardware revision of this device, in “A.B.C” format
        public string Pkg_Level = string.Empty; //The software/firmware version of this device.
        public string ConfigURL = string.Empty; //The network IP address that was assigned to this device.
        public string PCB_PN = string.Empty;    //The Global Cache part number for the iTach hardware.
        public string Status = string.Empty;    //can be "Ready" or "Busy"

        /// <summary>
        /// Fields stay empty unless the text holds a Status entry.
        /// </summary>
        public iTachBeaconMessage(string str)
        {
            if (str.Contains("><-Status="))
            {
                // Each step strips the leading key, reads up to the next '>' as the value, then
                // removes that value plus the next key so the following value starts the string.
                // Fields must be read in this fixed order; a missing key or '>' makes IndexOf
                // return -1 and Substring throw.
                str = str.Replace("AMXB<-UUID=", "");
                int pos = str.IndexOf('>');
                UUID = str.Substring(0, pos);
                // This result is never used; the start index is capped at the remaining text
                // length.
                string s = str.Substring(Math.Min(62, str.Length));
                // Replace removes every match, not only the first, so a value repeated elsewhere
                // in the text also gets removed there.
                str = str.Replace(UUID + "><-SDKClass=", "");
                pos = str.IndexOf('>');
                SDKClass = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(SDKClass + "><-Make=", "");
                pos = str.IndexOf('>');
                Make = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(Make + "><-Model=", "");
                pos = str.IndexOf('>');
                Model = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(Model + "><-Revision=", "");
                pos = str.IndexOf('>');
                Revision = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(Revision + "><-Pkg_Level=", "");
                pos = str.IndexOf('>');
                Pkg_Level = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(Pkg_Level + "><-Config-URL=", "");
                pos = str.IndexOf('>');
                ConfigURL = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(ConfigURL + "><-PCB_PN=", "");
                pos = str.IndexOf('>');
                PCB_PN = str.Substring(0, pos);
                s = str.Substring(Math.Min(62, str.Length));
                str = str.Replace(PCB_PN + "><-Status=", "");
                pos = str.IndexOf('>');
                Status = str.Substring(0, pos);
            }
        }

        public string ipAddress()
        {
            return ConfigURL.Replace("http://", "");
        }
    }
}
