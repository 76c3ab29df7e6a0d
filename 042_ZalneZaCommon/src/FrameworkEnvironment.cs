using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ZalneZa.Common
{
    /// <summary>
    /// Facts about the running process. The executable is the entry assembly of a managed program
    /// (Mono runs it as an argument of its own binary), or else the host's executable.
    /// </summary>
    public static class FrameworkEnvironment
    {
        public static string ProcessExecutableFullName
        {
            get
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                return entryAssembly != null ? entryAssembly.Location : Process.GetCurrentProcess().MainModule.FileName;
            }
        }

        public static string ProcessExecutablePath
        {
            get { return Path.GetDirectoryName(ProcessExecutableFullName); }
        }

        public static string ProcessName
        {
            get { return Process.GetCurrentProcess().ProcessName; }
        }

        public static int ProcessId
        {
            get { return Process.GetCurrentProcess().Id; }
        }
    }
}
