/*
 * Locates TouchLinc image files in folders beside the running assembly and maps user-given room
 * and device names to icon names. The GetAll methods list icon paths in the Icons folder by
 * file-name prefix, while GetIconBytes and GetIconImage load one icon by bare name, appending
 * .png. The nested SceneIcon, RoomIcon and DeviceIcon classes hold icon names as public constants,
 * and each GetKeywordsPattern maps one constant to a regex of keywords. The GetIconFileFromName
 * methods of RoomIcon and DeviceIcon walk their own public fields through reflection, test each
 * pattern against a name, and fall back to their Generic constant.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZennoNor.TouchLinc
{
    public class TouchLincIcons
    {
        /// <summary>
        /// Both folders are computed once, when the type is first used, from the executing
        /// assembly's directory with backslash separators; the trailing backslash lets callers
        /// append a bare file name.
        /// </summary>
        private static string IMAGE_FOLDER = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\TouchLinc\";
        /// <summary>
        /// Every icon listing and lookup in this class reads from this folder, which sits inside
        /// the TouchLinc image folder.
        /// </summary>
        private static string ICONS_FOLDER = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\TouchLinc\Icons\";
 
        public static string PlusImage
        {
            get {
                // No existence check is made: the path is returned even when plus.png is absent.
                return IMAGE_FOLDER + "plus.png";
            }
        }

        public static string MinusImage
        {
            get
            {
                return IMAGE_FOLDER + "minus.png";
            }
        }

        /// <summary>
        /// Return the file names of all icons in Icons folder
        /// </summary>
        public static string[] GetAllIcons()
        {
            // A missing Icons folder yields an empty array rather than an exception.
            List<string> list = new List<string>();
            if (Directory.Exists(ICONS_FOLDER))
            {
                string strFile;
                // Directory.GetFiles returns full paths; the bare name is used only for the prefix
                // test, and the full path with extension goes into the list.
                foreach (string file in Directory.GetFiles(ICONS_FOLDER))
                {
                    strFile = Path.GetFileName(file);
                    // The "icn" prefix also covers the device, room and scene prefixes used by the
                    // three methods below, so this list contains all of theirs. The test is
                    // case-sensitive.
                    if (strFile.StartsWith("icn"))
                        list.Add(file);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Return the file names of all device icons in Icons folder
        /// </summary>
        public static string[] GetAllDeviceIcons()
        {
            List<string> list = new List<string>();
            if (Directory.Exists(ICONS_FOLDER))
            {
                string strFile;
                foreach (string file in Directory.GetFiles(ICONS_FOLDER))
                {
                    strFile = Path.GetFileName(file);
                    // Same scan as GetAllIcons, keeping only names beginning "icn-dvc", the prefix
                    // of every DeviceIcon constant, such as icn-dvc-lamp.png.
                    if (strFile.StartsWith("icn-dvc"))
                        list.Add(file);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Return the file names of all room icons in Icons folder
        /// </summary>
        public static string[] GetAllRoomIcons()
        {
            List<string> list = new List<string>();
            if (Directory.Exists(ICONS_FOLDER))
            {
                string strFile;
                foreach (string file in Directory.GetFiles(ICONS_FOLDER))
                {
                    strFile = Path.GetFileName(file);
                    // Keeps names beginning "icn-rm", the prefix of every RoomIcon constant, such
                    // as icn-rm-kitchen.png.
                    if (strFile.StartsWith("icn-rm"))
                        list.Add(file);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Return the file names of all scene icons in Icons folder
        /// </summary>
        public static string[] GetAllSceneIcons()
        {
            List<string> list = new List<string>();
            if (Directory.Exists(ICONS_FOLDER))
            {
                string strFile;
                foreach (string file in Directory.GetFiles(ICONS_FOLDER))
                {
                    strFile = Path.GetFileName(file);
                    // Keeps names beginning "icn-scn", the prefix of every SceneIcon constant.
                    if (strFile.StartsWith("icn-scn"))
                        list.Add(file);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Return an icon file binary data from file locate on user's hard drive
        /// </summary>
        public static byte[] GetIconBytesByFilePath(string filePath)
        {
            // The path is used exactly as given, unlike GetIconBytes, so full paths from the
            // GetAll methods fit here; a path that does not exist gives null rather than an
            // exception.
            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the file length so the whole icon comes back in one
                    // array.
                    byte[] data = new byte[fs.Length];
                    fs.Read(data, 0, data.Length);
                    return data;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Return an icon file binary data from TouchLinc Icons folder
        /// </summary>
        public static byte[] GetIconBytes(string fileName)
        {
            // fileName is a bare icon name without folder or extension, such as a constant from
            // the nested classes: DeviceIcon.Lamp gives the assembly folder plus
            // TouchLinc\Icons\icn-dvc-lamp.png. Passing a full path from the GetAll methods would
            // double the folder and extension.
            string filePath = ICONS_FOLDER + fileName + ".png";
            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] data = new byte[fs.Length];
                    fs.Read(data, 0, data.Length);
                    return data;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Return an icon image from TouchLinc Icons folder
        /// </summary>
        public static System.Drawing.Image GetIconImage(string fileName)
        {
            // A null from GetIconBytes, meaning no such file, passes through as a null image.
            byte[] data = GetIconBytes(fileName);
            if (data != null)
            {
                // The stream is left open because Image.FromStream needs its source stream for the
                // whole life of the image; bytes that are not a readable image make FromStream
                // throw.
                System.IO.MemoryStream ms = new MemoryStream(data);
                System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                return image;
            }
            return null;
        }

        /// <summary>
        /// Holds the same value as DeviceIcon.Generic, reachable from the outer class.
        /// </summary>
        public static string GENERIC_ICON_NAME = "icn-dvc-generic";
        /// <summary>
        /// Holds scene icon names and their keyword patterns, without the reflection-based name
        /// search that RoomIcon and DeviceIcon have.
        /// </summary>
        public class SceneIcon
        {
            public static string GetKeywordsPattern(string sceneFileName)
            {
                // Party2 and Generic have no case, so they return null and carry no keywords.
                // Patterns are unanchored substrings: "sun" also matches "Sunday".
                switch (sceneFileName)
                { 
                    case Windy:
                        return "wind";
                    case Warm:
                        return "warm";
                    case Vacation:
                        return "vacation";
                    case Sunny:
                        return "sun";
                    case Snow:
                        return "snow";
                    case Rainy:
                        return "rain";
                    case Pool:
                        return "pool";
                    case Party:
                        return "party";
                    case Night:
                        return "night";
                    case Movie:
                        return "movie";
                    case Home:
                        return "home";
                    case Genericweather:
                        return "weather";
                    case Dining:
                        // Either alternative matches, so "Dinner time" and "Dining out" both fit.
                        return "dinner|dining";
                    case Day:
                        return "day";
                    case Cold:
                        return "cold";
                    case Cloudy:
                        return "cloud";
                    case Away:
                        return "away"; 
                    default:
                        return null;
                }
            }

            public const string Windy = "icn-scn-windy";
            public const string Warm = "icn-scn-warm";
            public const string Vacation = "icn-scn-vacation";
            public const string Sunny = "icn-scn-sunny";
            public const string Snow = "icn-scn-snow";
            public const string Rainy = "icn-scn-rainy";
            public const string Pool = "icn-scn-pool";
            public const string Party2 = "icn-scn-party2";
            public const string Party = "icn-scn-party";
            public const string Night = "icn-scn-night";
            public const string Movie = "icn-scn-movie";
            public const string Home = "icn-scn-home";
            public const string Genericweather = "icn-scn-genericweather";
            public const string Generic = "icn-scn-generic";
            public const string Dining = "icn-scn-dining";
            public const string Day = "icn-scn-day";
            public const string Cold = "icn-scn-cold";
            public const string Cloudy = "icn-scn-cloudy";
            public const string Away = "icn-scn-away";
        }

        public class RoomIcon
        {
            /// <summary>
            /// Returns a regex fragment for a room icon name, or null when there are no keywords,
            /// as for Generic. The fragments are unanchored, except that the BedRoom fragment
            /// skips names containing "master".
            /// </summary>
            public static string GetKeywordsPattern(string roomFileName)
            {
                switch (roomFileName)
                {
                    case LivingRoom:
                        return "living";
                    case Kitchen:
                        // Alternation lets several words point to one icon: "Eating area" fits
                        // Kitchen.
                        return "food|kitchen|eating";
                    case Driveway:
                        return "drive";
                    case Garage:
                        // "car" is a bare substring, so "Carport" fits Garage as well.
                        return "garage|car";
                    case BedRoom:
                        // The lookahead rejects a name containing "master" anywhere, so "Master
                        // Bedroom" skips BedRoom and reaches MasterBedroom's "master", while
                        // "Guest bed" and "Sleeping loft" match here.
                        return "^(?!.*master).*(bed|sleep)";
                    case Patio:
                        return "patio";
                    case Pool:
                        return "swim|pool";
                    case BathRoom:
                        return "bath|bathroom|shower";
                    case Closet:
                        return "closet";
                    case Attic:
                        return "attic";
                    case Backyard:
                        // Unanchored, so both "Front yard" and "Backyard" give Backyard.
                        return "yard";
                    case Hallway:
                        return "hall";
                    case Jacuzzi:
                        return "jacuzzi";
                    case Laundry:
                        return "laundry";
                    case MasterBedroom:
                        return "master";
                    case Nursery:
                        return "nursery";
                    case Office:
                        return "office";
                    case Outside:
                        return "outside";
                    case Pantry:
                        return "pantry";
                    case Restroom:
                        return "restroom";
                    case Spa:
                        // Substring match: "Spare room" also gives Spa unless a field tested
                        // earlier matches.
                        return "spa";
                    default:
                        return null;
                }
            }
            /// <summary>
            /// Generic has no case in GetKeywordsPattern, so GetIconFileFromName skips it during
            /// the walk and uses it only as the fallback.
            /// </summary>
            public const string BathRoom = "icn-rm-bathroom";
            public const string Driveway = "icn-rm-driveway";
            public const string Garage = "icn-rm-garage";
            public const string BedRoom = "icn-rm-bedroom";
            public const string LivingRoom = "icn-rm-livingroom";
            public const string Patio = "icn-rm-patio";
            public const string Pool = "icn-rm-pool";
            public const string Kitchen = "icn-rm-kitchen";
            public const string Closet = "icn-rm-closet";
            public const string Attic = "icn-rm-attic";
            public const string Backyard = "icn-rm-backyard";
            public const string Generic = "icn-rm-genericroom";
            public const string Hallway = "icn-rm-hallway";
            public const string Jacuzzi = "icn-rm-jacuzzi";
            public const string Laundry = "icn-rm-laundry";
            public const string MasterBedroom = "icn-rm-masterbedroom";
            public const string Nursery = "icn-rm-nursery";
            public const string Office = "icn-rm-office";
            public const string Outside = "icn-rm-outside";
            public const string Pantry = "icn-rm-pantry";
            public const string Restroom = "icn-rm-restroom";
            public const string Spa = "icn-rm-spa";


            /// <summary>
            /// Walks the public fields in reflection order and returns the first icon whose pattern
            /// matches the name. If nothing matches, it returns Generic. The outcome depends on
            /// that order where patterns overlap. A null name throws inside Regex.IsMatch when a
            /// pattern exists.
            /// </summary>
            public static string GetIconFileFromName(string name)
            {
                // GetFields with no arguments returns the public fields, here only the constant
                // strings below.
                FieldInfo[] fis = typeof(RoomIcon).GetFields();
                string icon;
                foreach(FieldInfo fi in fis)
                {
                    // The constants are static, so GetValue needs no instance; each value is an
                    // icon name fed back into GetKeywordsPattern.
                    icon = fi.GetValue(null).ToString();
                    string pattern = GetKeywordsPattern(icon);
                    // Example: for "Master Bath", if the fields arrive in declaration order,
                    // BathRoom is tested first and "bath" matches, so BathRoom wins before
                    // MasterBedroom is reached.
                    if (pattern != null &&
                        Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase))
                    {
                        return icon;
                    }
                }

                // Example: "Den" matches no room pattern and gets icn-rm-genericroom.
                return Generic;
            }
        }

        /// <summary>
        /// Maps device names to icon names the same way RoomIcon does, with its own constants and
        /// patterns.
        /// </summary>
        public class DeviceIcon
        {
            public static string GetKeywordsPattern(string deviceFileName)
            {
                // Generic and Camera have no case and return null, so GetIconFileFromName never
                // returns Camera.
                switch (deviceFileName)
                {
                    case Bulb:
                        return "bulb";
                    case CFL:
                        return "cfl";
                    case Chandelier:
                        return "chandelier";
                    case Fan:
                        return "fan";
                    case Sconce:
                        return "sconce";
                    case Lamp:
                        return "lamp";
                    case Fountain:
                        return "fountain";
                    case DoorLock:
                        // "lock" is a substring match, so "Clock" also maps to DoorLock.
                        return "lock";
                    case FirePlace:
                        return "fire";
                    case IOLinc:
                        return "iolinc";
                    case Keypad8:
                        // Both digits are optional, so this matches any name containing "keypad".
                        // Keypad6 comes first in field order and skips names containing an 8, so
                        // those are left to this one.
                        return "8?.*keypad.*8?";
                    case Keypad6:
                        return "^(?!.*8).*keypad";
                    case Outletlinc:
                        return "outlet";
                    case Sprinkler:
                        return "sprinkler";
                    case Switch:
                        return "switch";
                    case Valve:
                        return "valve";
                    case PendantLight:
                        // IgnoreCase makes the mixed case irrelevant, so "pendantlight" matches;
                        // "Pendant light" with a space does not.
                        return "PendantLight";
                    case CanLight:
                        return "canlight";
                    case Heater:
                        return "heater";
                    case DoorBell:
                        return "doorbell";
                    case Pump:
                        return "pump";
                    case Register:
                        return "register";
                    case Torchiere:
                        return "torchiere";
                    case UsbPlm:
                        // Any name containing "usb", such as "USB modem", maps to UsbPlm.
                        return "usb";
                    case CeilingFan:
                        // The space is literal: "Ceiling Fan" matches and "CeilingFan" does not.
                        // In declaration order Fan is tested earlier, and its "fan" already
                        // matches "Ceiling Fan".
                        return "ceiling fan";
                    case ChristmasLight:
                        return "christmas light";
                    case ChristmasTree:
                        return "christmas tree";
                    case Email:
                        return "email";
                    case TimerLinc:
                        return "timerlinc";
                    default:
                        return null;
                }
            }

            public const string Bulb = "icn-dvc-bulb";
            public const string CFL = "icn-dvc-CFL";
            public const string Chandelier = "icn-dvc-chandelier";
            public const string Fan = "icn-dvc-fan";
            public const string Fountain = "icn-dvc-fountain";
            public const string Sconce = "icn-dvc-sconce";
            public const string Lamp = "icn-dvc-lamp";
            public const string Generic = "icn-dvc-generic";
            /// <summary>
            /// This value has no keyword pattern, so only direct use of the constant selects it.
            /// </summary>
            public const string Camera = "icn-dvc-ipcam";
            public const string DoorLock = "icn-dvc-doorlock";
            public const string FirePlace = "icn-dvc-fireplace";
            public const string IOLinc = "icn-dvc-iolinc";
            public const string Keypad6 = "icn-dvc-keypad6";
            public const string Keypad8 = "icn-dvc-keypad8";
            public const string Outletlinc = "icn-dvc-outletlinc";
            public const string Sprinkler = "icn-dvc-sprinkler";
            public const string Switch = "icn-dvc-switch";
            public const string Valve = "icn-dvc-valve";
            public const string PendantLight = "icn-dvc-pendantlight";
            public const string CanLight = "icn-dvc-canlight";
            public const string DoorBell = "icn-dvc-doorbell";
            public const string Heater = "icn-dvc-heater";
            public const string Pump = "icn-dvc-pump";
            public const string Register = "icn-dvc-register";
            public const string Torchiere = "icn-dvc-torchiere";
            public const string UsbPlm = "icn-dvc-usbplm";
            public const string CeilingFan = "icn-dvc-ceilingfan";
            public const string ChristmasLight = "icn-dvc-christmaslight";
            public const string ChristmasTree = "icn-dvc-christmastree";
            public const string Email = "icn-dvc-email";
            public const string TimerLinc = "icn-dvc-timerlinc";

            public static string GetIconFileFromName(string name)
            {
                // Same reflection walk as RoomIcon.GetIconFileFromName: the first matching pattern
                // wins. Example: for "Kitchen Lamp" in declaration order, Bulb, CFL, Chandelier,
                // Fan, Fountain and Sconce fail and Lamp matches, giving icn-dvc-lamp.
                FieldInfo[] fis = typeof(DeviceIcon).GetFields();
                string icon;
                foreach (FieldInfo fi in fis)
                {
                    icon = fi.GetValue(null).ToString();
                    string pattern = GetKeywordsPattern(icon);
                    // As in RoomIcon, a null name throws from Regex.IsMatch as soon as a field
                    // with a pattern is tested.
                    if (pattern != null && 
                        Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase))
                    {                         
                        return icon;
                    }
                }
                // Reached for an empty name or one with no keyword, such as "Thermostat".
                return Generic;
            }
        }
    }
}
