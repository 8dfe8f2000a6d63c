using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.DeviceUIElements.TouchLinc;
using ZennoNor.Settings;
using ZennoNor.TouchLinc;
using Telerik.WinControls.UI;
using static ZennoNor.Tests.MeltaLiaTests;

namespace ZennoNor.Tests
{
    /// <summary>
    /// 003's controls that reach other machines, each against a stand-in on this machine: a camera
    /// and the update list on Python's http.server, the iTach's beacon and command port and the
    /// TouchLinc's upload port from stubs/Hosts, the TouchLinc itself (70.00.01) on the gateway
    /// stand-in's network. The stand-ins are started here and stopped afterwards.
    /// </summary>
    [Collection("Core")]
    public class CameraITachTouchLincTests
    {
        readonly CoreFixture f;

        public CameraITachTouchLincTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// A stand-in's process, stopped on Dispose: its input is closed (the receiver stops then),
        /// else it is killed.
        /// </summary>
        class Host : IDisposable
        {
            public readonly Process Process;

            public Host(params string[] args)
            {
                Process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Join(" ", args))
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            }

            public void Dispose()
            {
                Process.StandardInput.Close();
                if (!Process.WaitForExit(1000))
                    Process.Kill();
                Process.Dispose();
            }
        }

        static string Stub(string name)
        {
            return Path.Combine(TestEnvironment.RepoRoot, "stubs", "Hosts", name);
        }

        /// <summary>
        /// The receiver on the port, storing what arrives in a new folder; stopped by Dispose.
        /// </summary>
        static Host Receiver(int port, out string folder)
        {
            folder = Directory.CreateDirectory(Path.Combine(TestEnvironment.DataDir, "received-" + port + "-" + Guid.NewGuid().ToString("N"))).FullName;
            Host receiver = new Host(Stub("receiver.py"), port.ToString(), folder);
            Assert.Equal("ready", receiver.Process.StandardOutput.ReadLine());
            return receiver;
        }

