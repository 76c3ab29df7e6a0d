using System;

namespace QuaneRaControls
{
	/// <summary>
	/// Arguments of ListViewCombo.TextChanging: the edited text, which a handler may change, and
	/// whether the change is allowed.
	/// </summary>
	public sealed class ListControlTextChangingEventArgs : EventArgs
	{
		internal ListControlTextChangingEventArgs(string newText)
		{
			NewText = newText;
			AllowAction = true;
		}

		public string NewText { get; set; }

		public bool AllowAction { get; set; }
	}
}
