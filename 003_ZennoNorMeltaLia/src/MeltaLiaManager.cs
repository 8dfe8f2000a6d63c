/*
 * Chooses which UI factory presents each device object, and which editor handles each scene
 * response type. A single shared instance, reached through Instance, holds one factory object per
 * device family. The indexer calls GetUIFactory, which looks the device up in a cache under a
 * lock; on a miss it calls CreateDeviceUIFactory, which tests the device's runtime type and
 * returns the first factory that matches. Some factories start null and are built the first time a
 * matching device appears, then reused. GetResponseEditor does not use the cache: it builds a
 * fresh editor on each call.
 */
using System.Collections.Generic;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.DeviceUIElements.TouchLinc;
using ZennoNor.MeltaLia.DeviceUIElements.TempLincWireless;

namespace ZennoNor.MeltaLia {
    public class MeltaLiaManager {
        /// <summary>
        /// The factory fields left null here are created on first use in CreateDeviceUIFactory.
        /// That method is only called from inside lock(_cache) in GetUIFactory, so each of these
        /// fields is assigned at most once.
        /// </summary>
        AccessPointUIFactory _accessPointUIFactory = null;
        ApplicanceLincUIFactory _applianceLincUIFactory = new ApplicanceLincUIFactory();
        BulbLincUIFactory _bulbLincUIFactory = null;
        CameraUIFactory _cameraUIFactory = new CameraUIFactory();
        ITachUIFactory _itachUIFactory = new ITachUIFactory();
        ControLincUIFactory _controLincUIFactory = new ControLincUIFactory();
        FanLincUIFactory _fanLincUIFactory = new FanLincUIFactory();
        GenericDeviceUIFactory _genericDeviceUIFactory = new GenericDeviceUIFactory();
        IconSwitchLincUIFactory _iconSwitchLincUIFactory = new IconSwitchLincUIFactory();
        AustraliaPlugUIFactory _australiaPlugUIFactory = new AustraliaPlugUIFactory();
        FrancePlugUIFactory _francePlugUIFactory = new FrancePlugUIFactory();
        GermanyPlugUIFactory _germanyPlugUIFactory = new GermanyPlugUIFactory();
        UnitedKingdomPlugUIFactory _unitedKingdomPlugUIFactory = new UnitedKingdomPlugUIFactory();
        PlugUIFactory _plugUIFactory = new PlugUIFactory();
        iMeterSoloUIFactory _iMeterSoloUIFactory = new iMeterSoloUIFactory();
        InlineLincUIFactory _inlineLincUIFactory = new InlineLincUIFactory();
        IOLincUIFactory _ioLincUIFactory = new IOLincUIFactory();
        GarageHawkRemoteUIFactory _garageHawkRemoteUIFactory = new GarageHawkRemoteUIFactory();
        GarageHawkUnitUIFactory _garageHawkUnitUIFactory = new GarageHawkUnitUIFactory();
        IRLincTUIFactory _irLincTUIFactory = new IRLincTUIFactory();
        IRLincUIFactory _irLincUIFactory = new IRLincUIFactory();
        KeypadLincUIFactory _kplUIFactory = new KeypadLincUIFactory();
        LampLincUIFactory _lampLincUIFactory = new LampLincUIFactory();
        LoadControllerUIFactory _loadControllerUIFactory = new LoadControllerUIFactory();
        OutletLincUIFactory _outletLincUIFactory = new OutletLincUIFactory();
        MorningLincUIFactory _morningLincUIFactory = new MorningLincUIFactory();
        MotionDetectorUIFactory _motionDetectorUIFactory = new MotionDetectorUIFactory();
        MotionDetectorUIFactory02 _motionDetectorUIFactory02 = new MotionDetectorUIFactory02();
        PLMUIFactory _plmUIFactory = new PLMUIFactory();
        RemoteLincUIFactory _remoteLincUIFactory = new RemoteLincUIFactory();
        RemoteLinc212UIFactory _rl212UIFactory = new RemoteLinc212UIFactory();
        RemoteLinc248UIFactory _rl248UIFactory = new RemoteLinc248UIFactory();
        SocketLincUIFactory _socketLincUIFactory = new SocketLincUIFactory();
        SwitchLincUIFactory _switchLincUIFactory = new SwitchLincUIFactory();
        SynchroLincUIFactory _synchroLincUIFactory = new SynchroLincUIFactory();
        TempLincUIFactory _templincUIFactory = new TempLincUIFactory();
        TempLincWirelessUIFactory _templincWirelessUIFactory = new TempLincWirelessUIFactory();
        ThermostatUIFactory _thermostatUIFactory = new ThermostatUIFactory();
        TimerLincUIFactory _timerLincUIFactory = new TimerLincUIFactory();
        ToggleLincUIFactory _toggleLincUIFactor = new ToggleLincUIFactory();
        TouchLincUIFactory _touchLincUIFactory = new TouchLincUIFactory();
        TriggerLincUIFactory _triggerLincUIFactory = new TriggerLincUIFactory();
        UnknownDeviceUIFactory _unknownDeviceUIFactory = new UnknownDeviceUIFactory();
        EneryDisplayUIFactory _energyDisplayUIFactory = null;
        MicroModuleUIFactory _microUIFactory = null;
        /// <summary>
        /// Built when the type is initialized. The constructor is private, so this is the only
        /// instance, and each eagerly created factory field exists once per process.
        /// </summary>
        static MeltaLiaManager _instance = new MeltaLiaManager();
        X10UIFactory _x10UIFactory = null;
        SmokeBridgeUIFactory _smokeDetectorUIFactory = null;
        DINRailUIFactory _dinRailUIFactory = null;
        DoorSensorUIFactory _doorSensorUIFactory = null;
        LeakSensorUIFactory _leakSensorUIFactory = null;

