/*
 * Writes log entries as lines to a single file that is opened lazily on the first entry and kept
 * open until closing. LogToService calls AssureLogFile, which builds the path from folder, name
 * and extension and, when rolling is enabled, picks a numbered file; each line is then written and
 * flushed at once. The folder and file name can be changed only before that first open. OnClosing
 * releases the writer, and a later entry opens a file again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ZalneZa.Common.Service;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Log
{
	public class FileLogClient : LogClientBase
	{
		public int RollingFileCount { get; set; }
		public bool AppendFile { get; set; }
		public string LogFileFolder
		{
			get { return _location; }
			set
			{
				ArgumentValidator.IsNotNullOrEmpty("value", value);
				ArgumentValidator.IsTrue("value", PathUtils.IsValidPath(value), "Value is not a valid path.");
				if (_file != null)
					throw new InvalidOperationException("Log file cannot be changed once set.");

				// TrimEnd strips trailing separators, and GetFilePath adds one back. For example,
				// "C:\Logs\" is stored as "C:\Logs".
				_location = value.TrimEnd('\\', '/');
			}
		}
		public string LogFileName
		{
			get { return _filename; }
			set
			{
				ArgumentValidator.IsNotNullOrEmpty("value", value);
				ArgumentValidator.IsTrue("value", PathUtils.IsValidFileName(value), "Value is not a valid file name.");
				if (_file != null)
					throw new InvalidOperationException("Log file cannot be changed once set.");

				// For example, "trace.txt" gives the name "trace" and the extension "txt", while
				// "trace" alone gets the extension "log".
				_filename = Path.GetFileNameWithoutExtension(value);
				_extension = Path.GetExtension(value);
				if (string.IsNullOrEmpty(_extension))
					_extension = "log";
				else
					_extension = _extension.TrimStart('.');
			}
		}
		public LogLevel Level { get; set; }

		private string _location;
		private string _filename;
		private string _extension;
		private StreamWriter _file;

		public FileLogClient() : base(LogMode.Info)
		{
			AppendFile = false;
			RollingFileCount = 1;

			_location = string.Empty;
			_filename = "Log";
			_extension = "log";
		}
		public FileLogClient(LogMode logMode) : base(logMode)
		{
			AppendFile = false;
			RollingFileCount = 1;

			_location = string.Empty;
			_filename = "Log";
			_extension = "log";
		}

		protected override void LogToService(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message)
		{
			AssureLogFile();
			try
			{
				// Write and flush failures are ignored, but a failure to open the file in
				// AssureLogFile escapes as InvalidOperationException.
				_file.WriteLine(FormatOutputMessage(type, level, id, componentId, message));
				_file.Flush();
			}
			catch (Exception) { }
		}

		protected override bool MeetsAnyLogFilter(LogLevel level, EntryType entryType, int id, Type type, ComponentId componentId)
		{
			// Only the numeric level is compared; the entry type, id, type and component are
			// ignored.
			return (int)level <= (int)Level;
		}

		protected override void OnClosing()
		{
			if (_file != null)
			{
				_file.Close();
				_file.Dispose();
				_file = null;
			}

			base.OnClosing();
		}

		private void AssureLogFile()
		{
			try
			{
				if (_file != null) return;

				var path = GetFilePath(-1);
				// Numbered files are chosen only when not appending and more than one is allowed;
				// otherwise the unnumbered path is used.
				if (!AppendFile && RollingFileCount > 1)
				{
					var pattern = string.Format("{0}_*.{1}", _filename, _extension);
					var logFiles = Directory.GetFiles(_location, pattern, SearchOption.TopDirectoryOnly)
						.Select(@file => new Tuple<string, DateTime, int>(@file, File.GetLastWriteTimeUtc(@file), GetFileIndex(@file)))
						.Where(f => f.Item3 > 0)
						.ToList();

					// For example, with RollingFileCount 3: no numbered files gives Log_1, Log_1
					// and Log_2 give Log_3, and three files reuse the one written least recently,
					// which is then truncated.
					if (logFiles.Count == 0)
						path = GetFilePath(1);
					else if (logFiles.Count < RollingFileCount)
						path = GetFilePath(logFiles.Max(f => f.Item3) + 1);
					else
					{
						var oldestFileInfo = logFiles.OrderBy(f => f.Item2).First();
						path = GetFilePath(oldestFileInfo.Item3);
					}
				}

				var mode = FileMode.Create;
				if (File.Exists(path))
					mode = AppendFile ? FileMode.Append : FileMode.Truncate;

				_file = new StreamWriter(new FileStream(path, mode, FileAccess.Write), Encoding.UTF8);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Log file cannot be created.", ex);
			}
		}
		private int GetFileIndex(string path)
		{
			var dotIndex = path.LastIndexOf('.');
			if (dotIndex < 0)
				return -1;

			// Searches back from the dot, so "Log_12.log" yields "12" and then 12, while a
			// non-numeric suffix fails to parse and yields 0, which the caller drops.
			var underscoreIndex = path.LastIndexOf('_', dotIndex);
			if (underscoreIndex < 0)
				return -1;

			int result;
			int.TryParse(path.Substring(underscoreIndex + 1, dotIndex - underscoreIndex - 1), out result);
			return result;
		}
		private string GetFilePath(int index)
		{
			return index > 0
				? string.Format(@"{0}\{1}_{2}.{3}", _location, _filename, index, _extension)
				: string.Format(@"{0}\{1}.{2}", _location, _filename, _extension);
		}
	}
}
