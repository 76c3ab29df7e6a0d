/*
 * Wraps another writer and colours each text write on System.Console. The stored colour is set
 * before the call, and the console colours are reset after it, even when no colour is stored. The
 * colour holds until changed through the write-only ForeColor property. WriteLine() with no text
 * passes through untouched. Close and Dispose do nothing, leaving the wrapped writer open.
 */
using System;


namespace ZalneZa.Common.Console.Help.Writers
{
	internal class ConsoleColorAdapter : IWriter
	{
		private readonly IWriter _consoleWriter;
		private ConsoleColor? _foreColor;


		internal ConsoleColorAdapter(IWriter consoleWriter)
		{
			_consoleWriter = consoleWriter;
		}

		public ConsoleColor? ForeColor
		{
			set { _foreColor = value; }
		}

		#region IWriter implementation

		public void Write(string text)
		{
			using (new ColorSetter(_foreColor))
				_consoleWriter.Write(text);
		}

		public void Write(string format, params object[] args)
		{
			using (new ColorSetter(_foreColor))
				_consoleWriter.Write(format, args);
		}

		public void WriteLine()
		{
			_consoleWriter.WriteLine();
		}

		public void WriteLine(string text)
		{
			using (new ColorSetter(_foreColor))
				_consoleWriter.WriteLine(text);
		}

		public void WriteLine(string format, params object[] args)
		{
			using (new ColorSetter(_foreColor))
				_consoleWriter.WriteLine(format, args);
		}

		public void Close()
		{ }

		public void Dispose()
		{ }
		#endregion


		private class ColorSetter : IDisposable
		{
			internal ColorSetter(ConsoleColor? foreColor)
			{
				if (foreColor.HasValue)
					System.Console.ForegroundColor = foreColor.Value;
			}

			public void Dispose()
			{
				System.Console.ResetColor();
			}
		}
	}
}
