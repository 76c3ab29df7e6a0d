/*
 * Holds a format string and its arguments, used as text that a message decorator places around a
 * log message. A single shared Empty instance carries an empty format and no arguments.
 */
namespace ZalneZa.Common.Console.Log.Internal
{
	class Decoration
	{
		/// <summary>
		/// Shared zero-length array, so decorations without arguments do not allocate one each.
		/// </summary>
		private static readonly object[] EmptyArray = new object[0];
		public static readonly Decoration Empty = new EmptyDecoration();

		public Decoration(string message)
		{
			_format = message;
			_args = EmptyArray;
		}

		public Decoration(string format, object[] args)
		{
			_format = format;
			_args = args;
		}

		private readonly string _format;
		public string Format
		{
			get { return _format; }
		}

		private readonly object[] _args;
		public object[] Args
		{
			get { return _args; }
		}

		private sealed class EmptyDecoration : Decoration
		{
			public EmptyDecoration():
				base(string.Empty, EmptyArray)
			{}
		}
	}
}
