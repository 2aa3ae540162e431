// Stand-in for the maker's CalabashTools library (not served by any registry): Log.
// Appends to log.txt in Documents\Calabash\<program name>, beside the program's setting.ini;
// DEBUG lines only while isDebug is set.
using System;
using System.IO;
using System.Reflection;

namespace CalabashTools
{
    public class Log
    {
        public enum LogType
        {
            Error,
            ERROR,
            DEBUG
        }

        public static bool isDebug = false;

        public static void Write(Exception exception, LogType type)
        {
            Write(exception.Message + Environment.NewLine + exception.StackTrace, type);
        }

        public static void Write(string text, LogType type)
        {
            if (type == LogType.DEBUG && !isDebug)
            {
                return;
            }
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Calabash",
                Assembly.GetEntryAssembly().GetName().Name);
            Directory.CreateDirectory(folder);
            lock (typeof(Log))
            {
                File.AppendAllText(Path.Combine(folder, "log.txt"),
                    String.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, type, text, Environment.NewLine));
            }
        }
    }
}
