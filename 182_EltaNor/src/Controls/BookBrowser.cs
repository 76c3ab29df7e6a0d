/*
 * Book browser shown as a plain list: it supplies the list view, while BookBrowserBase supplies
 * the document.
 */
using System.Windows.Forms;
using QuaneRa.Executor;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Controls.Browsers;

namespace EltaNor.Controls
{
	public sealed class BookBrowser : BookBrowserBase
	{
		protected override ListViewBase CreateView()
		{
			return new ListViewBase();
		}
	}
}
