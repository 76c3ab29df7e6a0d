/*
 * Shared base for book browsers that creates a BookBrowserDocument and exposes it typed, leaving
 * the choice of view to subclasses.
 */
using AlnoLix.Tree;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls.Browsers;
using EltaNor.ObjectModel;

namespace EltaNor.Controls
{
	public class BookBrowserBase : Browser
	{
		[System.ComponentModel.Browsable(false)]
		public new BookBrowserDocument Document
		{
			get { return brDocument as BookBrowserDocument; }
		}

		protected override BrowserDocument CreateDocument()
		{
			return new BookBrowserDocument();
		}
	}
}
