using System.Diagnostics;
using System.IO;

namespace QuateTo.Tools.CliTools.Logging.Writers
{
    /// <summary>
    /// Writes each message as a line of the log file named in the settings; the file is created anew
    /// unless the settings ask to append.
    /// </summary>
    internal class FileWriter : ILogWriter
    {
        public const string ID = "File";

        private readonly Settings _settings;
        private bool _started;

        public FileWriter(Settings settings)
        {
            _settings = settings;
        }

        public string Id { get { return ID; } }

        public void Write(string text)
        {
            using (StreamWriter writer = new StreamWriter(_settings.File, _started || _settings.AppendFile))
            {
                writer.WriteLine(text);
            }
            _started = true;
        }
    }

    /// <summary>
    /// Writes each message to the debugger output.
    /// </summary>
    internal class DebugOutputWriter : ILogWriter
    {
        public const string ID = "DebugOut";

        public string Id { get { return ID; } }

        public void Write(string text) { Debug.WriteLine(text); }
    }
}
