/*
 * A page-by-page view that is also enumerable. MoveNext and MovePrevious report with a bool, while
 * MoveFirst, MoveLast and Move jump straight to a page.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects.View
{
	public interface IPagedCollectionView<out TDataObject> : IEnumerable<TDataObject>
	{
		Int32 PagesCount { get; }
		Int32 PageSize { get; }

		Int32 CurrentPageIndex { get; }

		Int32 HorizonRadius { get; set; }
		Int32 PagesHistorySize { get; set; }

		Boolean MoveNext();
		Boolean MovePrevious();
		void MoveFirst();
		void MoveLast();
		void Move(Int32 pageIndex);
	}
}
