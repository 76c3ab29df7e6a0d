using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs
{
	//For wizard we need to change controls' order. When a tabstop on the Wizard form added or
	//reordered it changes tabstops order for every control in the same parent container. This
	//helper static class changes tabstop order for all children controls by finished adding
	//of new control or changing its TabIndex.
	static class ControlsTabStopAdapter
	{
		//Swaps children controls in accordance with their TabIndexes.
		public static void FixTabStopOrder(this Control control)
		{
			List<Control> tmp =
				new List<Control>(control.Controls.Count);
			foreach(Control c in control.Controls)
			{
				tmp.Add(c);
			}
			// Clearing first is needed because Add on an existing child does not move it.
			control.Controls.Clear();
			// OrderBy is stable, so controls with equal TabIndex keep their previous relative
			// order.
			foreach (Control c in tmp.OrderBy<Control, int>(c => c.TabIndex))
			{
				control.Controls.Add(c);
			}
		}
	}
}
