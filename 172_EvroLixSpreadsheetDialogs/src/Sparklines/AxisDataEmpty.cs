/*
 * An axis with no data: Count is 0, IndexOf returns -1, enumeration yields nothing and RenderData
 * is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
	public class AxisDataEmpty: AxisData
	{
		public RenderData.RenderData RenderData { get { return null;} }
		
		public override int Count { get { return 0; } }
		public override int IndexOf(Object value) { return -1; }
		public override IEnumerator GetEnumerator() { yield break; }
	}
}
