using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using EltaNor.CommonObjectModel;
using System.Security.Cryptography;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.Internal
{
	#region Comparers

	// class which implements comparer for catalogs
	internal sealed class ReportCatalogNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
            return String.Compare(((IReportCatalog)x).UniqueName, ((IReportCatalog)y).UniqueName, false,
								Thread.CurrentThread.CurrentUICulture);
		}
	}

	// class which implements comparer for folders by local name
	internal sealed class FolderLocalizedNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			// Case-sensitive comparison in the current UI culture, so the same folders can sort
			// differently for users with different interface languages.
			return String.Compare(((IFolder)x).LocalizedName, ((IFolder)y).LocalizedName, false,
								Thread.CurrentThread.CurrentUICulture);
		}
	}

	// class which implements comparer for folders by position
	internal sealed class FolderPositionComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			// The cast to ReportingFolder rather than IFolder throws InvalidCastException for any
			// other IFolder implementation.
			double x1 = ((ReportingFolder)x).ChildOrder;
			double y1 = ((ReportingFolder)y).ChildOrder;

			// Comparing with < and > means a NaN ChildOrder is neither less nor greater, so it
			// compares equal to every folder and sort order becomes undefined.
			if (x1 < y1)
				return -1;
			if (x1 > y1)
				return 1;
			return 0;
		}
	}


	// class which implements comparer for report by name
	internal sealed class ReportLocalizedNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return String.Compare(((IReport)x).LocalizedName, ((IReport)y).LocalizedName, false,
								Thread.CurrentThread.CurrentUICulture);
		}
	}

	// class which implements comparer for reports by position
	internal sealed class ReportPositionComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			// Same rule as folders: NaN positions compare equal to everything.
			double x1 = ((ReportingReport)x).ChildOrder;
			double y1 = ((ReportingReport)y).ChildOrder;

			if (x1 < y1)
				return -1;
			if (x1 > y1)
				return 1;
			return 0;
		}
	}

	#endregion
}