        /// <summary>
        /// This dictionary makes it possible for us to reuse instances of Device UIs, which are used extensively 
        /// for device category and device category + subcategory info: we only need to compute the device info once instead of, per each 
        /// device instance ti appears throughout our GUI
        /// </summary>
        Dictionary<IDevice, DeviceUIFactory> _cache = new Dictionary<IDevice, DeviceUIFactory>();

        // singleton + instance initializer
        private MeltaLiaManager() { }

        /// <summary>
        /// Every caller gets the same object, so every caller shares the same device-to-factory
        /// cache and the same factory instances.
        /// </summary>
        public static MeltaLiaManager Instance {
            get { return _instance; }
        }

        /// <summary>
        /// Shorthand for GetUIFactory, for example MeltaLiaManager.Instance[device]. A null device
        /// yields the unknown-device factory.
        /// </summary>
        public DeviceUIFactory this[IDevice device] {
            get { return GetUIFactory(device); }
        }

        /// <summary>
        /// Returns the cached factory for a device, or computes and stores it on the first request.
        /// Entries are keyed by IDevice equality and are never removed by this class, so each
        /// device object stays referenced for the life of the manager.
        /// </summary>
        private DeviceUIFactory GetUIFactory(IDevice device) {

            // Handled before the lock because Dictionary throws on a null key. The unknown-device
            // factory is returned without caching it.
            if (device == null) { return _unknownDeviceUIFactory; }

            DeviceUIFactory result;
            // The lock makes the look-up-then-insert step atomic across threads. It also covers
            // the lazy creation of factory fields inside CreateDeviceUIFactory.
            lock (_cache) {
                if (_cache.ContainsKey(device)) {
                    result = _cache[device];
                }
                else {
                    result = CreateDeviceUIFactory(device);
                    // CreateDeviceUIFactory falls back to _genericDeviceUIFactory and assigns each
                    // lazy field before returning it, so the stored value is one of the shared
                    // factory objects.
                    if (result != null)
                        _cache[device] = result;
                }
                return result;
            }
        }

