
/*
 * Immutable pair of a ValueErrorFlags value and a message text, both fixed by the constructor and
 * exposed only through getters.
 */
namespace EvroLix.SpreadsheetDialogs.Actions
{
	public class ErrorInfo
	{
		public ErrorInfo(ValueErrorFlags flag, string text)
		{
			_flag = flag;
			_text = text;
		}


		public ValueErrorFlags Flag
		{
			get { return _flag; }
		}

		public string Text
		{
			get { return _text; }
		}


		private ValueErrorFlags _flag;
		private string _text;

	}
}
