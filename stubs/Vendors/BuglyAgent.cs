// Stand-in for the Bugly crash-report agent: there is no report service here, so it prints what it
// is given.
using System;

public enum LogSeverity { LogInfo }

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) { Console.Out.WriteLine("Bugly: debug mode " + enable); }
    public static void InitWithAppId(string appId) { Console.Out.WriteLine("Bugly: init " + appId); }
    public static void EnableExceptionHandler() { Console.Out.WriteLine("Bugly: exception handler on"); }
    public static void PrintLog(LogSeverity level, string format, params object[] args) { Console.Out.WriteLine("Bugly: " + level + " " + string.Format(format, args)); }
}
