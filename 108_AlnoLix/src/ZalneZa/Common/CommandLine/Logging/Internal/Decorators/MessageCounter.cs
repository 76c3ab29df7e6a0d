namespace ZalneZa.Common.CommandLine.Logging.Internal.Decorators
{
	/// <summary>
	/// Adds sequence number to the messages.
	/// </summary>
	class MessageCounter : MessageDecorator
	{
		/// <summary>
		/// Not synchronized; concurrent logging can repeat or skip numbers.
		/// </summary>
		private int _idx;

		public override string Id
		{
			get {  return "Counter"; }
		}

		public override Decoration Prepend()
		{
			// The doubled braces give literal braces around the number: the third message is
			// prefixed "{03} ". "00" pads to at least two digits.
			return new Decoration("{{{0}}} ", new object[] {(++_idx).ToString("00.##")});
		}
	}
}
