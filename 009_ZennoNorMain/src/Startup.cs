using System;
using System.IO;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Logging;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.Settings;

namespace ZennoNor.Main
{
    /// <summary>
    /// Sets the suite going and brings it down again, in the order the code requires: the data
    /// folder (registered DataDir), logging, the settings file, the global settings, the core on
    /// its "gallalix" node with the gateway restored or set up from the catalogue, the iTach list,
    /// then the scripts; on the way down everything is saved before anything is shut down, because the
    /// core's Shutdown removes the devices' nodes from the settings tree.
    /// </summary>
    public static class Startup
    {
        private static readonly ILog log = LogManager.GetLogger("AppLog");

        public static IGallalixCore Start()
        {
            string dataDir = GlobalSettings.Instance.GetAppDataFolder();
            log4net.GlobalContext.Properties["LogFolder"] = Path.Combine(dataDir, "Logs");
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));

            SLSettings.Open(SLSettings.GetDefaultSettingsFileName());
            GlobalSettings.Instance.LoadSettings(SLSettings.GetNodeAt("global", true));

            IGallalixCore core = GallalixCore.IGallalixCore;
            ISettingNode coreNode = SLSettings.GetNodeAt("gallalix", true);
            core.Initialize(coreNode, true);
            core.LoadTasks(coreNode);
            if (core.GatewayStatus != GatewayStatus.GatewayReady)
                SetUpGateway(core);
            new ITachList().LoadData();

            ScriptManager.Instance.Initialize(SLSettings.GetNodeAt("scripts", true), core);
            ISettingNode location = SLSettings.GetNodeAt("location", true);
            ScriptManager.Instance.SetLocationInfo(location.GetValue<decimal>("latitude", 0m), location.GetValue<decimal>("longitude", 0m));
            return core;
        }

        /// <summary>
        /// First start: the first gateway that a catalogue loader finds becomes the primary one.
        /// </summary>
        private static void SetUpGateway(IGallalixCore core)
        {
            foreach (GatewayTypeRecord record in core.GetAllAvailableGateways())
            {
                GatewayLoaderCreationResult loader = core.CreateGatewayLoader(record);
                if (!loader.Success)
                    continue;
                foreach (object key in loader.Loader.GetSearchParameters().Keys)
                {
                    GatewaySearchResult found = loader.Loader.SearchForGateway(key);
                    GatewayCreationResult created = found == null ? null : found.CreateGateway();
                    if (created != null && created.Success && core.ActivateGateway((IGallalixGatewayDevice)created.Gateway, true).Success)
                        return;
                }
            }
            log.Warn("No gateway found.");
        }

        public static void Stop(IGallalixCore core)
        {
            core.SaveSettings(SLSettings.GetNodeAt("gallalix", true), true);
            ScriptManager.Instance.SaveSettings(SLSettings.GetNodeAt("scripts", true));
            GlobalSettings.Instance.SaveSettings(SLSettings.GetNodeAt("global", true));
            SLSettings.Save(true);
            new ITachList().SaveData();
            ScriptManager.Instance.Shutdown();
            core.Shutdown();
        }
    }
}
