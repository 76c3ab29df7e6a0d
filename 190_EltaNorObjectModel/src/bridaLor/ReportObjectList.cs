/*
 * Wraps a list for a report context; assigning a new list makes that context update its timestamp.
 */
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
	sealed class ReportObjectList
	{
		IList list;
		ReportContext parent;

		public ReportObjectList(ReportContext _parent)
		{
			this.parent = _parent;
		}

		public IList Value
		{
			get { return list; }
			set
			{
				list = value;
				// A null parent just stores the list, with no timestamp update.
				if (parent != null)
				{
					parent.UpdateTimeStamp();
				}
			}
		}
	}
}
