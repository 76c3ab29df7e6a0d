/*
 * Formats log entries as single tab-separated lines ending in CRLF, tagged with the machine name,
 * the current Windows account, the process ID, a caller-supplied id, the local time and a fixed
 * level.
 */
using System;
using System.DirectoryServices;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace AlnoLix.WindowsSsoProvider
{
    class LOG {
        const string LOGFILE = @"c:\COS_WINDOWS_LOG.txt";
        /// <summary>
        /// Placeholders in order are machine, user, process, id, time, level and message.
        /// </summary>
        const string Const_Template = "{0}\t\tUser={1}\t\tProcess={2},\tID={3},\t{4}\tLevel={5}, {6}\r\n";

        internal const int ERROR = 2;

        /// <summary>
        /// The private constructor keeps the class usable only through its static members.
        /// </summary>
        private LOG() { }

        public static void Write(string message, int id) {
        }

        public static void Write(Exception e, int id) {
        }

        static string CreateLine(string message, int id) {
            int PID = 0;
            // The Process object is disposed as soon as its Id is read.
            using (Process process = System.Diagnostics.Process.GetCurrentProcess()) {
                PID = process.Id;
            }

            // DateTime.Now.ToString() uses the current culture's default date format.
            string line = string.Format(Const_Template,
                   System.Environment.MachineName,
                   WindowsIdentity.GetCurrent().Name,
                   PID.ToString(),
                   id.ToString(),
                   DateTime.Now.ToString(),
                   "Debug",
                   message);

            return line;
        }

    } //.... end of LOG class
}
