using System;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Helper class for builting named pipe names.
    /// </summary>
    public static class NamedPipes
    {
        /// <summary>
        /// Creates a named pipe name for the given process with integrated process ID.
        /// </summary>
        /// <param name="pid">Process ID whose ID should be integrated into the named pipe name.</param>
        /// <returns>Created pipe name string.</returns>
        public static string CreatePipeName(int pid)
        {
            // The same process ID always gives the same name. For example, process ID 1234 gives
            // "#bi.pipe#pid=1234#".
            string result = String.Format("#bi.pipe#pid={0}#", pid);

            return result;
        }
    }
}
