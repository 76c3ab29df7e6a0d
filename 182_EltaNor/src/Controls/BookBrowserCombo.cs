/*
 * Book browser shown as a combo list; its typed text is cleared on each reload, before the
 * document reloads.
 */
using System;
using QuaneRaControls;

namespace EltaNor.Controls
{
	public sealed class BookBrowserCombo : BookBrowserBase
	{
		protected override ListViewBase CreateView()
		{
			return new ListViewCombo();
		}

		protected override void OnReload()
		{
			base.OnReload();
			view.Text = String.Empty;
		}
	}
}
