/*
 * Adapts the application's ILogger interface to NLog by passing each call to a single NLog logger
 * at the matching level.
 */
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations
{
    public class NLogger : ILogger
    {
        private readonly NLog.Logger _logger;

        public NLogger()
        {
            // GetCurrentClassLogger names the logger after this class, so every message is
            // recorded under this one logger name, whichever service made the call.
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        public void Debug(string message)
        {
            _logger.Debug(message);
        }
        public void Debug(object message)
        {
            _logger.Debug(message);
        }

        public void Error(string message, Exception exception)
        {
            _logger.Error(message, exception);
        }

        public void Error(Exception exception)
        {
            _logger.Error(exception);
        }

        public void Fatal(string message, Exception exception)
        {
            _logger.Fatal(message, exception);
        }

        public void Fatal(Exception exception)
        {
            _logger.Fatal(exception);
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Trace(string message)
        {
            _logger.Trace(message);
        }

        public void Warning(string message)
        {
            // The interface's Warning maps to NLog's Warn level.
            _logger.Warn(message);
        }
    }
}