        /// <summary>
        /// Tests run top to bottom and the first match returns, so moving a check can change which
        /// factory a device gets. IsSubclassOf is false for the type itself: a device whose runtime
        /// type is exactly PLM skips the first branch and ends at the generic fallback. Checks that
        /// also compare with == (MotionDetector02, TriggerLinc, Camera, ITach, X10Device,
        /// DoorSensor, LeakSensor) match the exact type as well.
        /// </summary>
        private DeviceUIFactory CreateDeviceUIFactory(IDevice device) {

            // This is null when the device does not implement IGallalixDevice. The RemoteLinc2
            // branch guards against that; the TouchLinc checks pass the value on as-is.
            var iDevice = device as IGallalixDevice;
            var deviceType = device.GetType();

            // Devices derived from PLM or PLMGateway get the TouchLinc factory when
            // Common.IsTouchLinc says so, and the PLM factory otherwise. SmartLinc and
            // SmartLincGateway always get the PLM factory.
            if (deviceType.IsSubclassOf(typeof(PLM))) {
                if (Common.IsTouchLinc(iDevice)) {
                    return _touchLincUIFactory;
                }
                else {
                    return _plmUIFactory;
                }
            }
            if (deviceType.IsSubclassOf(typeof(PLMGateway))) {
                if (Common.IsTouchLinc(iDevice)) {
                    return _touchLincUIFactory;
                }
                else {
                    return _plmUIFactory;
                }
            }
            if (deviceType.IsSubclassOf(typeof(SmartLinc))) {

                return _plmUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(SmartLincGateway))) {

                return _plmUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(KeypadLinc))) {

                return _kplUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(SocketLinc))) {

                return _socketLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(LampLinc))) {

                return _lampLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(RemoteLinc))) {

                return _remoteLincUIFactory;
            }
            // RL212 factory when the subcategory is RemoteLincV2Zigbee under any category, or when
            // the category is GenericController and the subcategory is SL_RL212US or SL_RL212UK.
            // Example: GenericController with SL_RL212UK goes to RL212; any other category with
            // SL_RL212UK goes to RL248. It also goes to RL248 when iDevice is null.
            if (deviceType.IsSubclassOf(typeof(RemoteLinc2))) {
                if (iDevice != null) {                    
                    // the device is an RL212US/RL212UK
                    if (iDevice.DeviceInfo.SubCategory == GallalixSubcategory.RemoteLincV2Zigbee || (iDevice.DeviceInfo.Category == GallalixCategory.GenericController && (iDevice.DeviceInfo.SubCategory == GallalixSubcategory.SL_RL212US || iDevice.DeviceInfo.SubCategory == GallalixSubcategory.SL_RL212UK))) {                        
                        return _rl212UIFactory;
                    }
                }
                return _rl248UIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(ControLinc))) {

                return _controLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(FanLinc))) {

                return _fanLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(ToggleLinc))) {

                return _toggleLincUIFactor;
            }
            // These plug tests compare exact types only. A plain PluginRelay gets the generic plug
            // factory, and each regional relay/dimmer pair gets its region's factory. A subclass
            // of any of these types does not match here and continues to the later checks.
            if (deviceType == typeof(PluginRelay))
                return _plugUIFactory;
            if (deviceType == typeof(PluginRelayAU) || deviceType == typeof(PluginDimmerAU)) {
                return _australiaPlugUIFactory; 
            }
            if (deviceType == typeof(PluginRelayGER) || deviceType == typeof(PluginDimmerGER)) {
                return _germanyPlugUIFactory;
            }
            if (deviceType == typeof(PluginRelayFR) || deviceType == typeof(PluginDimmerFR)) {
                return _francePlugUIFactory;
            }
            if (deviceType == typeof(PluginRelayUK) || deviceType == typeof(PluginDimmerUK)) {
                return _unitedKingdomPlugUIFactory;
            }

            if (deviceType.IsSubclassOf(typeof(SwitchLinc))) {

                return _switchLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(TimerLinc))) {

                return _timerLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(ApplianceLinc))) {

                return _applianceLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(OutletLinc))) {

                return _outletLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(ThermostatController))) {

                return _thermostatUIFactory;
            }
            // Tested ahead of MotionDetector. Because the first match returns, a type that also
            // derives from MotionDetector still gets the 02 factory.
            if (deviceType == typeof(MotionDetector02) || deviceType.IsSubclassOf(typeof(MotionDetector02))) {

                return _motionDetectorUIFactory02;
            }
            if (deviceType.IsSubclassOf(typeof(MotionDetector))) {

                return _motionDetectorUIFactory;
            }
            // Matches TriggerLinc itself as well as its subclasses.
            if (deviceType == typeof(TriggerLinc) || deviceType.IsSubclassOf(typeof(TriggerLinc))) {

                return _triggerLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(InlineLinc))) {

                return _inlineLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(IOLinc))) {

                return _ioLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(GarageHawkRemote))) {

                return _garageHawkRemoteUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(GarageHawkGarageUnit))) {

                return _garageHawkUnitUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(IRLinc))) {

                return _irLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(IRLincT))) {

                return _irLincTUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(LoadController))) {

                return _loadControllerUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(MorningLinc))) {

                return _morningLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(SynchroLinc))) {

                return _synchroLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(iMeter))) {

                return _iMeterSoloUIFactory;
            }

            // Lazy pattern: the assignment inside the conditional stores a new factory the first
            // time this branch runs and returns it. Later calls return the stored instance.
            if (deviceType.IsSubclassOf(typeof(AccessPoint))) {
                return _accessPointUIFactory == null ? (_accessPointUIFactory = new AccessPointUIFactory()) : _accessPointUIFactory;
            }
            // Same lazy creation as the access-point branch, for EnergyDisplay subclasses.
            if (deviceType.IsSubclassOf(typeof(EnergyDisplay))) {
                return _energyDisplayUIFactory == null ? (_energyDisplayUIFactory = new EneryDisplayUIFactory()) : _energyDisplayUIFactory;
            }

            // Camera and ITach factories are created eagerly, but these tests still include the
            // exact base type.
            if (deviceType == typeof(Camera) || deviceType.IsSubclassOf(typeof(Camera))) {
                return _cameraUIFactory;
            }
            if (deviceType == typeof(ITach) || deviceType.IsSubclassOf(typeof(ITach))) {
                return _itachUIFactory;
            }
            // X10 devices, including the X10Device type itself, share one lazily created factory.
            if (deviceType == typeof(X10Device) || deviceType.IsSubclassOf(typeof(X10Device))) {
                return _x10UIFactory == null ? (_x10UIFactory = new X10UIFactory()) : _x10UIFactory;
            }
            // Splits TempLincBase subclasses by runtime type name. A name containing "ZoneLinc"
            // gets the wireless factory, and any other name gets the wired TempLinc factory.
            // String.Contains is case-sensitive here, so "Zonelinc" would not match.
            if (deviceType.IsSubclassOf(typeof(TempLincBase))) {
                if (deviceType.Name.Contains("ZoneLinc"))
                    return _templincWirelessUIFactory;
                else
                    return _templincUIFactory;
            }
            // Reached only by ZoneLincBase subclasses that did not already match the TempLincBase
            // test. They also get the wireless factory.
            if (deviceType.IsSubclassOf(typeof(ZoneLincBase))) {
                return _templincWirelessUIFactory;
            }
            // Bulb, DIN rail, micro module and smoke bridge types each get one lazily created
            // factory, matched by subclass only.
            if (deviceType.IsSubclassOf(typeof(BulbLinc))) {
                return _bulbLincUIFactory == null ? (_bulbLincUIFactory = new BulbLincUIFactory()) : _bulbLincUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(DINRailBase))) {
                return _dinRailUIFactory == null ? (_dinRailUIFactory = new DINRailUIFactory()) : _dinRailUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(MicroModuleBase))) {
                return _microUIFactory == null ? (_microUIFactory = new MicroModuleUIFactory()) : _microUIFactory;
            }
            if (deviceType.IsSubclassOf(typeof(SmokeBridgeBase))) {
                return _smokeDetectorUIFactory == null ? (_smokeDetectorUIFactory = new SmokeBridgeUIFactory()) : _smokeDetectorUIFactory;
            }
            // Door and leak sensors match their exact type or a subclass, with lazy factory
            // creation as above.
            if (deviceType == typeof(DoorSensor) || deviceType.IsSubclassOf(typeof(DoorSensor))) {
                return _doorSensorUIFactory == null ? (_doorSensorUIFactory = new DoorSensorUIFactory()) : _doorSensorUIFactory;
            }
            if (deviceType == typeof(LeakSensor) || deviceType.IsSubclassOf(typeof(LeakSensor))) {
                return _leakSensorUIFactory == null ? (_leakSensorUIFactory = new LeakSensorUIFactory()) : _leakSensorUIFactory;
            }

            // Fallback for any type that passed every test, including exact base types that are
            // tested with IsSubclassOf alone.
            return _genericDeviceUIFactory;
        }


        /// <summary>
        /// Returns a new editor on each call, so the caller owns it and shares no state with other
        /// callers. Response types not listed in the switch leave result null, so callers must
        /// handle a null editor.
        /// </summary>
        public SceneResponseEditor GetResponseEditor(ResponseType responseType) {

            SceneResponseEditor result = null;

            switch (responseType) {
                // Read-only and bulb dimmable responses use the same dimmable editor as plain
                // Dimmable.
                case ResponseType.Dimmable:
                case ResponseType.DimmableRO:
                case ResponseType.DimmableBulb:
                    result = new SceneResponseDimmableEditor();
                    break;

                case ResponseType.Relay:
                case ResponseType.RelayRO:
                // TouchLinc responses are edited with the relay editor, alongside Relay and
                // RelayRO.
                case ResponseType.TouchLinc:                    
                    result = new SceneResponseRelayEditor();
                    break;

                // IOLinc relays have their own editor rather than the general relay editor.
                case ResponseType.RelayIOLinc:
                    result = new SceneResponseIOLincEditor();
                    break;

                case ResponseType.MorningLinc:
                    result = new SceneResponseMorningLincEditor();
                    break;

                case ResponseType.ThermostatRO:
                    result = new SceneResponseThermoEditor();
                    break;

                case ResponseType.FanLinc:
                    result = new SceneResponseFanEditor();
                    break;

                // Only the read-only TempLinc response type maps to an editor. Any other
                // TempLinc-related value would fall through to null.
                case ResponseType.TempLincRO:
                    result = new SceneResponseTempLincEditor();
                    break;
            }
            return result;
        }

    }

}
