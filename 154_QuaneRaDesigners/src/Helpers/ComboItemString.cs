/*
 * Pairs display text with a user value, and ToString returns the text; the single-argument
 * constructor marks the item empty with a null user value.
 */
namespace QuaneRa.Designers.Helpers
{
	internal struct ComboItemString
	{
		private readonly bool _empty;
		public string Text;
		public string UserValue;

		public ComboItemString(string text, string userValue)
		{
			Text = text;
			UserValue = userValue;
			_empty = false;
		}

		public ComboItemString(string text)
		{
			Text = text;
			UserValue = null;
			_empty = true;
		}

		public bool IsEmpty
		{
			get { return _empty; }
		}

		/// <summary>
		/// Only UserValue is compared, so items with different Text but the same user value,
		/// including two empty items, count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			return (obj is ComboItemString) && UserValue == ((ComboItemString)obj).UserValue;
		}

		public override string ToString()
		{
			return Text;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
