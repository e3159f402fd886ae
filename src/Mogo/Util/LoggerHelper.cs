/*
 * Writes log lines to the Unity console and appends them to log.txt under persistentDataPath.
 * Debug and Error go through Log, which drops a level whose flag is not in CurrentLogLevels and
 * prefixes the level name, e.g. "[ERROR] no save". The file opens on the first logged line, in
 * append mode with AutoFlush so each line is flushed as it is written. Release closes it, and the
 * next logged line reopens it.
 */
using System.IO;
using UnityEngine;

namespace Mogo.Util
{
    [System.Flags]
    public enum LogLevel
    {
        DEBUG = 1,
        ERROR = 2,
        EXCEPT = 4,
        CRITICAL = 8
    }

    public class LoggerHelper
    {
        public static LogLevel CurrentLogLevels = LogLevel.DEBUG | LogLevel.ERROR | LogLevel.EXCEPT | LogLevel.CRITICAL;
        private static StreamWriter _logFile;

        public static void Debug(string message)
        {
            Log(LogLevel.DEBUG, message);
        }

        public static void Error(string message)
        {
            Log(LogLevel.ERROR, message);
        }

        public static void Release()
        {
            if (_logFile != null)
            {
                _logFile.Close();
                _logFile = null;
            }
        }

        private static void Log(LogLevel level, string message)
        {
            if ((CurrentLogLevels & level) != 0)
            {
                message = "[" + level + "] " + message;
                UnityEngine.Debug.Log(message);
                _logFile = _logFile ?? new StreamWriter(Application.persistentDataPath + "/log.txt", true) { AutoFlush = true };
                _logFile.WriteLine(message);
            }
        }
    }
}
