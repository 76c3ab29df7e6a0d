using QuateTo.Tools.CliTools;
using System;
using System.Reflection;

namespace ZalneZa.ApplicationStudio.AdminTools
{
    /// <summary>
    /// Entry class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Entry method.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        [STAThread]
        public static int Main(string[] args)
        {
            // A failed initialization returns -1 without parsing the arguments.
            if (!Initializer.Initialize(Assembly.GetExecutingAssembly()))
            {
                return -1;
            }

            // the program's context, which the repository configuration reads
            new AdminToolsApplicationContext();

            // The return value of Execute becomes the process exit code.
            return Initializer.Execute(args);
        }
    }
}
