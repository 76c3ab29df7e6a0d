/*
 * Writes the head line on construction and the tail line on disposal, each only when doWrite is
 * true. A using block therefore brackets its output between the two.
 */
using System;


namespace ZalneZa.Common.Console.Help.Utils
{
	public class HeadTailWriter : IDisposable
	{
		private readonly string _head;
		private readonly string _tail;
		private readonly bool _doWrite;
		private readonly IWriter _writer;


		internal HeadTailWriter(IWriter writer, string head, string tail, bool doWrite)
		{
			_writer = writer;
			_head = head;
			_tail = tail;
			_doWrite = doWrite;

			if (_doWrite)
				_writer.WriteLine(_head);
		}


		public void Dispose()
		{
			if (_doWrite)
				_writer.WriteLine(_tail);
		}
	}
}
