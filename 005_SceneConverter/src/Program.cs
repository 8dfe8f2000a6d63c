/*
 * Reads the link records of every device from the settings XML in the working directory, groups
 * them into scenes, and, depending on the menu choice, writes those scenes back into the settings
 * file, writes a CSV of every controller–responder pair, or does both. Main does all the work in
 * one sequence over shared locals. A first loop gathers each device's Record lists, and a second
 * creates one Scene for each controller iid and group. A third attaches responders as SceneMember
 * objects, and later loops flag crossed links, drop gateway members and unwanted scenes, and
 * number duplicate names. Scenes holds the working list and hands out the next id, and the steps
 * must run in this order because each reads what the one before left in scenes._scenes.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

namespace SceneConverter
{
    /// <summary>
    /// Counts repeats of one scene name. The first scene with Name creates the entry at zero. Each
    /// later scene with the same name bumps DuplicateNumber and copies the new value into that
    /// scene's _dupNumber, so repeats get 1, 2, 3 in list order.
    /// </summary>
    internal class duplicateName
    {
        public string Name;
        public int DuplicateNumber;

        /// <summary>
        /// Starts at zero because the scene that registers the name is the unnumbered one.
        /// </summary>
        public duplicateName( string name)
        {
            Name = name;
            DuplicateNumber = 0;
        }
        public void incrementDuplicateNumber()
        {
            DuplicateNumber++;
        }
    }
    /// <summary>
    /// Working list of scenes shared by every step of Main. Steps add and remove entries in place,
    /// and the final list order decides the id each scene is written with.
    /// </summary>
    internal class Scenes
    {
        /// <summary>
        /// Public so Main can add, remove and index scenes directly; the position in this list
        /// becomes the written scene id.
        /// </summary>
        public List<Scene> _scenes;

        public Scenes()
        {
            _scenes = new List<Scene>(); 
        }

        /// <summary>
        /// Returns one past the count, which matches the ids written later as position plus one:
        /// with three scenes kept, ids 1 to 3 are used and this yields "4". It is read only after
        /// all filtering, since removals change Count.
        /// </summary>
        public string nextSceneID()
        {
            return (_scenes.Count + 1).ToString();
        }
    }

    /// <summary>
    /// One responder of a scene, built from a device's responder link record. The strings are kept
    /// as read from the XML, and the methods below turn them into the values written to the member
    /// element and the CSV row.
    /// </summary>
    internal class SceneMember
    {
        public string _iid;
        public string _displayName;
        public string _group;
        public string _data1;
        public string _data2;
        public string _data3;
        public string _status;
        public string _locationName;
        public string _channelName;
        /// <summary>
        /// Set from the constructor argument. The crossed-link check only tests members where this
        /// is false, and the CSV skips members where it is true.
        /// </summary>
        public bool _isSceneController;

        /// <summary>
        /// _controller starts false and is set only by setController when a crossed link is found.
        /// _responder is fixed at true, so Tag depends only on _controller.
        /// </summary>
        private bool _controller;
        private bool _responder;

        /// <summary>
        /// Stores the record's fields as given; Main's responder pass passes false for
        /// isSceneController on every member it creates.
        /// </summary>
        public SceneMember(string iid, string displayName, string group, string data1, string data2, string data3, string locationName, string channelName, bool isSceneController)
        {
            _iid = iid;
            _displayName = displayName;
            _group = group;
            _controller = false;
            _responder = true;
            _data1 = data1;
            _data2 = data2;
            _data3 = data3;
            // Every member gets status "Done"; nothing in Main changes it.
            _status = "Done";
            _locationName = locationName;
            _channelName = channelName;
            _isSceneController = isSceneController;
        }
        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text, so this needs a numeric
        /// group string.
        /// </summary>
        public int groupNo()
        {
            return Convert.ToInt32(_group);
        }
        /// <summary>
        /// Picks the label for the CSV responder column. data3 "0" always gives "Button 1".
        /// Otherwise a channel name matched in the device's channel list wins, and without one the
        /// label is built from data3, so data3 "5" with no channel name gives "Button 5".
        /// </summary>
        public string channelName()
        {
            if (_data3.Equals("0")) { return "Button 1";}
            if(_channelName.Equals("")) { return "Button " + _data3;}
            return _channelName;
        }
        /// <summary>
        /// Treats data3 "0" as button 1, so the gateway filter in Main removes gateway members
        /// whose data3 is either "0" or "1".
        /// </summary>
        public string button()
        {
            if (_data3.Equals("0")) { return "1"; }
            return _data3;
        }
        /// <summary>
        /// Same conversion rule as groupNo, applied to data3.
        /// </summary>
        public int data3No()
        {
            return Convert.ToInt32(_data3);
        }
        public void setController()
        {
            _controller = true;
        }
        /// <summary>
        /// Returns "3" once setController has run and "1" otherwise, since _responder is always
        /// true; the value goes into the member's tag attribute.
        /// </summary>
        public string Tag()
        {
            if (_controller && _responder)
            {
                return "3";
            }
            return "1";
        }
        /// <summary>
        /// Boolean.ToString gives "True" or "False", the form written into the controller
        /// attribute.
        /// </summary>
        public string controller()
        {
            return _controller.ToString();
        }
        public string responder()
        {
            return _responder.ToString();
        }
        /// <summary>
        /// Used for the member's group attribute instead of _group. Empty or "0" data3 becomes "1"
        /// and any other value passes through, so data3 "4" writes group 4.
        /// </summary>
        public string responderGroup()
        {
            if (_data3.Length == 0 || _data3.Equals("0")) { return "1"; }
            return _data3;
        }
    }
    class Program
    {
        /// <summary>
        /// Runs the whole conversion in one sequence. Environment.Exit ends the process at each
        /// abort point, so no later step runs after a missing file, an existing scene list, an
        /// unrecognised menu key, or a failed delete or rename.
        /// </summary>
        static void Main(string[] args)
        {

            Console.WriteLine("Scene Converter for HouseLinc v1.0\nZennonor, Inc. 2011");
            Console.WriteLine("");
            Console.WriteLine("Looking for \"HouseLinc.settings.xml\" in current directory...");
            const string settingsFileName = "HouseLinc.settings.xml";
            const string oldSettingsFileName = "HouseLinc.settings.OLD-NOSCENES.xml";
            const string csvFileName = "scenes.csv";

            // The document stays in memory for the whole run. Scene elements are added to it even
            // when only the CSV is chosen, but it is saved to disk only on the scenes path.
            XmlDocument doc = new XmlDocument();
            try
            {
                // Only a missing file is handled here; malformed XML or other load errors are not
                // caught.
                doc.Load(settingsFileName);
            }
            catch (FileNotFoundException)
            {
                Console.WriteLine("Error: \"HouseLinc.settings.xml\" file not found in this folder.");
                Console.WriteLine("Press Enter to exit...");
                Console.ReadLine();
                Environment.Exit(0);
            }
            // Aborts when any scene element already exists, leaving the file untouched. An empty
            // scenes element passes this check and is replaced further down.
            XmlNodeList sceneNodes = doc.SelectNodes("//insteon/scenes/scene");
            if (sceneNodes != null && sceneNodes.Count > 0)
            {
                Console.WriteLine("\"HouseLinc.settings.xml\" file already contains a section for <scences />.");
                Console.WriteLine("\"HouseLinc.settings.xml\" was not modified.");
                Console.WriteLine("Press Enter to exit...");
                Console.ReadLine();
                Environment.Exit(0);
            }
            Console.WriteLine("Found \"HouseLinc.settings.xml\" in current directory with no <scenes />");

            Console.WriteLine("///////////////////////////////////////////////////////////////////////////");
            Console.WriteLine("This version of HouseLinc provides the user with the ability to create");
            Console.WriteLine("managed scenes where HouseLinc will automatically handle manage, add");
            Console.WriteLine("and delete all the links necessary for any changes the user makes.");
            Console.WriteLine("");
            Console.WriteLine("Since earlier versions did not manage scenes, the links in your home's");
            Console.WriteLine("configuration will need to be migrated to scenes.  This process will");
            Console.WriteLine("take some time to complete and confirm that all settings are as you");
            Console.WriteLine("desire, but rest assured that once in scenes, you will find management");
            Console.WriteLine("of your INSTEON network much simpler, more reliable and fun.");
            Console.WriteLine("");
            Console.WriteLine("Before proceeding, it is highly recommended that you do a little");
            Console.WriteLine("housekeeping first");
            Console.WriteLine("");
            Console.WriteLine("1. Click on Tools -> Syncronize House");
            Console.WriteLine("2. Click on Tools -> Advanced -> Half-Link Report & Repair");
            Console.WriteLine("3. Click on Find Half-Links button");
            Console.WriteLine("4. Click Select All");
            Console.WriteLine("5. Click on Fix Selected Links");
            Console.WriteLine("6. Click OK on window that pops up");
            Console.WriteLine("7. Wait until all activity is complete (activity wheel at the bottom");
            Console.WriteLine("    left of the Houselinc window which spins during activity will stop");
            Console.WriteLine("    spinning and no longer be visible - you will also probably see a");
            Console.WriteLine("    message that the last synch succeeded)");
            Console.WriteLine("");
            Console.WriteLine("Press a key followed by ENTER: ");
            Console.WriteLine("");
            Console.WriteLine("Press \"A\" - We will do our best to create scenes based on your");
            Console.WriteLine("existing links.  Please note that this is an inexact science and you");
            Console.WriteLine("will need to audit the scenes and rename them.");
            Console.WriteLine("");
            Console.WriteLine("Press \"B\" - We will create a CSV file that you can easily open and");
            Console.WriteLine("print in excel. Every link in your current configuration will be a row");
            Console.WriteLine("in the spreadsheet from which you can manually create your scenes.  ");
            Console.WriteLine("A file named \"Scenes.csv\" will be created in this folder when complete.");
            Console.WriteLine("");
            Console.WriteLine("Press \"C\" - To have HouseLinc create the Scenes AND the csv table.");
            Console.WriteLine("");
            Console.WriteLine("Press \"X\" - To cancel and close this window");
            Console.WriteLine("///////////////////////////////////////////////////////////////////////////");

            // Both flags stay false only on paths that exit; every key other than A, B or C leaves
            // through default before they are read.
            Boolean createScenes = false;
            Boolean createCSV = false;

            // Reads one character of the typed line. If input has ended, Read returns -1, whose
            // char form matches no case and exits.
            char k = (char)Console.Read(); //getchar = Keyboard input
            // Discards the rest of the line, including the newline, so a typed "abc" is taken as
            // "a".
            Console.ReadLine();
            string key = k.ToString();
            // Lowercasing makes the choice case-insensitive. "X" has no case of its own and exits
            // through default like any other key.
            switch (key.ToLower())
            {
                case "a":
                    createScenes = true;
                    createCSV = false;
                    break;
                case "b":
                    createScenes = false;
                    createCSV = true;
                    break;
                case "c":
                    createScenes = true;
                    createCSV = true;
                    break;
                default:
                    Environment.Exit(0);
                    break;
            }

            // Gateway ids are later compared against member iids to drop gateway responders and
            // scenes whose only responder is a gateway.
            XmlNodeList gateways = doc.SelectNodes("//insteon/active_gateways/gateway");
            XmlNodeList devices = doc.SelectNodes("//insteon/active_devices/device");

            // Per-device copies of the link records, looked up by iid in the crossed-link step;
            // each lookup takes the first entry whose _iid matches.
            List<Device> eligibleDevices = new List<Device>();

            // process devices for links, but only one side first
            foreach (XmlNode device in devices)
            {
                // The attribute indexer returns null for a missing attribute, so a device element
                // without insteonID or driver throws at .Value.
                string iid = device.Attributes["insteonID"].Value;
                string driver = device.Attributes["driver"].Value;
                Device dev = new Device(iid, driver);

                // Each database/record/device element is one link record. Records whose
                // recordControl is neither 226 nor 162 are read but stored in neither list.
                XmlNodeList lnks = device.SelectNodes("database/record/device");
                foreach (XmlNode lnk in lnks)
                {
                    string address = lnk.Attributes["address"].Value;
                    string group = lnk.Attributes["group"].Value;
                    string recordControl = lnk.Attributes["recordControl"].Value;
                    string data1 = lnk.Attributes["data1"].Value;
                    string data2 = lnk.Attributes["data2"].Value;
                    string data3 = lnk.Attributes["data3"].Value;

                    if(recordControl.Equals("226")) 
                    {
                        // extract only the link records where this device
                        // is the Controller

                        Record record = new Record(address, group, recordControl, data1, data2, data3);
                        dev._ControllerRecords.Add(record);
                        
                    }
                    else if(recordControl.Equals("162"))
                    {
                        // extract the rest of the link records where this device
                        // is the Responder (cant hurt, could help sort our issues later)
                        Record record = new Record(address, group, recordControl, data1, data2, data3);
                        dev._ResponderRecords.Add(record);
                    }
                    // Runs once per link record, so a device with several records appears several
                    // times as the same object, and a device with no records is absent. The
                    // first-match lookups later only need one entry.
                    eligibleDevices.Add(dev);
                }
            }

            
            // Process controller records only (there may be controller records on one side 
            // of a link that do not have a corresponding responder record causing a HalfLink)
            Scenes scenes = new Scenes();
            // Taken from the XML node count, so the summary reports every device element, linked
            // or not.
            int deviceCount = devices.Count;
            int linkCount = 0;
            foreach (XmlNode device in devices)
            {
                string iid = device.Attributes["insteonID"].Value;
                string displayName = device.Attributes["displayName"].Value;
                string driver = device.Attributes["driver"].Value;
                // Stays empty unless the device has a location element; with several, the last
                // room read wins.
                string location = "";

                XmlNodeList locations = device.SelectNodes("location");
                foreach (XmlNode loc in locations)
                {
                    location = loc.Attributes["room"].Value;
                }
                XmlNodeList lnks = device.SelectNodes("database/record/device");
                foreach (XmlNode lnk in lnks)
                {
                    string toGroup = lnk.Attributes["group"].Value;

                    // Get Channel Name  (if any)
                    string channelName = "";
                    // The channel whose id equals this record's group supplies the name. With
                    // several matches the last one wins, and only elements with more than one
                    // attribute are examined.
                    XmlNodeList channels = device.SelectNodes("channels/channel");
                    foreach (XmlNode chan in channels)
                    {
                        string childName = chan.Name;
                        if (childName.Equals("channel"))
                        {
                            if (chan != null)
                            {
                                if (chan.Attributes.Count > 1)
                                {
                                    string id = chan.Attributes["id"].Value;
                                    string chanName = chan.Attributes["name"].Value;
                                    if (id != null && chanName != null)
                                    {
                                        if (id.Equals(toGroup))
                                        {
                                            channelName = chan.Attributes["name"].Value;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    string recordControl = lnk.Attributes["recordControl"].Value;
                    // Only controller records create scenes, one for each device iid and record
                    // group, so a device that controls groups 1 and 2 yields two scenes.
                    if (recordControl.Equals("226")) //controller
                    {
                        // see if the Controller of this link is already defined as a scene
                        bool iidAlreadyExists = false;
                        // Scans for an existing scene with the same iid and group, so several
                        // controller records for one group produce a single scene.
                        foreach (Scene scn in scenes._scenes)
                        {
                            if (iid.Equals(scn.iid()) && toGroup.Equals(scn.group()))
                            {
                                iidAlreadyExists = true;
                                linkCount++;
                            }
                        }
                        bool doNotProcess = false;
                        if (!iidAlreadyExists && !doNotProcess)
                        {
                            //Interrogate for onLevel and RampRate
                            string onLevel = "0";
                            string rampRate = "0";

                            XmlNodeList properties = device.SelectNodes("properties/p");
                            foreach (XmlNode prop in properties)
                            {
                                string n = prop.Name;
                                if (n.Equals("p"))
                                {
                                    if (prop.Attributes["name"].Value.Equals("onLevel"))
                                    {
                                        onLevel = "254";
                                        XmlNode devNode = prop.SelectSingleNode("device");
                                        if (devNode != null)
                                        {
                                            onLevel = devNode.Attributes["value"].Value;
                                        }
                                    }
                                    else if (prop.Attributes["name"].Value.Equals("rampRate"))
                                    {
                                        rampRate = "31";
                                        XmlNode devNode = prop.SelectSingleNode("device");
                                        if (devNode != null)
                                        {
                                            rampRate = devNode.Attributes["value"].Value;
                                        }
                                    }
                                }
                            }
                            //Smartlincs are an edge case becuase the response group is different from KPL or SL,
                            //so we handle special cases for responder group and button number
                            if (driver.ToLower().Contains("smartlinc"))
                            {
                                int smcGroup;
                                bool result = Int32.TryParse(toGroup, out smcGroup);
                                if (result && smcGroup > 0)
                                {
                                    // A SmartLinc group is split into a room and a button sixteen
                                    // per room, so group 35 gives room 34/16+1 = 3 and button
                                    // 34%16+1 = 3, shown as "Room 3, Button 3". Group 0 or a
                                    // non-numeric group keeps the channel name found above.
                                    int room = (smcGroup - 1) / 16 + 1;
                                    int bttn = (smcGroup - 1) % 16 + 1;
                                    channelName = "Room " + room + ", Button " + bttn;
                                }
                            }

                            // create new controller that matches this link 
                            // transfer imformation from that link in to the scene member
                            Scene newScene = new Scene(displayName, iid, toGroup, onLevel, rampRate, location, channelName, true);
                            // Scenes are appended in the document order of devices and records,
                            // and this order later becomes the written scene ids.
                            scenes._scenes.Add(newScene);
                        }
                    }
                }
            }

            // process responder records only (we do this second to ensure all scenes are
            // reported before members)
            foreach (XmlNode device in devices)
            {
                // Display name and location here belong to the responding device and are read the
                // same way as in the controller pass.
                string iid = device.Attributes["insteonID"].Value;
                string displayName = device.Attributes["displayName"].Value;
                string location = "";

                XmlNodeList locations = device.SelectNodes("location");
                foreach (XmlNode loc in locations)
                {
                    location = loc.Attributes["room"].Value;
                }
                // This third pass runs after all scenes exist, so every responder record can find
                // its scene. The channel name is matched against data3 rather than the record
                // group, giving the responder's own button name.
                XmlNodeList lnks = device.SelectNodes("database/record/device");
                foreach (XmlNode lnk in lnks)
                {
                    string address = lnk.Attributes["address"].Value;
                    string group = lnk.Attributes["group"].Value;
                    string recordControl = lnk.Attributes["recordControl"].Value;
                    string data1 = lnk.Attributes["data1"].Value;
                    string data2 = lnk.Attributes["data2"].Value;
                    string data3 = lnk.Attributes["data3"].Value;

                    
                    // Get Channel Name  (if any)
                    string channelName = "";
                    XmlNodeList channels = device.SelectNodes("channels/channel");
                    foreach (XmlNode chan in channels)
                    {
                        string childName = chan.Name;
                        if (childName.Equals("channel"))
                        {
                            if (chan != null)
                            {
                                if (chan.Attributes.Count > 1)
                                {
                                    string id = chan.Attributes["id"].Value;
                                    string chanName = chan.Attributes["name"].Value;
                                    if (id != null && chanName != null)
                                    {
                                        if (id.Equals(data3))
                                        {
                                            channelName = chan.Attributes["name"].Value;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A responder record joins every scene whose iid equals the record's address
                    // and whose group equals the record's group. A record whose controller side
                    // created no scene is dropped.
                    if (recordControl.Equals("162")) //responder
                    {
                        foreach (Scene scn in scenes._scenes)
                        {
                            if (address.Equals(scn.iid()) && group.Equals(scn.group()))
                            {
                                // The member's iid is the responding device, not the scene
                                // controller, and data1 to data3 come straight from the responder
                                // record.
                                SceneMember member = new SceneMember(iid, displayName, group, data1, data2, data3, location, channelName, false);
                                scn._members.Add(member);
                            }
                        }
                    }
                }
            }
            // now we have a "tentative" scenes data structure in program memory, but it needs further refinement.
            // Fix crossed links 

            Console.WriteLine("");
            Console.WriteLine("Looking for crossed Links...");

            // first go through all scenes and see if any of the responders are themselves controllers of the
            // scene.  If so, add the LINK_CONTROLLER tag to the member record.
            int crossLinked = 0;
            // Index loop over scenes; this step changes only member flags, never which scenes or
            // members exist.
            for (int sceneindex = 0; sceneindex < scenes._scenes.Count; sceneindex++)
            {
                Scene scene = scenes._scenes[sceneindex];
                string sceneIID = scene.iid(); 
                string sceneGroup = scene.group(); 
                // Finds the controller's Device by iid. If none matches, controllerindex stays 0
                // and the first list entry is used.
                int controllerindex = 0;
                for(int ctrl=0;ctrl<eligibleDevices.Count;ctrl++)
                {
                    if(eligibleDevices[ctrl]._iid.Equals(sceneIID))
                    {
                        controllerindex = ctrl;
                        break;
                    }
                }

                foreach (SceneMember member in scene._members)
                {
                    bool crossed = false;

                    // Only responders from the third pass are tested; members created as the
                    // scene's controller are skipped.
                    if (!member._isSceneController)
                    {
                        // Same first-match lookup for the member's own Device, with the same
                        // fallback to index 0.
                        int testIndex = 0;
                        for (int test = 0; test < eligibleDevices.Count; test++)
                        {
                            if (eligibleDevices[test]._iid.Equals(member._iid))
                            {
                                testIndex = test;
                                break;
                            }
                        }

                        //Is not a keypadLinc
                        if (!eligibleDevices[controllerindex]._isKeypadLinc && !eligibleDevices[testIndex]._isKeypadLinc)
                        { 
                            // Neither side has _isKeypadLinc set. The member is crossed when its
                            // own controller records hold a record for this scene's iid and group,
                            // so it also controls the same group.
                            Device tDevice = eligibleDevices[testIndex];
                            foreach (Record record in tDevice._ControllerRecords)
                            {
                                if (record._iid.Equals(sceneIID) && record._group.Equals(sceneGroup))
                                {
                                    crossed = true;
                                    Console.WriteLine(
                                        "crosslinked SL (" + sceneIID + ", group "
                                        + sceneGroup + ") to SL (" + tDevice._iid + ")"
                                    );
                                }
                            }
                        }
                        else if (!eligibleDevices[controllerindex]._isKeypadLinc && eligibleDevices[testIndex]._isKeypadLinc)
                        {
                            // Only the member has _isKeypadLinc. Its responder record for this
                            // scene gives otherGroup in data3. The link counts as crossed when the
                            // member has a controller record for the scene iid on otherGroup and
                            // the scene device has a responder record for the member on
                            // otherGroup. For example, data3 "3" needs both of those records with
                            // group 3.
                            Device cDevice = eligibleDevices[controllerindex];
                            Device tDevice = eligibleDevices[testIndex];
                            foreach (Record record in tDevice._ResponderRecords)
                            {
                                if (record._iid.Equals(sceneIID) && record._group.Equals(sceneGroup))
                                {
                                    string otherGroup = record._data3;
                                    foreach (Record r2 in tDevice._ControllerRecords)
                                    {
                                        if (r2._iid.Equals(sceneIID) && r2._group.Equals(otherGroup))
                                        {
                                            foreach (Record r3 in cDevice._ResponderRecords)
                                            {
                                                if (r3._iid.Equals(tDevice._iid) && r3._group.Equals(otherGroup))
                                                {
                                                    crossed = true;
                                                    Console.WriteLine(
                                                        "crosslinked SL (" + sceneIID + ", group "
                                                        + sceneGroup + ") to KL (" + tDevice._iid + ", button " + otherGroup + ")"
                                                    );
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (eligibleDevices[controllerindex]._isKeypadLinc && !eligibleDevices[testIndex]._isKeypadLinc)
                        {
                            // Only the scene controller has _isKeypadLinc. The member must have a
                            // controller record for the scene iid on group 1, and the scene device
                            // must hold a responder record for the member on group 1 whose data3
                            // equals the scene's group.
                            Device cDevice = eligibleDevices[controllerindex];
                            Device tDevice = eligibleDevices[testIndex];
                            foreach (Record r1 in tDevice._ControllerRecords)
                            {
                                if (r1._iid.Equals(sceneIID) && r1._group.Equals("1"))
                                {
                                    foreach (Record r2 in cDevice._ResponderRecords)
                                    {
                                        if (r2._iid.Equals(tDevice._iid) && r2._group.Equals("1") && r2._data3.Equals(sceneGroup))
                                        {
                                            crossed = true;
                                            Console.WriteLine(
                                                "crosslinked KL (" + sceneIID + ", group "
                                                + sceneGroup + ") to SL (" + tDevice._iid + ")"
                                            );
                                        }
                                    }
                                }
                            }
                        }
                        else if (eligibleDevices[controllerindex]._isKeypadLinc && eligibleDevices[testIndex]._isKeypadLinc)
                        {
                            // Both sides have _isKeypadLinc. This uses the same three-record chain
                            // as the member-only case, with the extra rule that the controller's
                            // responder record carries the scene group in data3.
                            Device cDevice = eligibleDevices[controllerindex];
                            Device tDevice = eligibleDevices[testIndex];
                            foreach (Record record in tDevice._ResponderRecords)
                            {
                                if (record._iid.Equals(sceneIID) && record._group.Equals(sceneGroup))
                                {
                                    string otherGroup = record._data3;
                                    foreach (Record r2 in tDevice._ControllerRecords)
                                    {
                                        if (r2._iid.Equals(sceneIID) && r2._group.Equals(otherGroup))
                                        {
                                            foreach (Record r3 in cDevice._ResponderRecords)
                                            {
                                                if (r3._iid.Equals(tDevice._iid) && r3._group.Equals(otherGroup) && r3._data3.Equals(sceneGroup))
                                                {
                                                    crossed = true;
                                                    Console.WriteLine(
                                                        "crosslinked KL (" + sceneIID + ", group "
                                                        + sceneGroup + ") to KL (" + tDevice._iid + ", button " + otherGroup + ")"
                                                    );
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // crossed is counted once per member even when several chains match, so
                        // crossLinked counts members while the console may show one line per
                        // matching chain.
                        if (crossed == true)
                        {
                            member.setController();
                            crossLinked++;
                        }

                    }
                }
            }
            // now remove the scene members that are gateways responding on button 1
            int removedResponders = 0;
            int noResponderScenes = 0;
            int removedGatewayAsOnlyResponders = 0;
            int outOfRange = 0;
            int duplicateNameCount = 0;
            foreach(Scene scene in scenes._scenes)
            {
                // Walking backwards keeps RemoveAt from shifting members that have not been
                // visited yet.
                for(int i=scene._members.Count-1;i>=0;i--)
                {
                    bool remove = false;
                    // A member other than the scene controller is removed only when it answers on
                    // button 1 and its iid matches an active gateway.
                    if (!scene._members[i]._isSceneController && scene._members[i].button().Equals("1")) 
                    {
                        foreach (XmlNode gateway in gateways)
                        {
                            string gwIID = gateway.Attributes["insteonID"].Value;
                            if (scene._members[i]._iid.Equals(gwIID))
                            {
                                remove = true;
                            }
                        }
                    }
                    if (remove)
                    {
                        scene._members.RemoveAt(i);
                        removedResponders++;
                    }
                }
            }

            // Now go through all scenes and remove scenes that are out of range, have no
            // responders to if their only responder is a Gateway
            for (int i = scenes._scenes.Count - 1; i >= 0; i--)
            {
                // The three tests run in order and each scene is removed at most once, so it is
                // counted under the first test it fails. Groups "0" and "241" both count as out of
                // range.
                int g = scenes._scenes[i].groupInt();
                if (g < 1 || g > 240)
                {
                    scenes._scenes.RemoveAt(i);
                    outOfRange++;
                }
                else if (scenes._scenes[i]._members.Count <= 1)
                {
                    // A scene left with one member or none is dropped and counted as having no
                    // responders.
                    scenes._scenes.RemoveAt(i);
                    noResponderScenes++;
                }
                else
                {
                    foreach (XmlNode gateway in gateways)
                    {
                        string gwIID = gateway.Attributes["insteonID"].Value;
                        if (scenes._scenes[i].gatewayAsOnlyResponder(gwIID))
                        {
                            scenes._scenes.RemoveAt(i);
                            removedGatewayAsOnlyResponders++;
                            // Stops after the removal because index i no longer refers to this
                            // scene.
                            break;
                        }
                    }
                }
            }



            // make sure there are no two scenes with the same name
            {
                // Names are compared with SceneName() as it reads during this loop, using
                // case-sensitive string equality.
                List<duplicateName> duplicates = new List<duplicateName>();
                foreach (Scene scene in scenes._scenes)
                {
                    Boolean alreadyExists = false;

                    for (int dups = 0; dups < duplicates.Count; dups++)
                    {
                        // Example: three scenes named "Hall" in list order leave the first with
                        // _dupNumber 0 and give the second 1 and the third 2, raising
                        // duplicateNameCount by 2.
                        if (scene.SceneName().Equals(duplicates[dups].Name))
                        {
                            alreadyExists = true;
                            duplicates[dups].incrementDuplicateNumber();
                            scene._dupNumber = duplicates[dups].DuplicateNumber;

                            duplicateNameCount++;
                        }
                    }
                    if (!alreadyExists)
                    {
                        // Only the first scene with a given name registers it, so one entry counts
                        // all of its repeats.
                        duplicates.Add(new duplicateName(scene.SceneName()));
                    }
                }
            }

            XmlNode insteon = doc.SelectSingleNode("//insteon");

            // Any scenes element found here has no scene children, given the earlier check, and is
            // removed before the new one is appended.
            XmlElement settingsToRemove = (XmlElement)insteon.SelectSingleNode("scenes");
            if (settingsToRemove != null)
            {
                insteon.RemoveChild(settingsToRemove);
            }

            // Add <scenes> node 
            XmlElement newScenes = doc.CreateElement("scenes");
            // Set before the scene loop because the scene count is already final at this point.
            newScenes.SetAttribute("nextSceneID", scenes.nextSceneID());
            insteon.AppendChild(newScenes);

            XmlNode scenesNode = doc.SelectSingleNode("//insteon/scenes");

            // Now we can write the data from the temporary data structure to the Settings XML file
            for(int sceneId=0;sceneId<scenes._scenes.Count;sceneId++)
            {
                Scene scene = scenes._scenes[sceneId];

                //Add <scene> node
                XmlElement sceneNode = doc.CreateElement("scene");
                // Ids are list position plus one, so they run 1 to N without gaps after all
                // removals and agree with nextSceneID.
                sceneNode.SetAttribute("id", (sceneId + 1).ToString());
                sceneNode.SetAttribute("name", scene.SceneName());
                sceneNode.SetAttribute("lastTriggered", scene.lastTriggered());
                sceneNode.SetAttribute("command", scene.command());
                sceneNode.SetAttribute("notes", scene.notes());
                scenesNode.AppendChild(sceneNode);

                //Add <members> node
                XmlElement membersNode = doc.CreateElement("members");
                sceneNode.AppendChild(membersNode);
                foreach (SceneMember member in scene._members)
                {
                    // add <member> node
                    XmlElement memberNode = doc.CreateElement("member");
                    memberNode.SetAttribute("iid", member._iid);
                    // Written from responderGroup rather than _group, so this attribute carries
                    // the responder's data3 value.
                    memberNode.SetAttribute("group", member.responderGroup());
                    // "True" only for members flagged by the crossed-link step; responder is
                    // always "True".
                    memberNode.SetAttribute("controller", member.controller());
                    memberNode.SetAttribute("responder", member.responder());
                    memberNode.SetAttribute("data1", member._data1);
                    memberNode.SetAttribute("data2", member._data2);
                    memberNode.SetAttribute("data3", member._data3);
                    memberNode.SetAttribute("status", member._status);
                    memberNode.SetAttribute("tag", member.Tag()); //  1 for responder, 3 for responder and controller
                    membersNode.AppendChild(memberNode);
                }
            }

            Console.WriteLine("");
            Console.WriteLine("Found " + deviceCount + " devices.");
            Console.WriteLine("");
            Console.WriteLine("Found " + crossLinked + " crosslinked records.");
            Console.WriteLine("Removed " + removedResponders + " gateway and button 1 responders.");
            Console.WriteLine("Removed " + removedGatewayAsOnlyResponders + " scenes that contained a gateway as the only responder.");
            Console.WriteLine("Removed " + outOfRange + " scenes that had groups out of range.");
            Console.WriteLine("Removed " + noResponderScenes + " scenes that had no responders.");
            Console.WriteLine("Renamed " + duplicateNameCount + " scenes that had matching names.");
            Console.WriteLine("Created " + scenes._scenes.Count + " scenes.");

            // Any existing CSV is deleted first. If that fails, the run exits before the settings
            // file is renamed.
            if (createCSV)
            {
                try
                {
                    if (File.Exists(csvFileName))
                    {
                        File.Delete(csvFileName);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error trying to delete existing '" + csvFileName + "' file: " + e.ToString());
                    Console.WriteLine("No files were modified");
                    Console.WriteLine("Press Enter to exit...");
                    Console.ReadLine();
                    Environment.Exit(0);
                }
                // Disposed in the finally block, so the file is flushed and closed even if a write
                // throws.
                StreamWriter sw = new StreamWriter(csvFileName);
                try
                {
                    // Every field below has commas replaced by periods, so each row keeps exactly
                    // eleven comma-separated columns in line with this header. The last three
                    // columns are filled from the member's channelName(), data1 and data2.
                    sw.WriteLine("ControllerId, ControllerRoom, ControllerName, ControllerGroup, ControllerGroupName, ResponderId, ResponderRoom, ResponderName, ResponderGroup, ResponderOnLevel, ResponderRampRate" );
                    for (int sceneId = 0; sceneId < scenes._scenes.Count; sceneId++)
                    {
                        Scene scene = scenes._scenes[sceneId];

                        // add controller
                        string controllerOutput = 
                              scene.iid() + ", "
                            + scene.location().Replace(',', '.') + ", "
                            + scene.devName().Replace(',', '.') + ", "
                            + scene.group().Replace(',', '.') + ", "
                            + scene.channelName().Replace(',', '.') + ", ";

                        // Writes one row for each non-controller member, each prefixed with the
                        // same five controller fields; a scene with no such member writes no rows.
                        for (int memberId = 0; memberId < scene._members.Count; memberId++)
                        {
                            SceneMember member = scene._members[memberId];
                            if (!member._isSceneController)
                            {
                                sw.WriteLine(controllerOutput + member._iid.Replace(',', '.') + ", "
                                + member._locationName.Replace(',', '.') + ", "
                                + member._displayName.Replace(',', '.') + ", "
                                + member.channelName().Replace(',', '.') + ", "
                                + member._data1.Replace(',', '.') + ", "
                                + member._data2.Replace(',', '.')
                                );
                            }
                        }
                    }
                    Console.WriteLine("Successfully created  \"scenes.csv\" file.");
                }
                finally
                {
                    if (sw != null) { sw.Dispose(); }
                }// end csv create
            }

            // Keeps the original file under the backup name by deleting any earlier backup and
            // then moving the original. The in-memory document is then saved under the original
            // name.
            if (createScenes)
            {
                //rename old settings file
                Console.WriteLine("");
                Console.WriteLine("Renaming \"" + settingsFileName + "\" to \"" + oldSettingsFileName);
                try
                {
                    if (File.Exists(oldSettingsFileName))
                    {
                        File.Delete(oldSettingsFileName);
                    }
                    // File.Move throws when the destination exists, which is why any earlier
                    // backup is deleted just above.
                    File.Move(settingsFileName, oldSettingsFileName);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error trying to rename HouseLinc.settings.xml: " + e.ToString());
                    Console.WriteLine("No files were modified");
                    Console.WriteLine("Press Enter to exit...");
                    Console.ReadLine();
                    Environment.Exit(0);
                }
                // Saves the whole document, including the new scenes element, to the original path
                // that the move has just freed.
                doc.Save(settingsFileName);
                Console.WriteLine("Successfully updated \"HouseLinc.settings.xml\" file with <scenes /> section");
            }
            Console.WriteLine("Press Enter to exit...");
            Console.ReadLine();
        }
    }
}
