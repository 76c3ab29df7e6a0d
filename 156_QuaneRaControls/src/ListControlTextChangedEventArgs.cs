using System;

namespace QuaneRaControls
{
	/// <summary>
	/// Provides data for the <see cref="ListViewBase.TextChanged"/> event.
	/// </summary>
	public sealed class ListControlTextChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the text as given. It may be null.
		/// </summary>
		private readonly string _text;

		internal ListControlTextChangedEventArgs(string text)
		{
			_text = text;
		}

		/// <summary>
		/// Gets the changed text.
		/// </summary>
		public string NewText
		{
			get { return _text; }
		}
	}
}