        /// <summary>
        /// http.server on a free port serving the folder; its log (one line a request) is kept.
        /// </summary>
        static Host WebServer(string folder, out int port, StringBuilder log)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host server = new Host("-m http.server --bind 127.0.0.1 --directory", folder, port.ToString());
            server.Process.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            server.Process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(100))
                try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { }
            return server;
        }

        static bool Logged(StringBuilder log, string request)
        {
            lock (log)
                return log.ToString().Contains(request);
        }

        internal static void WaitFor(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done(), what);
        }

        /// <summary>
        /// A modal dialog the test answers as the user would, once it is open.
        /// </summary>
        internal static Timer Answer(string dialogType, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(o => o.GetType().Name == dialogType).ToList())
                    answer(open);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The address the user enters answers with a page, not an image, so the models of
        /// the data folder's Cameras.xml are tried there; the model found (chosen in its dialog)
        /// gives the image address and the pan/tilt/zoom commands, which the page's boxes show (a
        /// camera without a refresh time of its own takes a valid one). The image is shown, and the
        /// commands reach the camera, the stop after the model's delay.
        /// </summary>
        [Fact]
        public void CameraFindsItsModelShowsTheImageAndSendsPanTiltZoom()
        {
            string web = Directory.CreateDirectory(Path.Combine(TestEnvironment.DataDir, "camera")).FullName;
            using (var snapshot = new Bitmap(64, 48))
                snapshot.Save(Path.Combine(web, "snapshot.jpg"), ImageFormat.Jpeg);
            var log = new StringBuilder();
            int port;
            var camera = new Camera();
            DevicePropertiesBase page = MeltaLiaManager.Instance[camera].GetDevicePropertiesUI();
            page.SetDevice(camera);
            using (Host server = WebServer(web, out port, log))
            using (Timer choose = Answer("ChooseCameraDialog", dialog => dialog.AcceptButton.PerformClick()))
            using (Form form = Show(page))
            {
                TextBox url = Find<TextBox>(page, "urlTextBox");
                url.Text = "127.0.0.1:" + port + "/";
                url.DataBindings["Text"].WriteValue();
                WebMotionImage image = Find<WebMotionImage>(page, "webMotionImage");
                WaitFor(() => image.Image != null, "the camera's image");
                Assert.Equal(new Size(64, 48), image.Image.Size);
                Assert.Equal("Network camera", camera.Model);
                Assert.Equal("http://127.0.0.1:" + port + "/snapshot.jpg", camera.Url);
                Assert.Equal(new[] { camera.Url, "/ptz?move=left" }, new[] { url.Text, Find<TextBox>(page, "panLeftTextBox").Text });

                image.PanLeft();
                WaitFor(() => Logged(log, "GET /ptz?move=left "), "pan left");
                image.TiltUp();
                WaitFor(() => Logged(log, "GET /ptz?move=up "), "tilt up");
                image.ZoomIn();
                image.StopMoving();
                WaitFor(() => Logged(log, "GET /ptz?move=stop "), "stop");
                Assert.True(Logged(log, "GET /ptz?zoom=in "));
                page.Dispose();
            }
        }

        /// <summary>
        /// The finder lists the unit whose beacon arrives on its multicast group, and the
        /// one picked gives the iTach its address; the iTach list goes to the data folder's file and
        /// comes back from it, and a script's Send IR action reaches the iTach read back, through its
        /// command port.
        /// </summary>
        [Fact]
        public void ITachFoundByItsBeaconIsKeptInTheListAndSendsIR()
        {
            var iTach = new ITach { ID = 7 };
            GenericDeviceManager.ITachs.Add(iTach);
            DevicePropertiesBase page = MeltaLiaManager.Instance[iTach].GetDevicePropertiesUI();
            page.SetDevice(iTach);
            using (Form form = Show(page))
            {
                Find<Button>(page, "btnFindiTach").PerformClick();
                Form finder = Application.OpenForms.OfType<ITachFinder>().Single();
                ListView units = Find<ListView>(finder, "listviewItachs");
                using (new Host(Stub("beacon.py"), "127.0.0.1", "000C1E0000AA", "30"))
                    WaitFor(() => units.Items.Count > 0, "a beacon");
                Assert.Equal(new[] { "iTach", "127.0.0.1", "000C1E0000AA" }, units.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                units.Items[0].Selected = true;
                Find<Button>(finder, "btnClose").PerformClick();
                Assert.Equal("127.0.0.1", iTach.IpAddress);
            }

            Assert.True(new ITachList().SaveData());
            Assert.True(new ITachList().LoadData());
            ITach saved = GenericDeviceManager.ITachs.Single();
            Assert.NotSame(iTach, saved);
            Assert.Equal("127.0.0.1", saved.IpAddress);

            string folder;
            var action = (SendIRAction)ScriptingItemDescriptor.Get("SendIR").CreateItem(((IScriptingNode)saved).SourceID);
            action._irCode = "sendir,1:1,1,38000,1,1,32,32,64,32";
            using (Receiver(ITach.CommandPort, out folder))
            {
                Assert.True(ScriptManager.Instance.GetNode(action.SourceID).PerformAction(action));
                WaitFor(() => File.Exists(Path.Combine(folder, "1")), "the IR code");
            }
            Assert.Equal(action._irCode + "\r", File.ReadAllText(Path.Combine(folder, "1")));
            GenericDeviceManager.ITachs.Clear();
        }

        /// <summary>
        /// A room added on the TouchLinc's page is written to its settings and names its
        /// group's channel, not the TouchLinc; Save &amp; Sync
        /// learns the TouchLinc's address from the TouchLinc (its answer to 2E/01) and sends the
        /// upload file there, then the link-database file; the update list comes from the address
        /// the settings give.
        /// </summary>
        [Fact]
        public void TouchLincSyncSendsItsConfigurationAndLinkDatabaseToTheAddressItReports()
        {
            string address = "70.00.01";
            f.Core.QueueBackgroundTask(new AutoCreateDeviceTask(GallalixAddress.FromString(address)), TaskPriority.High);
            f.WaitForTasks();
            IGallalixDevice touchLinc = f.Device(address);
            Assert.IsType<TouchLinc01>(touchLinc);
            File.WriteAllText(Common.GetTouchLincDBFilePath(address), "<database device=\"70.00.01\" />");

            string folder;
            DevicePropertiesBase page = MeltaLiaManager.Instance[touchLinc].GetDevicePropertiesUI();
            page.SetDevice(touchLinc);
            using (Receiver(TouchLincUpdater.TOUCHLINC_PORT, out folder))
            using (Timer ok = Answer("UploadFormWifi", dialog => { if (Find<Button>(dialog, "btnCancel").Text == "OK") Find<Button>(dialog, "btnCancel").PerformClick(); }))
            using (Form form = Show(page))
            {
                Find<RadPageView>(page, "radPageView1").SelectedPage = Find<RadPageViewPage>(page, "radPageViewPage_Rooms");
                DataGridView rooms = Find<RadGridView>(page, "radGridView_Rooms");
                Application.DoEvents();
                rooms.Focus();
                rooms.CurrentCell = rooms.Rows[rooms.NewRowIndex].Cells["Name"];
                rooms.BeginEdit(false);
                rooms.EditingControl.Text = "Kitchen";
                rooms.EndEdit();
                rooms.CurrentCell = rooms.Rows[rooms.NewRowIndex].Cells["Name"];
                Application.DoEvents();
                Assert.Contains("name=\"Kitchen\"", File.ReadAllText(Common.GetSettingsFilePath(address)));
                Assert.Equal(new[] { "TouchLinc", "Kitchen (room)" }, new[] { touchLinc.DisplayName, touchLinc.GetChannel(1).DisplayName });

                Find<Button>(page, "btnWifiUpload").PerformClick();
                page.Dispose();
                WaitFor(() => File.Exists(Path.Combine(folder, "2")), "the configuration and the link database");
            }
            byte[] upload = File.ReadAllBytes(Common.GetUploadFilePath(address));
            Assert.Contains("name=\"Kitchen\"", Encoding.UTF8.GetString(upload));
            Assert.Equal(new byte[] { (byte)RequestType.SaveConfig }.Concat(upload), File.ReadAllBytes(Path.Combine(folder, "1")));
            Assert.Equal(new byte[] { (byte)RequestType.SaveDB }.Concat(File.ReadAllBytes(Common.GetTouchLincDBFilePath(address))), File.ReadAllBytes(Path.Combine(folder, "2")));

            // a room's device that is no longer active gets no row, and the device after it keeps its own
            File.WriteAllText(Common.GetSettingsFilePath(address), "<config><rooms><room id=\"1\" name=\"Hall\" icon=\"icn-rm-generic\" order=\"1\"><device id=\"99.00.09\" /><device id=\"50.00.01\" /></room></rooms>"
                + "<devices><device id=\"99.00.09\" icon=\"icn-dvc-generic\" /><device id=\"50.00.01\" icon=\"icn-dvc-lamp\" /></devices></config>");
            f.Active("50.00.01");
            page = MeltaLiaManager.Instance[touchLinc].GetDevicePropertiesUI();
            using (Answer("MessageBoxForm", box => box.DialogResult = DialogResult.OK))
            {
                page.SetDevice(touchLinc);
                using (Show(page))
                    Assert.Equal(new object[] { "50.00.01" }, Find<RadGridView>(page, "radGridView_Devices").Rows.Select(r => r.Tag));
            }
            Assert.True(f.Core.DeactivateDevice(touchLinc.Address, false).Success);

            string web = Directory.CreateDirectory(Path.Combine(TestEnvironment.DataDir, "updates")).FullName;
            var log = new StringBuilder();
            int port;
            TouchLincUpdater updater;
            string zip;
            using (WebServer(web, out port, log))
            {
                zip = "http://127.0.0.1:" + port + "/TouchLinc.zip";
                File.WriteAllText(Path.Combine(web, "updates.xml"), "<updateinfo><touchlinc><revision version=\"2.5\"><download uri=\"" + zip + "\" /></revision></touchlinc></updateinfo>");
                ISettingNode settings = SLSettings.GetNodeAt("touchlinc", true);
                settings.SetStringValue("updatesUrl", "http://127.0.0.1:" + port + "/updates.xml");
                updater = new TouchLincUpdater();
                settings.RemoveAllChildren();
            }
            Assert.Equal(2.5f, updater.NewVersion);
            Assert.Equal(zip, updater.NewUpdateFileLocation);
        }
    }
}
