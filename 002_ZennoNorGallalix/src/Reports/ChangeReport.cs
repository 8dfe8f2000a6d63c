/*
 * Compares two saved settings files, an earlier snapshot and a current one, and raises one event
 * for each difference it finds. Compare loads both files into the two XmlSettings fields, then
 * compares the gateway, the devices and the scripts in that order. Each device found in both
 * snapshots then goes through channel, property and database comparisons. Every difference becomes
 * a SettingChange and goes through ReportChange to the FoundSettingChangeEvent subscribers
 * synchronously, so a listener receives rows in the order they are detected. Compare must run
 * first because every comparison reads the fields it sets.
 */
using System;
using System.Collections.Generic;

using ZennoNor;
using ZennoNor.Gallalix;
using ZennoNor.Settings;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Reports
{
    /// <summary>
    /// Holds the old and new settings of the most recent Compare call, so an instance runs one
    /// comparison at a time, and each call replaces what the comparison methods read.
    /// </summary>
    public class ChangeReport
    {
        #region Events
        /// <summary>
        /// Raised once for each difference, with the change as its only argument. Nothing is stored
        /// in this class, so a change raised with no subscriber is not kept anywhere.
        /// </summary>
        public event OnSettingChangeFound FoundSettingChangeEvent;
        /// <summary>
        /// Raised with null event arguments, so handlers must not read them.
        /// </summary>
        public event EventHandler Finished;
        #endregion
        //private data
        private XmlSettings _newSettings = null;
        /// <summary>
        /// Snapshot read from lastSettingsFile; every "Was" value in a reported change comes from
        /// this side, except the fixed texts used for added devices.
        /// </summary>
        private XmlSettings _oldSettings = null;
        /// <summary>
        /// Shared by all instances. Load errors go only to this log, while errors during a
        /// comparison are also reported to listeners as change rows.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger("AppLog");

        #region Constructor
        public ChangeReport()
        {

        }

        #endregion
        /// <summary>
        /// Returns true when both files loaded and no exception reached this method, and false
        /// otherwise. The device, database, channel and property comparisons catch their own errors
        /// and report them as rows, so true can still come with exception rows in the report.
        /// </summary>
        public bool Compare(string lastSettingsFile, string currentSettingsFile)
        {
            bool result = false;
            try
            {
                result = LoadSettingsNodes(lastSettingsFile, currentSettingsFile);
                if (result)
                {
                    // The call order fixes the row order: gateway rows come first, then the device
                    // rows, device by device.
                    CompareGateway();
                    CompareDevices();
                    CompareScripts();
                }
                // Reached even when loading failed, so listeners get Finished on any run where
                // nothing throws before this point.
                if (Finished != null)
                {
                    Finished(this, null);
                }
            }
            catch (Exception e)
            {
                // Exceptions from CompareGateway or from a Finished handler end up here and stop
                // the remaining steps; rows already raised stay with the listeners.
                result = false;
                _log.Error("Exception while generating change report", e);
            }
            return result;
        }
        //Loads the settings for last snapshot and the one just take to start comparing.
        private bool LoadSettingsNodes(string lastSettingsFile, string currentSettingsFile)
        {
            // Returns false after logging when either file cannot be read, and Compare then skips
            // every comparison.
            bool result = false;
            try
            {
                _oldSettings = new XmlSettings(lastSettingsFile);
                _newSettings = new XmlSettings(currentSettingsFile);

                if (_oldSettings == null)
                {
                    _log.Error("Unable to load data from " + lastSettingsFile);
                }
                else if (_newSettings == null)
                {
                    _log.Error("Unable to load data from " + currentSettingsFile);
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception whild loading setting files.", e);
            }
            return result;
        }
        
        #region Compare Methods

        /// <summary>
        /// Compares only the first gateway under gallalix/active_gateways in each snapshot: its
        /// gallalixID and the serialNumber of its first port child. A missing gateway or port
        /// leaves that side empty, so a gateway that appears or disappears shows as a change from
        /// or to an empty string. Both rows use the new address as the device ID; for example, old
        /// "A" and new empty gives a Gateway row with an empty ID and Was "A".
        /// </summary>
        private void CompareGateway()
        {
            if (_oldSettings != null && _newSettings != null)
            {
                ISettingNode gateway = _oldSettings.GetFirstNodeAt("gallalix/active_gateways/gateway", false);
                ISettingNode newGateway = _newSettings.GetFirstNodeAt("gallalix/active_gateways/gateway", false);

                ISettingNode port = null;
                string address = string.Empty;
                string newAddress = string.Empty;
                string portName = string.Empty;
                string newPortName = string.Empty;
                if (gateway != null)
                {
                    address = gateway.GetValue<string>("gallalixID");
                    port = gateway.GetFirstChild("port", false);
                    if (port != null)
                    {
                        portName = port.GetValue<string>("serialNumber", string.Empty);
                    }
                }

                if (newGateway != null)
                {
                    newAddress = newGateway.GetValue<string>("gallalixID");
                    port = newGateway.GetFirstChild("port", false);
                    if (port != null)
                    {
                        newPortName = port.GetValue<string>("serialNumber", string.Empty);
                    }
                }
                if (address != newAddress)
                {
                    SettingChange change = new SettingChange(newAddress, string.Empty, "Gateway", address, newAddress);
                    ReportChange(change);
                }
                // The port is checked on its own, so a new address on the same port gives only the
                // Gateway row, and a changed address and port give two rows.
                if (portName != newPortName)
                {
                    SettingChange change = new SettingChange(newAddress, string.Empty, "Gateway port", portName, newPortName);
                    ReportChange(change);
                }
            }
        }

        /// <summary>
        /// Matches devices between the snapshots by gallalixID. Each old device is looked up in the
        /// dictionary built from the new snapshot; it is compared in detail when found and reported
        /// as deleted otherwise. Matched entries are flagged as processed, so the second loop
        /// reports every new device that matched no old one as added. When the old snapshot has no
        /// active_devices node, the method returns before either loop and reports nothing, not even
        /// additions.
        /// </summary>
        private void CompareDevices()
        {
            if (_oldSettings != null && _newSettings != null)
            {
                SettingChange change = null;

                // Declared outside the try so the catch can name the device that was being
                // compared when the failure happened.
                string deviceID = string.Empty;
                try
                {
                    //read all device nodes from new and key them by device address for easy later search
                    Dictionary<string, SettingInfo> newDeviceMaster = LoadNewDeviceNodes();

                    //get the list of device nodes from the last snapshot we wants to compare
                    ISettingNode oldDevicesNode = _oldSettings.GetFirstNodeAt("gallalix/active_devices", false);
                    // Adding a repeated old gallalixID throws. That jumps to the catch and ends
                    // the comparison of every remaining device, including the search for added
                    // devices.
                    Dictionary<string, string> oldDevices = new Dictionary<string, string>();
                    ISettingNode[] oldDeviceList = null;
                    if (oldDevicesNode != null)
                    {
                        oldDeviceList = oldDevicesNode.GetChildren("device");
                    }
                    if (oldDeviceList == null)
                    {
                        return;
                    }

                    //used for loop counter
                    int count = oldDeviceList.Length;

                    for (int k = 0; k < count; ++k)
                    {
                        ISettingNode oldDevice = oldDeviceList[k];

                        // An old device without gallalixID is keyed by the empty string, which
                        // LoadNewDeviceNodes never adds, so it is always reported as deleted.
                        deviceID = oldDevice.GetValue<string>("gallalixID", string.Empty);
                        string deviceName = oldDevice.GetValue<string>("displayName", string.Empty);

                        //then add them into a list for report
                        oldDevices.Add(deviceID, deviceName);
                        //find the device in the new snap shot by address
                        if (newDeviceMaster.ContainsKey(deviceID))
                        {
                            //if found then start checking for individual properties
                            ISettingNode newDevice = newDeviceMaster[deviceID]._node;
                            //mark the device as processed so that I can easily find new device that are added.
                            newDeviceMaster[deviceID]._processed = true;
                            string newDeviceName = newDevice.GetValue<string>("displayName", string.Empty);
                            //report the name only if it has changed
                            if (deviceName.CompareTo(newDeviceName) != 0)
                            {
                                change = new SettingChange(deviceID, newDeviceName, "Display name", deviceName, newDeviceName);
                                ReportChange(change);
                            }

                            // Category, subcategory and revision are read as bytes and checked
                            // together. Any one difference produces a single "Product information"
                            // row that lists all three old and all three new values.
                            byte cat = oldDevice.GetValue<byte>("category");
                            byte subcat = oldDevice.GetValue<byte>("subcategory");
                            byte rev = oldDevice.GetValue<byte>("revision");
                            byte newCat = newDevice.GetValue<byte>("category");
                            byte newSubcat = newDevice.GetValue<byte>("subcategory");

                            byte newRev = newDevice.GetValue<byte>("revision");
                            //report device category and model only if they have changed
                            if (cat != newCat || subcat != newSubcat || rev != newRev)
                            {
                                string model = string.Format("category = {0} subcatetory = {1} revision = {2}", cat, subcat, rev);
                                string newModel = string.Format("category = {0} subcatetory = {1} revision = {2}", newCat, newSubcat, newRev);
                                change = new SettingChange(deviceID, newDeviceName, "Product information", model, newModel);
                                ReportChange(change);
                            }
                            //now compare device properties and database
                            CompareChannelsAndProperties(deviceID, newDeviceName, oldDevice, newDevice);
                            // Called after the name, product, channel and property checks, so a
                            // device's database rows always come last among its rows.
                            CompareDatabase(deviceID, newDeviceName, oldDevice, newDevice);

                        }
                        else
                        {
                            // The name in this row comes from the old snapshot, since the device
                            // has no entry in the new one.
                            change = new SettingChange(deviceID, deviceName, "Device was deleted", "There", "Not found");
                            ReportChange(change);
                        }
                    }
                    //now find new devices that were not processed during the word before.
                    foreach (var device in newDeviceMaster)
                    {
                        // Only entries that no old device matched are left unflagged here. Their
                        // IDs are never empty, because LoadNewDeviceNodes leaves out empty keys.
                        if (!device.Value._processed)
                        {
                            ISettingNode newDevice = device.Value._node;
                            string newDeviceID = newDevice.GetValue<string>("gallalixID", string.Empty);
                            string newDeviceName = newDevice.GetValue<string>("displayName", string.Empty);

                            change = new SettingChange(newDeviceID, newDeviceName, "New device", "Not found", "Added");
                            ReportChange(change);
                        }
                    }
                }
                catch (Exception e)
                {
                    // One row carrying this message in its device ID column is reported, then the
                    // error is logged. Devices after the failing one are not compared.
                    string message = "Exception while comparing device " + deviceID;
                    change = new SettingChange(message, string.Empty, string.Empty, string.Empty, string.Empty);
                    ReportChange(change);
                    _log.Error(message, e);
                }
            }
        }

        private void CompareScripts()
        {
        }

        //Compare database element of each device nodes.
        private void CompareDatabase(string deviceID, string deviceName, ISettingNode oldDevice, ISettingNode newDevice)
        {
            // Compares a device's database in two ways: the sequence value of the database child,
            // and the record sets that GallalixDatabase loads from that child, paired by index.
            // Each record row is labeled with its index.
            SettingChange change = null;
            try
            {
                ISettingNode oldDatabase = oldDevice.GetFirstChild("database", false);
                ISettingNode newDatabase = newDevice.GetFirstChild("database", false);

                // A missing sequence counts as 0. If either device has no database child, the
                // calls below on that node throw, and the catch reports the failure for this
                // device only.
                int deltaNumber = oldDatabase.GetValue<int>("sequence", 0);
                int newDeltaNumber = newDatabase.GetValue<int>("sequence", 0);

                bool deltaFlaged = false;
                bool recordFlaged = false;

                // A new sequence of 1 is never reported. For example, 4 to 7 is flagged, 4 to 1 is
                // not, and 0 to 0 is not.
                if (deltaNumber != newDeltaNumber && newDeltaNumber != 1)
                {
                    deltaFlaged = true;
                    change = new SettingChange(deviceID, deviceName, "Database delta", deltaNumber.ToString(), newDeltaNumber.ToString());
                    ReportChange(change);
                }

                ISettingNode[] oldRecords = oldDatabase.GetChildren("record");
                ISettingNode[] newRecords = newDatabase.GetChildren("record");

                GallalixDatabase oldDB = new GallalixDatabase(oldRecords.Length);
                GallalixDatabase newDB = new GallalixDatabase(newRecords.Length); ;
                oldDB.LoadFromSettings(oldDatabase, false);
                newDB.LoadFromSettings(newDatabase, false);

                GallalixDatabaseRecordSet[] oldRecordSets = oldDB.Records;
                GallalixDatabaseRecordSet[] newRecordSets = newDB.Records;
                
                // Record sets are paired by position up to the shorter length. For example, 3 old
                // and 5 new sets compares indices 0 to 2 here, and the tail loop below reports 3
                // and 4 as new.
                int count = oldRecordSets.Length < newRecordSets.Length ? oldRecordSets.Length : newRecordSets.Length;
            
                int j;
                for (j = 0;j < count;j++)
                {
                    // A pair is reported when both records exist and differ by the != operator of
                    // their type, when only the old one exists (Now is "Empty"), or when only the
                    // new one exists (Was is "Empty"). Two empty slots give no row.
                    if (oldRecordSets[j].CurrentRecord != null && newRecordSets[j].CurrentRecord != null)
                    {
                        if (oldRecordSets[j].CurrentRecord != newRecordSets[j].CurrentRecord)
                        {
                            change = new SettingChange(deviceID, deviceName, string.Format("Record[{0}]", j),
                                                       oldRecordSets[j].CurrentRecord.ToString(),
                                                       newRecordSets[j].CurrentRecord.ToString());
                            ReportChange(change);
                            recordFlaged = true;
                        }
                    }
                    else if (oldRecordSets[j].CurrentRecord != null)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Record[{0}]", j),
                                                    oldRecordSets[j].CurrentRecord.ToString(), "Empty");
                        ReportChange(change);
                        recordFlaged = true;
                    }
                    else if (newRecordSets[j].CurrentRecord != null)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Record[{0}]", j),
                            "Empty", newRecordSets[j].CurrentRecord.ToString());
                        ReportChange(change);
                        recordFlaged = true;
                    }
                }
                // Here j equals the shorter length, so at most one of the two tail loops runs, and
                // in the tail only non-null records are reported, with "Not found" on the missing
                // side.
                if (newRecordSets.Length > j)
                {
                    for (; j < newRecordSets.Length; j++)
                    {
                        if (newRecordSets[j].CurrentRecord != null)
                        {
                            change = new SettingChange(deviceID, deviceName, string.Format("Record[{0}]", j),
                                "Not found", newRecordSets[j].CurrentRecord.ToString());
                            ReportChange(change);
                            recordFlaged = true;
                        }
                    }
                }
                else if (oldRecordSets.Length > j)
                {
                    for (; j < oldRecordSets.Length; j++)
                    {
                        if (oldRecordSets[j].CurrentRecord != null)
                        {
                            change = new SettingChange(deviceID, deviceName, string.Format("Record[{0}]", j),
                                                    oldRecordSets[j].CurrentRecord.ToString(), "Not found");
                            ReportChange(change);
                            recordFlaged = true;
                        }
                    }
                }

                // Adds one row when the sequence difference was reported but no record row was
                // reported for this device.
                if (deltaFlaged && recordFlaged == false)
                {
                    change = new SettingChange(deviceID, deviceName, "Database delta did not match but no change found in database",
                        "no changes found", "no changes found");
                    ReportChange(change);
                }

            }
            catch (Exception e)
            {
                // The message goes in the device ID column, as in CompareDevices; only this
                // device's database comparison stops.
                string message = "Exception while comparing database of  " + deviceID;
                change = new SettingChange(message, string.Empty, string.Empty, string.Empty, string.Empty);
                ReportChange(change);
                _log.Error(message, e);
            }
        }
        /// <summary>
        /// Channels are compared only when the old snapshot's driver value contains "PLM",
        /// "SmartLinc" or "Keypad", and the driver is never read from the new snapshot. Properties
        /// under children named "p" are compared for every device.
        /// </summary>
        private void CompareChannelsAndProperties(string deviceID, string deviceName, ISettingNode oldDevice, ISettingNode newDevice)
        {
            string deviceDriver = oldDevice.GetValue<string>("driver", string.Empty);
            if (deviceDriver.Contains("PLM") || deviceDriver.Contains("SmartLinc"))
            {
                CompareChannels(deviceID, deviceName, oldDevice, newDevice);
            }
            else if (deviceDriver.Contains("Keypad"))
            {
                CompareChannels(deviceID, deviceName, oldDevice, newDevice);
            }
            CompareProperties(deviceID, deviceName, oldDevice, newDevice, "p");
        }
        /// <summary>
        /// Pairs the channel children of the two channels nodes by position, up to the shorter
        /// list. For each pair it compares the name and the device value of onMask, offMask and
        /// toggleMode. Channels beyond the shorter list, on either side, produce no row.
        /// </summary>
        private void CompareChannels(string deviceID, string deviceName, ISettingNode oldDevice, ISettingNode newDevice)
        {
            SettingChange change = null;
            try
            {
                ISettingNode oldSceneNode = oldDevice.GetFirstChild("channels", false);
                ISettingNode newSceneNode = newDevice.GetFirstChild("channels", false);

                // A missing channels node counts as an empty list, so the loop below runs zero
                // times.
                ISettingNode[] oldScenes = oldSceneNode != null ? oldSceneNode.GetChildren("channel") : new ISettingNode[0];
                ISettingNode[] newScenes = newSceneNode != null ? newSceneNode.GetChildren("channel") : new ISettingNode[0];

                ISettingNode oldMask = null;
                ISettingNode newMask = null;
                ISettingNode device = null;
                ISettingNode newDevice2 = null;

                int count = (oldScenes.Length < newScenes.Length) ? oldScenes.Length : newScenes.Length;
                for (int j = 0; j < count; ++j)
                {
                    // The button number in each row is the old channel's id, or its position plus
                    // one when it has none; for example, the third channel with no id is labeled
                    // "Button 3".
                    int id = oldScenes[j].GetValue<int>("id", j + 1);
                    string oldName = oldScenes[j].GetValue<string>("name", string.Empty);
                    string newName = newScenes[j].GetValue<string>("name", string.Empty);

                    if (oldName != newName)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Button {0} name", id), oldName, newName);
                        ReportChange(change);
                    }

                    // A mask value is the value attribute of the mask's device child, and it is
                    // empty when the mask or its device child is missing.
                    oldMask = oldScenes[j].GetFirstChild("onMask", false);
                    newMask = newScenes[j].GetFirstChild("onMask", false);

                    string oldOnMask = string.Empty;
                    string newOnMask = string.Empty;

                    if (oldMask != null)
                    {
                        device = oldMask.GetFirstChild("device", false);
                        oldOnMask = device != null ? device.GetValue<string>("value", string.Empty) : string.Empty;
                    }
                    if (newMask != null)
                    {
                        newDevice2 = newMask.GetFirstChild("device", false);
                        newOnMask = newDevice2 != null ? newDevice2.GetValue<string>("value", string.Empty) : string.Empty;
                    }

                    if (oldOnMask != newOnMask)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Button {0} OnMask", id), oldOnMask, newOnMask);
                        ReportChange(change);
                    }

                    oldMask = oldScenes[j].GetFirstChild("offMask", false);
                    newMask = newScenes[j].GetFirstChild("offMask", false);

                    if (oldMask != null)
                    {
                        device = oldMask.GetFirstChild("device", false);
                        oldOnMask = device != null ? device.GetValue<string>("value", string.Empty) : string.Empty;
                    }
                    if (newMask != null)
                    {
                        newDevice2 = newMask.GetFirstChild("device", false);
                        newOnMask = newDevice2 != null ? newDevice2.GetValue<string>("value", string.Empty) : string.Empty;
                    }

                    if (oldOnMask != newOnMask)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Button {0} OffMask", id), oldOnMask, newOnMask);
                        ReportChange(change);
                    }

                    oldMask = oldScenes[j].GetFirstChild("toggleMode", false);
                    newMask = newScenes[j].GetFirstChild("toggleMode", false);

                    if (oldMask != null)
                    {
                        device = oldMask.GetFirstChild("device", false);
                        oldOnMask = device != null ? device.GetValue<string>("value", string.Empty) : string.Empty;
                    }
                    if (newMask != null)
                    {
                        newDevice2 = newMask.GetFirstChild("device", false);
                        newOnMask = newDevice2 != null ? newDevice2.GetValue<string>("value", string.Empty) : string.Empty;
                    }

                    if (oldOnMask != newOnMask)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Button {0} ToggleMode", id), oldOnMask, newOnMask);
                        ReportChange(change);
                    }
                }
            }
            catch (Exception e)
            {
                // A single row covers the failure, and the channels after the failing one are not
                // compared.
                change = new SettingChange(deviceID, deviceName, "Exception occured while comparing scenes",
                                                "Unknown", "Unknown");
                ReportChange(change);
                _log.Error("Exception occured while comparing scenes", e);
            }
        }
        /// <summary>
        /// Pairs children named propertyName under each device's properties node by position, up to
        /// the shorter list. It reports a changed name and a changed value as separate rows. A
        /// value comes from the device child, or from the pending child when there is no device
        /// child, and is empty when neither exists.
        /// </summary>
        private void CompareProperties(string deviceID, string deviceName, ISettingNode oldDevice, ISettingNode newDevice, string propertyName)
        {
            SettingChange change = null;
            try
            {
                ISettingNode oldProp = oldDevice.GetFirstChild("properties", false);
                ISettingNode newProp = newDevice.GetFirstChild("properties", false);
                ISettingNode[] oldProperties = oldProp != null ? oldProp.GetChildren(propertyName) : new ISettingNode[0];
                ISettingNode[] newProperties = newProp != null ? newProp.GetChildren(propertyName) : new ISettingNode[0];

                ISettingNode oldDevice2 = null;
                ISettingNode newDevice2 = null;

                int count = (oldProperties.Length < newProperties.Length) ? oldProperties.Length : newProperties.Length;
                for (int j = 0; j < count; ++j)
                {
                    string oldName = oldProperties[j].GetValue<string>("name", string.Empty);
                    // These names are matched against the old entry only and skipped before any
                    // value is read, so changes to them never appear in the report.
                    if (oldName == "ambientLightIntensity" ||
                        oldName == "batteryLevel"          ||
                        oldName == "snCount"               ||
                        oldName == "snLastFailure")
                    {
                        continue;
                    }
                    
                    oldDevice2 = oldProperties[j].GetFirstChild("device", false);
                    if (oldDevice2 == null)
                    {
                        oldDevice2 = oldProperties[j].GetFirstChild("pending", false);
                    }

                    string oldValue = oldDevice2 != null? oldDevice2.GetValue<string>("value", string.Empty) : string.Empty;

                    string newName = newProperties[j].GetValue<string>("name", string.Empty);
                    newDevice2 = newProperties[j].GetFirstChild("device", false);
                    if (newDevice2 == null)
                    {
                        newDevice2 = newProperties[j].GetFirstChild("pending", false);
                    }

                    string newValue = newDevice2 != null ? newDevice2.GetValue<string>("value", string.Empty) : string.Empty;


                    // Because entries are paired by position, one inserted property shifts every
                    // later pair, and each of those pairs can then show as a name change and a
                    // value change.
                    if (oldName != newName)
                    {
                        change = new SettingChange(deviceID, deviceName, "Property name", oldName, newName);
                        ReportChange(change);
                    }
                    // The row is labeled with the old name, even when the name changed as well.
                    if (oldValue != newValue)
                    {
                        change = new SettingChange(deviceID, deviceName, string.Format("Property {0}", oldName), oldValue, newValue);
                        ReportChange(change);
                    }
                }
            }
            catch (Exception e)
            {
                // The message names both the device and its ID, and the properties after the
                // failing one are skipped.
                string message = string.Format("Exception occured while comparing {0} {1} properties", deviceName, deviceID);
                change = new SettingChange(deviceID, deviceName, message, "Unknown", "Unknown");
                ReportChange(change);
                _log.Error(message, e);
            }
        }

        /// <summary>
        /// Compares a fixed set of nine named child nodes of the two devices through
        /// CompareProperty. Each call catches its own errors, so one failing property does not stop
        /// the rest.
        /// </summary>
        private void CompareIOLincProperties(string deviceID, string deviceName, ISettingNode oldDevice, ISettingNode newDevice)
        {
            SettingChange change = null;
            try
            {
                CompareProperty(deviceID, deviceName, "programmingLock", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "LEDOnTransmit", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "relayFollowsSense", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "momentary", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "respondToOnAndOff", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "senseSendsOff", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "momentaryUseSense", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "delay", oldDevice, newDevice);
                CompareProperty(deviceID, deviceName, "prescaler", oldDevice, newDevice);
            }
            catch (Exception e)
            {
                change = new SettingChange(deviceID, deviceName, "Exception occured while comparing IOLinc properties",
                                                "Unknown", "Unknown");
                ReportChange(change);
                _log.Error("Exception occured while comparing IOLinc properties", e);
            }
        }

        /// <summary>
        /// Reads the named child of each parent and takes its device child, or else its pending
        /// child. It reports a row named after the property when the value attributes differ. A
        /// property missing on either side makes the next line throw, and the failure is reported
        /// as an exception row for that property.
        /// </summary>
        private void CompareProperty(string deviceID, string deviceName, string propertyName, 
            ISettingNode oldParent, ISettingNode newParent)
        {
            try
            {
                ISettingNode oldProp = oldParent.GetFirstChild(propertyName, false);
                ISettingNode newProp = newParent.GetFirstChild(propertyName, false);

                ISettingNode oldValueNode = oldProp.GetFirstChild("device", false);
                if (oldValueNode == null)
                {
                    oldValueNode = oldProp.GetFirstChild("pending", false);
                }

                ISettingNode newValueNode = newProp.GetFirstChild("device", false);
                if (newValueNode == null)
                {
                    newValueNode = newProp.GetFirstChild("pending", false);
                }

                string oldValue = oldValueNode != null ? oldValueNode.GetValue<string>("value", string.Empty) : string.Empty;
                string newValue = newValueNode != null ? newValueNode.GetValue<string>("value", string.Empty) : string.Empty;

                if (oldValue != newValue)
                {
                    SettingChange change = new SettingChange(deviceID, deviceName, propertyName, oldValue, newValue);
                    ReportChange(change);
                }
            }
            catch (Exception e)
            {
                SettingChange change = new SettingChange(deviceID, deviceName, "Exception occured while comparing " + propertyName,
                                                "Unknown", "Unknown");
                ReportChange(change);
                _log.Error("Exception occured while comparing " + propertyName, e);
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Invokes the subscribers synchronously on the comparing thread, so the comparison waits
        /// for each handler to return.
        /// </summary>
        private void ReportChange(SettingChange change)
        {
            if (FoundSettingChangeEvent != null)
            {
                FoundSettingChangeEvent(change);
            }
        }

        //read all the new device settings nodes and store them in a Dictionary by device address
        private Dictionary<string, SettingInfo> LoadNewDeviceNodes()
        {
            // Devices without gallalixID are left out, and a repeated gallalixID makes Add throw
            // into the CompareDevices catch.
            Dictionary<string, SettingInfo> newDeviceMaster = new Dictionary<string, SettingInfo>();
            // Returns an empty dictionary when there are no new settings or no active_devices
            // node. In that case every old device is reported as deleted.
            if (_newSettings != null)
            {
                ISettingNode newDevicesNode = _newSettings.GetFirstNodeAt("gallalix/active_devices", false);
                if (newDevicesNode != null)
                {
                    ISettingNode[] devices = newDevicesNode.GetChildren("device");
                    foreach (ISettingNode d in devices)
                    {
                        string key = d.GetValue<string>("gallalixID", string.Empty);
                        if (!string.IsNullOrEmpty(key))
                        {
                            newDeviceMaster.Add(key, new SettingInfo(d));
                        }
                    }
                }
            }

            return newDeviceMaster;
        }
        #endregion
    }

    //helper internal class used to make reports easy to find new devices that are added.
    internal class SettingInfo
    {
        /// <summary>
        /// Device node from the new snapshot that this entry stands for.
        /// </summary>
        public ISettingNode _node;
        /// <summary>
        /// Set by CompareDevices when an old device matches this entry; entries still false
        /// afterwards are reported as new devices.
        /// </summary>
        public bool _processed;
        public SettingInfo(ISettingNode node)
        {
            _node = node;
        }
    }
}
