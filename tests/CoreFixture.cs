using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The core started once for all core tests, the way the main program starts it: the catalogue
    /// in the data folder (its assembly names made absolute, since the test host is not the
    /// program's folder), the settings file opened, the global settings loaded and the core
    /// initialised on the "gallalix" node. The gateway is the stand-in of stubs/Gateway.
    /// </summary>
    public class CoreFixture
    {
        public readonly IGallalixCore Core;
        public readonly List<CoreStatus> Statuses = new List<CoreStatus>();

        public CoreFixture()
        {
            string bin = Path.Combine(TestEnvironment.RepoRoot, "bin");
            var catalogue = new XmlDocument();
            catalogue.Load(Path.Combine(TestEnvironment.RepoRoot, "009_ZennoNorMain", "data", "Devices.xml"));
            foreach (XmlAttribute assembly in catalogue.SelectNodes("//@assembly | //@loaderAssembly"))
                assembly.Value = Path.Combine(bin, assembly.Value);
            catalogue.Save(Path.Combine(TestEnvironment.DataDir, "Devices.xml"));

            SLSettings.Open(SLSettings.GetDefaultSettingsFileName());
            GlobalSettings.Instance.LoadSettings(SLSettings.GetNodeAt("houselinc"));
            Core = GallalixCore.IGallalixCore;
            Core.OnCoreStatusChanged += (sender, e) => Statuses.Add(e.Status);
            Core.Initialize(SLSettings.GetNodeAt("gallalix"), true);
        }

        public IGallalixDevice Device(string address)
        {
            return Core.GetActiveDevice(GallalixAddress.FromString(address));
        }

        /// <summary>
        /// Waits until both task queues are empty and idle.
        /// </summary>
        public void WaitForTasks()
        {
            DateTime end = DateTime.Now.AddMinutes(2);
            Thread.Sleep(100);
            while ((Core.IsProcessingATask(TaskPriority.High) || Core.IsProcessingATask(TaskPriority.Normal)) && DateTime.Now < end)
                Thread.Sleep(50);
        }
    }

    [CollectionDefinition("Core")]
    public class CoreCollection : ICollectionFixture<CoreFixture>
    {
    }

    /// <summary>
    /// Runs the tests of a class in the order of their names, so the shared core goes from setup
    /// to shutdown.
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
