/*
 * Runs the built scene converter on generated settings files and checks its three answers. Answer
 * "b" writes a CSV of controller and responder links and leaves the settings untouched. Answer "a"
 * backs the settings up and rewrites them with scene elements, and answer "c" then leaves that
 * rewritten file as it is. Device builds each device's XML with its link records, and Convert
 * writes the settings file with gateway 11.11.11 and feeds the chosen key to the program's
 * standard input. Scenes reads one attribute of every scene back with XPath.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace ZennoNor.Tests
{
    public class SceneConverterTests
    {
        /// <summary>
        /// A device with its link records, each given as "address group recordControl data3".
        /// </summary>
        static string Device(string iid, string name, string driver, params string[] links)
        {
            // Each link string is split on single spaces, so it must hold exactly four fields, in
            // the order address, group, recordControl, data3. data1 and data2 are always 255 and
            // 31, and those two numbers are the on-level and ramp-rate columns the CSV test
            // expects.
            string records = string.Concat(links.Select(l => l.Split(' ')).Select(f =>
                "<record><device address='" + f[0] + "' group='" + f[1] + "' recordControl='" + f[2]
                + "' data1='255' data2='31' data3='" + f[3] + "'/></record>"));
            return "<device insteonID='" + iid + "' displayName='" + name + "' driver='" + driver + "'><database>" + records + "</database></device>";
        }

        /// <summary>
        /// Writes a settings file with gateway 11.11.11 and the devices into a new folder, runs the
        /// converter there answering key, and returns the folder.
        /// </summary>
        static string Convert(string key, params string[] devices)
        {
            string dir = LauncherTests.TempDir();
            File.WriteAllText(Path.Combine(dir, "HouseLinc.settings.xml"), "<insteon><active_gateways><gateway insteonID='11.11.11'/></active_gateways><active_devices>"
                + string.Concat(devices) + "</active_devices></insteon>");
            // The key and a newline are the converter's only input, and a nonzero exit code fails
            // the test before any output is checked.
            Assert.Equal(0, LauncherTests.RunBuilt("SceneConverter.exe", dir, key + "\n").ExitCode);
            return dir;
        }

        static string[] Scenes(string dir, string attribute)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "HouseLinc.settings.xml"));
            // Scenes come back in document order, and the array comparisons below rely on that
            // order.
            return doc.SelectNodes("//insteon/scenes/scene").Cast<XmlElement>().Select(s => s.GetAttribute(attribute)).ToArray();
        }

        [Fact]
        public void WritesCsvOrScenesAndLeavesConvertedFileAlone()
        {
            // The switch holds a record for the lamp with recordControl 226, and the lamp holds
            // one for the switch with 162. The CSV expects exactly one row, with the switch as
            // controller and the lamp as responder.
            string[] devices = { Device("22.22.22", "Switch", "SwitchLinc", "33.33.33 1 226 0"), Device("33.33.33", "Lamp", "LampLinc", "22.22.22 1 162 1") };
            string dir = Convert("b", devices);
            string settings = Path.Combine(dir, "HouseLinc.settings.xml");
            string original = File.ReadAllText(settings);
            Assert.Equal(new[] { "ControllerId, ControllerRoom, ControllerName, ControllerGroup, ControllerGroupName, ResponderId, ResponderRoom, ResponderName, ResponderGroup, ResponderOnLevel, ResponderRampRate",
                "22.22.22, , Switch, 1, Button 1, 33.33.33, , Lamp, Button 1, 255, 31" }, File.ReadAllLines(Path.Combine(dir, "scenes.csv")));
            Assert.Equal(original, File.ReadAllText(settings));

            // A second run with "a" on the same folder copies the untouched settings to the
            // OLD-NOSCENES backup. It then rewrites the file with one scene, named after its
            // controller, button and address.
            Assert.Equal(0, LauncherTests.RunBuilt("SceneConverter.exe", dir, "a\n").ExitCode);
            Assert.Equal(original, File.ReadAllText(Path.Combine(dir, "HouseLinc.settings.OLD-NOSCENES.xml")));
            Assert.Equal(new[] { "ZZ - Switch - Button 1 - 22.22.22" }, Scenes(dir, "name"));

            string converted = File.ReadAllText(settings);
            // A third run with "c" must leave the already converted file byte for byte as it was.
            Assert.Equal(0, LauncherTests.RunBuilt("SceneConverter.exe", dir, "c\n").ExitCode);
            Assert.Equal(converted, File.ReadAllText(settings));
        }

        [Fact]
        public void GatewayControllersSmartLincButtonsAndHighData3MakePlainScenes()
        {
            // The five devices cover the cases in the test name: the gateway 11.11.11 as a
            // controller, the hub controlling group 16, keypad button 3, and a responder record on
            // the fan whose data3 is 250.
            string dir = Convert("a",
                Device("11.11.11", "PLM", "PLM", "33.33.33 1 226 0"),
                Device("99.99.99", "Hub", "SmartLinc", "33.33.33 16 226 0"),
                Device("44.44.44", "Keypad", "KeypadLinc", "55.55.55 3 226 0"),
                Device("33.33.33", "Lamp", "LampLinc", "11.11.11 1 162 1", "99.99.99 16 162 1"),
                Device("55.55.55", "Fan", "FanLinc", "44.44.44 3 162 250"));
            // Only the gateway's scene is named after its controller. The hub's and keypad's
            // scenes are named after their responders, with the button taken from the responder
            // record's data3: 1 for the lamp and 250 for the fan.
            Assert.Equal(new[] { "ZZ - PLM - Button 1 - 11.11.11", "ZZ - Lamp - Button 1 - 33.33.33", "ZZ - Fan - Button 250 - 55.55.55" }, Scenes(dir, "name"));
            // The second scene, the lamp's, keeps the hub as its original controller in its notes,
            // with group 16 shown as Button 16.
            Assert.Equal("Original Scene Controller: - Hub - Room 1, Button 16 - 99.99.99", Scenes(dir, "notes")[1]);
        }
    }
}
