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
using ZennoNor.Main;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The core started once for all tests that need it, by the main program's own start
    /// (ZennoNor.Main.Startup), on the data folder holding the main program's catalogue (its
    /// assembly names made absolute, since the test host is not the program's folder). The
    /// gateway is the stand-in of stubs/Gateway, set up by the start from the catalogue.
    /// </summary>
    public class CoreFixture
    {
        public readonly IGallalixCore Core;
        public readonly List<CoreStatus> Statuses = new List<CoreStatus>();

        public CoreFixture()
        {
            // The catalogue files of the main program, with their assembly names made absolute.
            string data = Path.Combine(TestEnvironment.RepoRoot, "009_ZennoNorMain", "data");
            string bin = Path.Combine(TestEnvironment.RepoRoot, "bin");
            foreach (string file in Directory.GetFiles(data, "*.xml", SearchOption.AllDirectories))
            {
                var catalogue = new XmlDocument();
                catalogue.Load(file);
                foreach (XmlAttribute assembly in catalogue.SelectNodes("//@assembly | //@loaderAssembly"))
                    assembly.Value = Path.Combine(bin, assembly.Value);
                string copy = Path.Combine(TestEnvironment.DataDir, file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                catalogue.Save(copy);
            }

            Core = GallalixCore.IGallalixCore;
            Core.OnCoreStatusChanged += (sender, e) => Statuses.Add(e.Status);
            Assert.Same(Core, Startup.Start());
        }

        public IGallalixDevice Device(string address)
        {
            return Core.GetActiveDevice(GallalixAddress.FromString(address));
        }

        /// <summary>
        /// The device at the address, created from its replies and activated the first time.
        /// </summary>
        public IGallalixDevice Active(string address)
        {
            if (Device(address) == null)
            {
                Assert.True(Core.ActivateDevice(Core.CreateDevice(GallalixAddress.FromString(address)).Device).Success);
                WaitForTasks();
            }
            return Device(address);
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
    /// Runs the "Core" collection first, so the other tests find the program's settings open, as
    /// the main program's start left them; the rest keep the order they come in.
    /// </summary>
    public class CoreFirstOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == "Core" ? 0 : 1);
        }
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
