/*
 * Two public delegate types: context-menu showing with EventArgs, label edits with
 * LabelEditEventArgs.
 */
using System;

namespace AlnoLix.Admin.SnapIn
{
	public delegate void ContextMenuShowingHandler(object sender, EventArgs e);

	public delegate void LabelEditHandler(object sender, System.Windows.Forms.LabelEditEventArgs e);
}
