using System.IO;
using UnityEngine;

/// <summary>
/// Writes every log message the engine reports to the client's log file.
/// </summary>
public class XQDebug
{
    private static string s_LogFile = null;
    private static readonly object s_Lock = new object();

    public static void InitLogFile(string file)
    {
        s_LogFile = file;
        File.WriteAllText(s_LogFile, string.Empty);
    }

    public static void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (s_LogFile != null)
        {
            string line = "[" + type + "] " + condition + "\n";
            if (type == LogType.Error || type == LogType.Exception)
            {
                line += stackTrace + "\n";
            }
            // The network thread logs too, so writes are taken one at a time.
            lock (s_Lock)
            {
                File.AppendAllText(s_LogFile, line);
            }
        }
    }
}
