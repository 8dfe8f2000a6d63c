/*
 * Static helpers for the TouchLinc screens, plus a small text/value pair class and a grid header
 * cell that always paints its sort arrow. Active devices are filtered by category rules and
 * grouped by room into a cached, case-insensitive sorted map that stays in use until
 * ClearRoomWithDevices drops it, so the next read rebuilds it from the current active list. Other
 * helpers turn on-level and ramp-rate strings into bytes, build the per-device settings, upload
 * and database file paths, fit names onto two XML-encoded lines, and sort grid rows, XML nodes and
 * items by order. The remaining helpers rename device channels from a TouchLinc config, find a USB
 * drive's letter through WMI, and map fan sub-types to responder group ids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.TouchLinc;
using ZennoNor.Settings;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using ZennoNor.Logging;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public class Common
    {
        /// <summary>
        /// The members are 1, 2 and 4, each a separate bit, but the enum has no Flags attribute.
        /// </summary>
        public enum ButtonType
        {
            Toggle = 1,
            OnOnly = 2,
            OffOnly = 4
        }

        public const string  APP_NAME = "HouseLinc";
        /// <summary>
        /// Unlike the neighbouring constants these two are static fields, so they can be reassigned
        /// at run time before FindDriveLetter compares WMI disk properties against them.
        /// </summary>
        public static string DRIVEMODEL = "Telechip MassStorage";
        public static string DRIVESIGNATURE = "1";
        public const byte    DEFAULT_ONLEVEL = 255;
        public const byte    DEFAULT_RAMPRATE = 31;
        /// <summary>
        /// The {0} placeholder in these three templates is filled with the device address by the
        /// file-name and path helpers below.
        /// </summary>
        public const string  UPLOAD_FILE = "touchlinc.upload_{0}.xml";
        public const string  SETTINGS_FILE = "touchlinc.settings_{0}.xml";
        public const string  DB_FILE = "touchlinc.db_{0}.xml";
        /// <summary>
        /// InsertLineBreaks truncates names to this many characters after turning stored breaks
        /// into single newlines, and appends "..." after truncation.
        /// </summary>
        public const byte    MAX_NAME_LENGTH = 18;
        public const byte    ROWHEIGHT = 45;
        /// <summary>
        /// The XML numeric character reference for a line feed; names keep this text, not a raw
        /// newline, as their line break.
        /// </summary>
        public const string  BREAK_CONST = "&#x0a;";

        public const string COLUMN_ID = "Id";
        public const string COLMUN_INCLUDE = "Include";
        public const string COLUMN_NAME = "Name";
        public const string COLUMN_NAME2 = "Name2";
        public const string COLUMN_TYPE = "Type";
        public const string COLUMN_BUTTONTYPE = "ButtonType";
        public const string COLUMN_ICON = "Icon";
        public const string COLUMN_ICONFILENAME = "IconFileName";
        public const string COLUMN_INFO = "Info";

        /// <summary>
        /// Built lazily by RoomWithDevices and reset to null by ClearRoomWithDevices; ContainsRoom
        /// reads this field directly.
        /// </summary>
        private static SortedDictionary<string, List<IGallalixDevice>> _roomsWithDevices;

        /// <summary>
        /// Category/subcategory pairs whose devices ShouldIncludeDevice rejects. Each key is cast
        /// to GallalixCategory and each value to GallalixSubcategory, and a device is dropped when
        /// both match one pair. The pair (0,12) is listed twice, which changes nothing because the
        /// scan stops at the first match.
        /// </summary>
        private static KeyValuePair<byte, byte>[] EXCLUDE_CATEGORY_SUB = {new KeyValuePair<byte, byte> (16,1),
                                                                          new KeyValuePair<byte,byte> (16,2),
                                                                          new KeyValuePair<byte,byte> (0,4),
                                                                          new KeyValuePair<byte,byte> (0,5),
                                                                          new KeyValuePair<byte,byte> (0,80),
                                                                          new KeyValuePair<byte,byte> (0,6),
                                                                          new KeyValuePair<byte,byte> (0,8),
                                                                          new KeyValuePair<byte,byte> (0,9),
                                                                          new KeyValuePair<byte,byte> (0,10),
                                                                          new KeyValuePair<byte,byte> (0,11),
                                                                          new KeyValuePair<byte,byte> (0,12),
                                                                          new KeyValuePair<byte,byte> (0,12),
                                                                          new KeyValuePair<byte,byte> (5,3),
                                                                          new KeyValuePair<byte,byte> (5,9),
                                                                          new KeyValuePair<byte,byte> (5,4),
                                                                          new KeyValuePair<byte,byte> (7,9),
                                                                          new KeyValuePair<byte,byte> (9,7),
                                                                          new KeyValuePair<byte,byte> (9,16),
                                                                          new KeyValuePair<byte,byte> (15,6),
                                                                          new KeyValuePair<byte,byte> (16,3),
                                                                          new KeyValuePair<byte,byte> (2,7) };

        /// <summary>
        /// Returns false for null, for gateways, for unspecified categories, for devices described
        /// as unrecognized, for iMeter instances and for any category/subcategory pair in
        /// EXCLUDE_CATEGORY_SUB; every other device is included.
        /// </summary>
        public static bool ShouldIncludeDevice(IGallalixDevice device)
        {
            if (device == null)
                return false;

            if (device.DeviceInfo.Category == GallalixCategory.Gateways || device.DeviceInfo.Category == GallalixCategory.UNSPECIFIED || device.Description == "Unrecognized GALLALIX Device" || device is iMeter)
                return false;

            // ignore the following devices
            bool exclude = false;
            foreach (KeyValuePair<byte, byte> cs in EXCLUDE_CATEGORY_SUB)
            {
                if (device.DeviceInfo.Category == (GallalixCategory)cs.Key && device.DeviceInfo.SubCategory == (GallalixSubcategory)cs.Value)
                {
                    exclude = true;
                    break;
                }
            }

            if (exclude)
                return false;

            return true;
        }

        /// <summary>
        /// Matches TouchLinc01 itself or any class derived from it, so a subclass counts as a
        /// TouchLinc even though its exact type differs.
        /// </summary>
        public static bool IsTouchLinc(IGallalixDevice device)
        {
            if (device != null)
            {
                Type type = device.GetType();
                return (type == typeof(TouchLinc01) || type.IsSubclassOf(typeof(TouchLinc01)));
            }
            return false;
        }

        // refresh is done when you want to get the new devices
        public static SortedDictionary<string, List<IGallalixDevice>> RoomWithDevices
        {
            get
            {
                if (_roomsWithDevices == null)
                {
                    GallalixDeviceList active = GallalixCore.IGallalixCore.ActiveDevices;
                    // Room keys ignore case, so devices in "Kitchen" and "kitchen" share one list,
                    // filed under whichever spelling is added first, and the keys are kept in
                    // sorted order.
                    _roomsWithDevices = new SortedDictionary<string, List<IGallalixDevice>>(StringComparer.OrdinalIgnoreCase);

                    foreach (IGallalixDevice device in active.Values)
                    {
                        if (ShouldIncludeDevice(device))
                        {
                            // Devices with a null or empty Location are grouped under "Other".
                            string key = string.IsNullOrEmpty(device.Location) ? "Other" : device.Location;
                            if (!_roomsWithDevices.ContainsKey(key))
                                _roomsWithDevices.Add(key, new List<IGallalixDevice>());

                            lock (_roomsWithDevices)
                                _roomsWithDevices[key].Add(device);
                        }
                    }
                    return _roomsWithDevices;
                }
                else
                    return _roomsWithDevices;
            }
        }

        /// <summary>
        /// Clearing forces the next RoomWithDevices read to rebuild from the active device list.
        /// </summary>
        public static void ClearRoomWithDevices()
        {
            _roomsWithDevices = null;
        }

        /// <summary>
        /// Reads the backing field, not the property, so RoomWithDevices must have been built
        /// before this is called. The location is trimmed and compared without case.
        /// </summary>
        private static bool ContainsRoom(string location)
        {
            foreach (string l in _roomsWithDevices.Keys)
            {
                if (l.Equals(location.Trim(), StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false 
            ;
        }

        /// <summary>
        /// Returns each active device's location once, in active-list order, when the room map has
        /// that location as a key. The map ignores case but locations.Contains does not, so two
        /// spellings that differ only in case both appear here.
        /// </summary>
        public static List<string> GetHouseLincLocations()
        {
            List<string> locations = new List<string>();
            foreach (IGallalixDevice device in GallalixCore.IGallalixCore.ActiveDevices.Values)
            {
                if (RoomWithDevices.ContainsKey(device.Location) && !locations.Contains(device.Location))
                    locations.Add(device.Location);
            }

            return locations;
        }

        /// <summary>
        /// Only dimmable controllers with engine version 2 or higher support ramp rate, and the
        /// six-button keypad dimmer is excluded even when it meets both conditions.
        /// </summary>
        public static bool SupportsRampRate(IGallalixDevice device)
        {
            if (device != null)
            {
                if (device.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER && device.DeviceInfo.SubCategory == GallalixSubcategory.SIX_BUTTON_KEYPAD_DIMMER)
                {
                    return false;
                }
                else if (device.GallalixEngineVersion >= 2 && device.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks the address up among active devices; an address with no active device gives false.
        /// </summary>
        public static bool SupportsRampRate(string deviceAddress)
        {
            GallalixAddress address = GallalixAddress.FromString(deviceAddress);
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(address);
            if (device != null && SupportsRampRate(device))
                return true;

            return false;
        }

        /// <summary>
        /// Converts a percentage or a named level to 0–255. For example, "50%" gives 50*255/100 =
        /// 127 and "100%" gives 255. "On" and "High" give 255, "Medium" 192 and "Low" 64, and
        /// "Off", empty or any other text gives 0.
        /// </summary>
        public static byte ConvertOnlevelToByte(string onlevel)
        {
            if (string.IsNullOrEmpty(onlevel))
                return 0;

            if (onlevel.EndsWith("%"))
            {
                onlevel = onlevel.TrimEnd(new char[] { '%' });
                // IsNumeric accepts only whole numbers, so "12.5%" skips this branch and falls
                // through to the switch, which returns 0.
                if (IsNumeric(onlevel))
                {
                    int val = 0;
                    if (int.TryParse(onlevel, out val))
                        val = (val * 255) / 100;

                    // A percentage above 100 (for example "200%" gives 510) or below zero is
                    // outside the byte range, and Convert.ToByte throws OverflowException.
                    return Convert.ToByte(val);
                }
            }

            switch (onlevel)
            {
                case "On":
                    return 255;
                case "Off":
                    return 0;
                case "High":
                    return 255;
                case "Medium":
                    return 192;
                case "Low":
                    return 64;
            }

            return 0;
        }

        /// <summary>
        /// Parses the ramp rate as hexadecimal after removing every "0x", so "0x1F" gives 31. Empty
        /// input returns DEFAULT_RAMPRATE, and text that is not hex, or is above FF, makes
        /// byte.Parse throw.
        /// </summary>
        public static byte ConvertRampRateForDatabase(string rampRate)
        {
            // this is always stored without the '0x' prefix
            if (!string.IsNullOrEmpty(rampRate))
                return byte.Parse(rampRate.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);

            return DEFAULT_RAMPRATE;
        }

        /// <summary>
        /// Text not ending in "%" is first tried as hex through Converter.TryByteFromHex. If that
        /// does not succeed, "0x" is removed and ConvertOnlevelToByte handles percentages and named
        /// levels. Empty input returns DEFAULT_ONLEVEL (255), whereas ConvertOnlevelToByte returns
        /// 0 for empty input.
        /// </summary>
        public static byte ConvertOnlevelForDatabase(string onlevel)
        {
            // onlevel is already a string converted from the dropdown. it can be in either format (4x, 100%)
            byte hexLevel;
            if (!string.IsNullOrEmpty(onlevel))
                return !onlevel.EndsWith("%") && Converter.TryByteFromHex(onlevel, out hexLevel) ? hexLevel : ConvertOnlevelToByte(onlevel.Replace("0x", ""));

            return DEFAULT_ONLEVEL;
        }

        /// <summary>
        /// Returns only the file name, for example "touchlinc.upload_&lt;address&gt;.xml", without
        /// the folder that GetUploadFilePath adds.
        /// </summary>
        public static String GetUploadFileName(string address)
        {
            return String.Format(UPLOAD_FILE, address);
        }

        /// <summary>
        /// Settings, upload and database files all live in the Settings subfolder of the
        /// application data folder, each named with the device address.
        /// </summary>
        public static String GetSettingsFilePath(string address)
        {
            string fileName = String.Format(SETTINGS_FILE, address);
            string path = String.Format(@"{0}\Settings\{1}", GlobalSettings.Instance.GetAppDataFolder(), fileName);
            return path;
        }

        public static String GetUploadFilePath(string address)
        {
            string fileName = String.Format(UPLOAD_FILE, address);
            string path = String.Format(@"{0}\Settings\{1}", GlobalSettings.Instance.GetAppDataFolder(), fileName);
            return path;
        }

        public static String GetTouchLincDBFilePath(string address)
        {
            string fileName = String.Format(DB_FILE, address);
            string path = String.Format(@"{0}\Settings\{1}", GlobalSettings.Instance.GetAppDataFolder(), fileName);
            return path;
        }

        /// <summary>
        /// The string comparison is exact and case-sensitive, so the caller must pass the address
        /// in the same form as GallalixAddress.Address.
        /// </summary>
        public static bool DeviceIsInHouseLincList(string address)
        {
            // compares to active devices
            Dictionary<GallalixAddress, IGallalixDevice>.KeyCollection devices = GallalixCore.IGallalixCore.ActiveDevices.Keys;
            foreach (GallalixAddress a in devices)
            {
                if (a.Address == address)
                    return true;
            }

            return false;
        }

        public static bool IsKeypadDevice(IGallalixDevice device)
        {
            // A plain type test; a null device gives false.
            return device is KeypadLinc;
        }

        public static bool IsIOLincDevice(IGallalixDevice device)
        {
            if (device != null)
                return (device.DeviceInfo.Category == GallalixCategory.SENSORS_AND_ACTUATORS && (device.DeviceInfo.SubCategory == GallalixSubcategory.IOLINC || device.DeviceInfo.SubCategory == GallalixSubcategory.IOLINC_2));
            return false;
        }

        public static bool IsDimmableDevice(IGallalixDevice device)
        {
            if (device != null)
                return (device.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER);
            return false;
        }

        /// <summary>
        /// Fits a name into at most two display lines joined by BREAK_CONST, XML-encodes it, and
        /// appends "..." when it was truncated. Stored breaks first become single newlines, so each
        /// counts as one character toward the limits. Trace: "Living Room Lamp" (16 characters)
        /// records the space at index 6. At index 8 the count reaches 8, so BREAK_CONST is inserted
        /// at 6 and the space after it is removed, giving "Living&amp;#x0a;Room Lamp". A name with
        /// no space, newline or hyphen is instead split after 13 characters.
        /// </summary>
        public static string InsertLineBreaks(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            input = input.Replace(BREAK_CONST, "\n"); // convert break const to \n
            input = Regex.Replace(input, @"\n{2,}", "\n"); // only single \n allowed
            
            // truncate if greater than max name length
            bool isNameTooLong = false;
            if (input.Length > MAX_NAME_LENGTH)
            {
                isNameTooLong = true;
                input = input.Remove(MAX_NAME_LENGTH);
            }

            // this splits text into two lines, but it does not put an ellipses at the end for long names.
            string breakChar = " \n-";
            byte strLength = 0;
            int lastBreak = 0;
            // strLength equals i at each check, because the loop adds one per character, and at
            // most one break is inserted before the loop exits.
            for (int i = 0; i < input.Length; i++)
            {
                if (breakChar.IndexOf(input[i]) >= 0)
                    lastBreak = i;

                // A break character at index 0 leaves lastBreak at 0, so it never counts as a
                // split point.
                if (strLength >= 8 && lastBreak > 0)
                {
                    // insert into string and bump it ahead
                    input = input.Insert(lastBreak, BREAK_CONST);
                    i += BREAK_CONST.Length;

                    // still need to replace the space
                    input = input.Remove(lastBreak + BREAK_CONST.Length, 1);

                    strLength = 0;
                    lastBreak = 0;
                    break;
                }
                else if (strLength > 12)
                {
                    input = input.Insert(i, BREAK_CONST);
                    i += BREAK_CONST.Length;
                    strLength = 0;
                    break;
                }

                strLength += 1;
            }

            // XmlEncode replaces '\x0a' to '&#10;' which also replaces the item name break character
            // so then it would not be able to display the name text with two lines.
            // so save the breaks temporarily prior to encoding and then add it back
            input = input.Replace(BREAK_CONST, "x0ax0ax0a"); // xmlEncode replaces break chars because it treats it as an invalid character
            // XmlEncode turns the '&' of BREAK_CONST into "&amp;", so the break is swapped for a
            // marker before encoding and restored after.
            input = XmlEncode(input);
            input = input.Replace("x0ax0ax0a", BREAK_CONST);

            // Any raw newline left here becomes a space, so a name shows its second line only
            // through BREAK_CONST.
            if (input.Contains("\n")) // killswitch, have not able to detected where exactly this text is coming from
                input = input.Replace("\n", " ");

            if (isNameTooLong)
                return input + "...";

            return input;
        }

        /// <summary>
        /// "&amp;" is replaced first so that the "&amp;" in entities produced by the later
        /// replacements is not encoded a second time.
        /// </summary>
        public static string XmlEncode(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            return input.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\'", "&apos;");
        }

        public static string XmlDecode(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            // "&amp;" is decoded first, so "&amp;lt;" decodes to "&lt;" rather than "<".
            return input.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "\'");
        }

        /// <summary>
        /// A linear search over all scripts; it returns null when no script has the id.
        /// </summary>
        public static Script GetScript(uint id)
        {
            foreach (Script s in ScriptManager.Instance.GetAllScripts())
            {
                if (s.ID == id)
                    return s;
            }

            return null;
        }

        /// <summary>
        /// A bubble sort over the grid's rows: each pass compares neighbours with string.CompareTo
        /// and moves the first row down when the pair is out of order, with as many passes as there
        /// are rows. Afterwards orderDesc is flipped, so the next call on the same flag sorts the
        /// other way.
        /// </summary>
        public static void SortGridByString(RadGridView grid, string column, ref bool orderDesc)
        {
            for (int pass = 0; pass < grid.Rows.Count; pass++)
            {
                for (int x = 0; x < grid.Rows.Count - 1; x++)
                {
                    string str1 = string.Format("{0}", grid.Rows[x].Cells[column].Value);
                    string str2 = string.Format("{0}", grid.Rows[x+1].Cells[column].Value);

                    if (orderDesc)
                    {
                        if (str1.CompareTo(str2) < 0)
                            grid.Rows.Move(x, x + 1);
                    }
                    else if (str1.CompareTo(str2) > 0)
                        grid.Rows.Move(x, x + 1);
                }
            }

            orderDesc = !orderDesc;
        }

        /// <summary>
        /// Works like SortGridByString but compares cell text as doubles. Text that does not parse
        /// counts as 0, and the grid is refreshed at the end.
        /// </summary>
        public static void SortGridByNumber(RadGridView grid, string column, ref bool orderDesc)
        {
            for (int pass = 0; pass < grid.Rows.Count; pass++)
            {
                for (int x = 0; x < grid.Rows.Count - 1; x++)
                {
                    string str1 = string.Format("{0}", grid.Rows[x].Cells[column].Value);
                    string str2 = string.Format("{0}", grid.Rows[x + 1].Cells[column].Value);

                    // null or emptys are treated as lowest val
                    if (str1 == "")
                        str1 = orderDesc ? "0" : "9999";
                    if (str2 == "")
                        str2 = orderDesc ? "0" : "9999";

                   double d1;
                   double d2;
                   double.TryParse(str1, out d1);
                   double.TryParse(str2, out d2);

                    if (orderDesc)
                    {
                        if (d1 < d2)
                            grid.Rows.Move(x, x + 1);
                    }
                    else if (d1 > d2)
                        grid.Rows.Move(x, x + 1);
                }
            }

            orderDesc = !orderDesc;

            grid.Refresh();
        }

        #region Sorting

        /// <summary>
        /// Row 0 cannot move up, so nothing happens for it.
        /// </summary>
        public static void MoveGridRowUp(RadGridView grid, int rowIndex)
        {
            if (rowIndex > 0)
            {
                grid.Rows.Move(rowIndex, rowIndex - 1);
            }
        }

        /// <summary>
        /// The last row cannot move down; the check needs a row after rowIndex.
        /// </summary>
        public static void MoveGridRowDown(RadGridView grid, int rowIndex)
        {
            if (grid.Rows.Count > rowIndex + 1)
            {
                grid.Rows.Move(rowIndex, rowIndex + 1);
            }
        }

        /// <summary>
        /// Orders nodes by their integer "order" attribute, ascending, where text that does not
        /// parse counts as 0. A node without that attribute makes the lookup null and throws.
        /// List.Sort does not keep the relative order of equal keys.
        /// </summary>
        public static void SortXmlNodeByOrder(List<XmlNode> nodes)
        {
            nodes.Sort(new Comparison<XmlNode>(delegate(XmlNode n1, XmlNode n2)
            {
                int i1 = 0;
                int.TryParse(n1.Attributes["order"].Value, out i1);

                int i2 = 0;
                int.TryParse(n2.Attributes["order"].Value, out i2);

                return i1 - i2;
            }));
        }

        /// <summary>
        /// Ascending by Order; equal orders may come out in any relative order.
        /// </summary>
        public static void SortItemListByOrder(List<TouchLincItem> items)
        {
            items.Sort(new Comparison<TouchLincItem>(delegate(TouchLincItem n1, TouchLincItem n2)
            {
                return n1.Order - n2.Order;
            }));
        }

        #endregion

        /// <summary>
        /// Returns the active device's Room, not its Location, or null when the id does not parse
        /// or the device is no longer active.
        /// </summary>
        public static string GetLocationRoom(string id)
        {
            // use this to check if the device is still in the houselinc list
            GallalixAddress address = GallalixAddress.SafeFromString(id);
            if (address != null)
            {
                IGallalixDevice activeDevice = GallalixCore.IGallalixCore.GetActiveDevice(address);
                if (activeDevice != null)
                    return activeDevice.Room;
            }

            return null;
        }

        /// <summary>
        /// Does nothing when the device is null or has no channel for groupId.
        /// </summary>
        public static void UpdateChannelName(IGallalixDevice device, byte groupId, string name)
        {
            if (device != null)
            {
                IGallalixChannel c = device.GetChannel(groupId);
                if (c != null)
                    c.UserName = name;
            }
        }

        /// <summary>
        /// Renames the device's channels from the config: each room with a groupId, each device
        /// node inside a room, then each scene, adding " (room)", " (device)" or " (scene)".
        /// Newlines become spaces, so a room "Living\nRoom" with groupId "3" names channel 3
        /// "Living Room (room)". Later writes to the same groupId replace earlier ones, and a
        /// non-numeric groupId makes int.Parse throw.
        /// </summary>
        public static void UpdateChannelNames(IGallalixDevice device, TouchLincConfig config)
        {
            if (device != null && config != null)
            {
                // rooms and devices
                foreach (XmlNode room in config.Rooms)
                {
                    if (room.Attributes["groupId"] != null)
                    {
                        // Inside this branch the room's "name" attribute is read without a null
                        // check, so a room with a groupId must also have a name.
                        int groupId = int.Parse(room.Attributes["groupId"].Value);
                        IGallalixChannel c = device.GetChannel(groupId);
                        if (c != null)
                            c.UserName = string.Format("{0} (room)", room.Attributes["name"].Value.Replace("\n", " "));
                    }

                    foreach (XmlNode child in room.ChildNodes)
                    {
                        if (child.Name == "device" && child.Attributes["groupId"] != null)
                        {
                            int childGroupId = int.Parse(child.Attributes["groupId"].Value);
                            IGallalixChannel c = device.GetChannel(childGroupId);

                            if (c != null && child.Attributes["name"] != null)
                                c.UserName = string.Format("{0} (device)", child.Attributes["name"].Value.Replace("\n", " "));
                        }
                    }

                }

                // scenes
                foreach (XmlNode scene in config.Scenes)
                {
                    // A scene must have a groupId attribute, because it is parsed without a null
                    // check, while its name is checked before use.
                    int groupId = int.Parse(scene.Attributes["groupId"].Value);
                    IGallalixChannel c = device.GetChannel(groupId);
                    if (c != null && scene.Attributes["name"] != null)
                        c.UserName = string.Format("{0} (scene)", scene.Attributes["name"].Value.Replace("\n", " "));
                }
            }
        }

        #region USB Drive

        /// <summary>
        /// Finds the drive letter of the connected drive whose model and
        /// signature match DRIVEMODEL and DRIVESIGNATURE.
        /// </summary>
        public static string FindDriveLetter()
        {
            // WMI path: matching Win32_DiskDrive, its Win32_DiskPartition entries, then their
            // Win32_LogicalDisk entries. The first logical disk found is returned as its Name plus
            // a backslash, for example "E:\".
            try
            {
                ManagementClass mgmtClass = new ManagementClass("Win32_Diskdrive");
                if (mgmtClass != null)
                {
                    ManagementObjectCollection instances = mgmtClass.GetInstances();
                    if (instances != null)
                    {
                        foreach (ManagementObject disk in instances)
                        {
                            // An error while reading one disk is swallowed and the scan moves on
                            // to the next disk; an error outside this block makes the method
                            // return null.
                            try
                            {
                                if (Convert.ToString(disk["Model"]) == DRIVEMODEL && Convert.ToString(disk["Signature"]) == DRIVESIGNATURE)
                                {
                                    ManagementObjectCollection related = disk.GetRelated("Win32_DiskPartition");
                                    if (related != null)
                                    {
                                        foreach (ManagementObject partition in related)
                                        {
                                            ManagementObjectCollection related1 = partition.GetRelated("Win32_LogicalDisk");
                                            if (related1 != null)
                                            {
                                                foreach (ManagementObject removableDisk in related1)
                                                {
                                                    // COLUMN_NAME equals "Name", which is also the WMI
                                                    // property that holds the logical disk's drive name.
                                                    return String.Format(@"{0}\", removableDisk[COLUMN_NAME]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
            // Reached when no matching disk, partition or logical disk is found, or when WMI
            // access fails.
            return null;
        }

        #endregion

        #region RBDeviceSubTypeService methods

        /// <summary>
        /// Parses the sub-type name first, so an unknown name gives None and group id 0.
        /// </summary>
        public static int GetResponderGroupId(string deviceSubType)
        {
            DeviceSubType subType = GetDeviceSubType(deviceSubType);
            return GetResponderGroupId(subType);
        }

        /// <summary>
        /// FanLincLight maps to group 1, FanLincMotor to group 2 and every other sub-type to 0;
        /// GetDeviceSubTypeKeyForGrid(int) reverses the first two.
        /// </summary>
        public static int GetResponderGroupId(DeviceSubType deviceSubType)
        {
            switch (deviceSubType)
            {
                case DeviceSubType.FanLincLight:
                    return 0x01;
                case DeviceSubType.FanLincMotor:
                    return 0x02;
                default:
                    return 0x00;
            }
        }

        public static DeviceSubType GetDeviceSubType(string value)
        {
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings, so "5"
                // becomes (DeviceSubType)5 even if no member has that value.
                return (DeviceSubType)Enum.Parse(typeof(DeviceSubType), value);
            }
            catch (ArgumentException)
            {
                // ArgumentNullException derives from ArgumentException, so a null value also lands
                // here and returns None.
                return DeviceSubType.None;
            }
        }

        /// <summary>
        /// Group ids other than 1 and 2, including 0, give null, so those rows get no sub-type key.
        /// </summary>
        public static string GetDeviceSubTypeKeyForGrid(int responderGroupId)
        {
            switch (responderGroupId)
            {
                case 0x01:
                    return DeviceSubType.FanLincLight.ToString();
                case 0x02:
                    return DeviceSubType.FanLincMotor.ToString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// None gives null; every other value, named or not, gives its ToString text.
        /// </summary>
        public static string GetDeviceSubTypeKeyForGrid(DeviceSubType deviceSubType)
        {
            if (deviceSubType != DeviceSubType.None)
                return deviceSubType.ToString();

            return null;
        }

        #endregion

        /// <summary>
        /// True only for text that Int32.TryParse accepts; decimals and values beyond the int range
        /// give false.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            int num = 0;
            return Int32.TryParse(value, out num);
        }

    }

    /// <summary>
    /// Pairs a display text with a value string, both settable after construction.
    /// </summary>
    public class Onlevel
    {
        private string _text;
        private string _value;

        public string Text
        {
            get { return _text; }
            set { _text = value;  }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public Onlevel(string text, string value)
        {
            this.Text = text;
            this.Value = value;
        }
    }

    /// <summary>
    /// Grid header cell that always shows and paints its arrow. ThemeEffectiveType reports
    /// GridHeaderCellElement, so the cell takes the standard header theme instead of needing its
    /// own.
    /// </summary>
    public class ArrowHeaderCell : GridHeaderCellElement { 

            private Telerik.WinControls.ArrowDirection Direction;

            public Telerik.WinControls.ArrowDirection ArrowDirection
            {
                get
                {
                    return Direction;
                }
                set
                {
                    // UpdateInfo runs only when the direction actually changes, so assigning the
                    // current direction does not repaint.
                    if (Direction != value)
                    {
                        Direction = value;
                        UpdateInfo();
                    }
                }
            }

            public ArrowHeaderCell(GridViewColumn column, GridRowElement row) : base(column, row)
            {
                // Sets the field directly, so the constructor does not call UpdateInfo.
                Direction = Telerik.WinControls.ArrowDirection.Down; 
            }

            protected override Type ThemeEffectiveType
            {
                get
                {
                    return typeof(GridHeaderCellElement);
                }
            }
            public override void UpdateInfo()
            { base.UpdateInfo();
                Arrow.Visibility = ElementVisibility.Visible;
                Arrow.Direction = ArrowDirection;
                Arrow.ShouldPaint = true;
                Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            }
    }
}
