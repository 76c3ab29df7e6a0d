/*
 * Writes text to a file that FileMode.Create makes, or truncates, as soon as the writer is
 * constructed. Output goes through a buffered StreamWriter with its default UTF-8 encoding, so it
 * may not reach the file until Close or Dispose flushes and closes it.
 */
using System.IO;


namespace ZalneZa.Common.Console.Help.Writers
{
	internal class FileWriter : IWriter
	{
		private readonly TextWriter _writer;


		internal FileWriter(string filename)
		{
			_writer = new StreamWriter(new FileStream(filename, FileMode.Create));
		}


		#region IDisposable implementation

		public void Dispose()
		{
			Close();
		}
		#endregion

		#region IWriter implementation

		public void Write(string text)
		{
			_writer.Write(text);
		}

		public void Write(string format, params object[] args)
		{
			_writer.Write(format, args);
		}

		public void WriteLine()
		{
			_writer.WriteLine();
		}

		public void WriteLine(string text)
		{
			_writer.WriteLine(text);
		}

		public void WriteLine(string format, params object[] args)
		{
			_writer.WriteLine(format, args);
		}

		public void Close()
		{
			_writer.Close();
		}
		#endregion
	}
}
