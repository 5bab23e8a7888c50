/*
 * Writes each message to standard error as one line, with a local timestamp to the millisecond and
 * the level name; the shared lock keeps lines from concurrent callers whole.
 */
using System;

namespace Lib.LoggerCS
{
    public enum E_LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public static class CGxLogger
    {
        private static readonly object _Lock = new object();

        public static void GxLog(E_LogLevel Level, string strMessage)
        {
            lock (_Lock)
            {
                Console.Error.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, Level, strMessage));
            }
        }
    }
}
