/*
 * Cancellable event data that records the direction flag given at construction and carries
 * optional data a handler can set for the next page.
 */
using System.ComponentModel;

namespace ZalneZa.Common.UserInterface.Forms
{
	public class PageDeactivatingEventArgs : CancelEventArgs
	{
		public PageDeactivatingEventArgs(bool advancing)
		{
			Advancing = advancing;
		}

		public bool Advancing
		{
			get;
			private set;
		}

		public object NextPageData
		{
			get;
			set;
		}
	}
}
