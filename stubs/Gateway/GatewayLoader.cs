// Stand-in for the gateway modem and the devices behind it: the loader the device catalogue names.
// Its search key is the path of a simulated network file; the one it offers is network.xml beside
// this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Stubs.Gateway
{
    public class GatewayLoader : IGallalixGatewayLoader
    {
        private readonly IGallalixCore _core;
        private readonly IGallalix _gallalix;

        public GatewayLoader(IGallalixCore core, IGallalix gallalix, GatewayTypeRecord record)
        {
            _core = core;
            _gallalix = gallalix;
        }

        public static string DefaultNetworkFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "network.xml"); }
        }

        public Dictionary<object, string> GetSearchParameters()
        {
            Dictionary<object, string> keys = new Dictionary<object, string>();
            keys.Add(DefaultNetworkFile, GetDescription(DefaultNetworkFile));
            return keys;
        }

        public string GetDescription(object searchKey)
        {
            return string.Format("Simulated network {0}", searchKey);
        }

        /// <summary>
        /// Finds the modem of the network file; null when the file can't be read.
        /// </summary>
        public GatewaySearchResult SearchForGateway(object searchKey)
        {
            SimulatedDevice modem;
            try
            {
                modem = SimulatedNetwork.Open((string)searchKey).Modem;
            }
            catch (Exception)
            {
                return null;
            }
            GallalixDeviceIdentity identity = new GallalixDeviceIdentity(modem.Address, modem.Info, modem.ProductKey);
            return new GatewaySearchResult(identity, this, searchKey, GetDescription(searchKey));
        }

        public GatewaySearchResult ManualSearchForGateway(object manualConfigParam)
        {
            return SearchForGateway(manualConfigParam);
        }

        public GatewayCreationResult CreateGatewayFromIdentity(GallalixDeviceIdentity identity, object searchKey)
        {
            GatewayDevice gateway = NewGateway(identity, (string)searchKey);
            if (gateway == null)
                return new GatewayCreationResult(GatewayCreationResult.ResultCode.NOSuitableDriver, identity);
            return new GatewayCreationResult(gateway);
        }

        /// <summary>
        /// The catalogue has already made the modem's device from the saved settings; it becomes
        /// the gateway again on the network file the settings name.
        /// </summary>
        public GatewayCreationResult CreateGatewayFromDevice(IGallalixDevice device, ISettingNode settings)
        {
            string networkFile = settings.GetStringValue("network", DefaultNetworkFile);
            GatewayDevice gateway = device as GatewayDevice;
            if (gateway == null)
                gateway = NewGateway(new GallalixDeviceIdentity(device.Address, device.DeviceInfo, device.ProductKey), networkFile);
            if (gateway == null)
                return new GatewayCreationResult(GatewayCreationResult.ResultCode.NOSuitableDriver, settings);
            gateway.NetworkFile = networkFile;
            ((IGallalixDevice)gateway).IsActive = true;
            return new GatewayCreationResult(gateway);
        }

        public void isSmartLinc(bool smartlinc)
        {
        }

        /// <summary>
        /// The modem's device, made from the catalogue record for its category and subcategory.
        /// </summary>
        private GatewayDevice NewGateway(GallalixDeviceIdentity identity, string networkFile)
        {
            foreach (DeviceTypeRecord record in _core.GetDevicesBySubcategory(identity.DeviceInfo.Category, identity.DeviceInfo.SubCategory))
            {
                GatewayDevice gateway = new GatewayDevice(identity.Address, _gallalix, record);
                if (((IDevice)gateway).OnLoad(identity, null))
                {
                    gateway.NetworkFile = networkFile;
                    return gateway;
                }
            }
            return null;
        }
    }
}
