/*
 * Writes each log entry as one Trace line: the UTC time in round-trip format, then the level, the
 * task type and the message. The trace listeners that are configured decide where the line goes.
 */
using System;
using System.Diagnostics;

namespace Modes
{
    public enum ELevel
    {
        Debug,
        Warning,
        Error
    }

    public enum ETaskType
    {
        WCFServiceClient,
        Connection,
        Unknown,
        Service,
        CheckConsole,
        AuthCacheProxy
    }

    public static class Logger
    {
        public static void LogWrite(ELevel level, ETaskType taskType, string message)
        {
            Trace.WriteLine(String.Format("{0:o} {1} {2}: {3}", DateTime.UtcNow, level, taskType, message));
        }
    }
}
