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
            hierarchy.Root.Level = Level.All;
            hierarchy.Root.AddAppender(memory);
            hierarchy.Configured = true;
            try
            {
                ILog log = LogManager.GetLogger("AppLog");
                log.NoticeFormat("device {0}", "11.22.33");
                LoggingEvent e = Assert.Single(memory.GetEvents());
                Assert.Equal(Level.Notice, e.Level);
                Assert.Equal("device 11.22.33", e.RenderedMessage);
            }
            finally { hierarchy.Root.RemoveAppender(memory); }
        }
    }
}
