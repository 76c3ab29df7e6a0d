/*
 * Forwards every write straight to System.Console, which also handles the composite format
 * overloads. Close and Dispose do nothing, so the console stream stays open.
 */
using System;


namespace ZalneZa.Common.Console.Help.Writers
{
	internal class ConsoleWriter : IWriter
	{
		#region IWriter implementation

		public void Write(string text)
		{
			System.Console.Write(text);
		}

		public void Write(string format, params object[] args)
		{
			System.Console.Write(format, args);
		}

		public void WriteLine()
		{
			System.Console.WriteLine();
		}

		public void WriteLine(string text)
		{
			System.Console.WriteLine(text);
		}

		public void WriteLine(string format, params object[] args)
		{
			System.Console.WriteLine(format, args);
		}

		public void Close()
		{ }

		public void Dispose()
		{ }
		#endregion
	}
}
