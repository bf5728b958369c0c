/*
 * Points NLog's global configuration at an in-memory target and checks that NLogger.Warning writes
 * at NLog's Warn level with the message unchanged.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using NLog;
using NLog.Targets;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class NLoggerTests
    {
        [Fact]
        public void MessageReachesTheConfiguredTarget()
        {
            var target = new MemoryTarget { Layout = "${level}|${message}" };
            LogManager.Setup().LoadConfiguration(c => c.ForLogger().WriteTo(target));

            new NLogger().Warning("disk nearly full");

            Assert.Contains("Warn|disk nearly full", target.Logs);
        }
    }
}
