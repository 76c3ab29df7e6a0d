/*
 * Holds the caption, graphics list and indices that describe one KPI graphic set, and sorts by
 * caption.
 */
using System;
using System.Collections;
using Torvodex.Olap.ObjectModel;

namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
	public class KPIGraphicsInfo : IComparable
	{
		public string Caption;
		public ArrayList Graphics;
		public int GraphicsCount;
		public int BoundaryValuesCount;

		public StatusGraphic Status;
		public TrendGraphic Trend;

		public int IconIndex;
		public int CheckBoxIndex;

		public KPIGraphicsInfo( string caption, ArrayList graphics, int graphicsCount, StatusGraphic status, TrendGraphic trend, int iconIndex)
		{
			Caption=caption;
			Graphics=graphics;
			GraphicsCount=graphicsCount;
			// There is one fewer boundary than graphics, so 3 graphics give 2 boundaries. The
			// checked subtraction throws OverflowException when graphicsCount is int.MinValue.
			BoundaryValuesCount=checked(graphicsCount-1);
			Status=status;
			Trend=trend;
			IconIndex=iconIndex;
            CheckBoxIndex = -1;
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			// Ordering uses the captions' culture-sensitive string comparison. Any other argument,
			// including null, throws ArgumentException.
			if (obj is KPIGraphicsInfo)
			{
				KPIGraphicsInfo kgInfo = (KPIGraphicsInfo)obj;
				return Caption.CompareTo(kgInfo.Caption);
			}

			throw new ArgumentException("object is not a KPIGraphicsInfo");
		}

		#endregion
	}
}
