/*
 * Checks the logging layer built on log4net. The tests cover the extra Notice level, the mapping
 * between level descriptions and log4net levels, and two bindable appenders that keep the newest
 * few events for a UI list. Appenders are attached to the root logger of the shared repository, so
 * each test takes its own appenders off again in a finally block. The view tests run under an
 * inline synchronization context, so events posted to the UI are in the list before the asserts.
 */
using System;
using System.Linq;
using System.Threading;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;
using ZennoNor.Logging;

namespace ZennoNor.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void ExtraLevelReachesAppender()
        {
            var memory = new MemoryAppender();
            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            // The root level is opened to All so that Notice is not filtered out, and Configured
            // is set so the repository delivers events.
            hierarchy.Root.Level = Level.All;
            hierarchy.Root.AddAppender(memory);
            hierarchy.Configured = true;
            try
            {
                // This LogManager is the project's own, whose ILog adds NoticeFormat; its events
                // still reach log4net's root appender.
                ILog log = LogManager.GetLogger("AppLog");
                log.NoticeFormat("device {0}", "11.22.33");
                LoggingEvent e = Assert.Single(memory.GetEvents());
                Assert.Equal(Level.Notice, e.Level);
                Assert.Equal("device 11.22.33", e.RenderedMessage);
            }
            finally { hierarchy.Root.RemoveAppender(memory); }
        }

        [Fact]
        public void LevelDescriptionsFollowOrderAndLevel()
        {
            // Order 5 converts to Notice, and Notice converts back to the very same description
            // object.
            LogLevelDescription notice = 5;
            Assert.Equal(Level.Notice, notice.Level);
            Assert.Same(notice, (LogLevelDescription)Level.Notice);
            // An order with no description and a log4net level with no description both give null.
            Assert.Null((LogLevelDescription)13);
            Assert.Null((LogLevelDescription)Level.All);
        }

        /// <summary>
        /// Posts run at once on the calling thread, standing in for the UI thread's message loop.
        /// </summary>
        class InlineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { d(state); }
        }

        /// <summary>
        /// Runs body with the inline context as the UI thread's, then takes the views off the
        /// root logger again.
        /// </summary>
        static void Live(Action body, params IAppender[] views)
        {
            // The old context is restored in finally, so a failing test does not leave the inline
            // context on the thread.
            SynchronizationContext old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            try { body(); }
            finally
            {
                foreach (IAppender view in views)
                    ((Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(view);
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        [Fact]
        public void LiveViewShowsNewestEventsFromItsLevelUp()
        {
            // Keeps at most three events.
            var view = new BindableAppender(3);
            Live(() =>
            {
                view.Configure();
                // The minimum level is taken from the description with order 6.
                view.MinLogLevel = ((LogLevelDescription)6).Level;
                view.AttachUI();
                ILog log = LogManager.GetLogger("AppLog");
                log.Info("info"); log.Warn("w1"); log.Notice("notice"); log.Error("e1"); log.Alert("a1"); log.Warn("w2");
                // Newest first and capped at three, so info, w1 and notice fall outside what the
                // view shows.
                Assert.Equal(new[] { "w2", "a1", "e1" }, view.Cast<LoggingEvent>().Select(e => e.RenderedMessage));
            }, view);
        }

        [Fact]
        public void DeviceViewSplitsUflogEntriesNewestFirst()
        {
            var view = new BindableAppenderEx(3);
            Live(() =>
            {
                view.Configure();
                view.AttachUI();
                LogManager.GetLogger("uflog").Info("Hall,Lamp,7,Lights,On");
                // Only two of the three entries appear, so the entry logged through the child
                // logger is not taken by this view.
                LogManager.GetLogger("uflog.child").Info("Den,Fan,8,Fans,Off");
                LogManager.GetLogger("uflog").Info("Porch,Light,9,Main,Off");
                var newest = (LoggingEventEx)view[0];
                Assert.Equal(2, view.Count);
                // Each uflog message is split at its commas into room, device name, device ID,
                // group and command.
                Assert.Equal(new[] { "Porch", "Light", "9", "Main", "Off" }, new[] { newest.Room, newest.DeviceName, newest.DeviceID, newest.Group, newest.Command });
                Assert.Equal("Hall", ((LoggingEventEx)view[1]).Room);
            }, view);
        }

        [Fact]
        public void ClearedViewsShowNoOldEntries()
        {
            var view = new BindableAppender(2);
            var devices = new BindableAppenderEx(2);
            Live(() =>
            {
                view.Configure(); view.AttachUI();
                devices.Configure(); devices.AttachUI();
                LogManager.GetLogger("uflog").Info("Hall,Lamp,7,Lights,On");
                LogManager.GetLogger("uflog").Info("Den,Fan,8,Fans,Off");
                view.Clear();
                devices.Clear();
                // After Clear, index 0 gives null rather than throwing, and both views are empty.
                Assert.Null(view[0]);
                Assert.Empty(view);
                Assert.Null(devices[0]);
                Assert.Empty(devices);
            }, view, devices);
        }
    }
}
