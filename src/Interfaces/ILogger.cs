/*
 * Declares the logging levels from Trace to Fatal. Error and Fatal accept an exception with or
 * without a message. NLogger implements it.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces
{
    public interface ILogger
    {
        void Debug(string message);
        void Debug(object message);
        void Info(string message);
        void Warning(string message);
        void Error(string message, Exception exception);
        void Error(Exception exception);
        void Trace(string message);
        void Fatal(string message, Exception exception);
        void Fatal(Exception exception);
    }
}
