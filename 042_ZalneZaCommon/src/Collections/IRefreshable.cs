/*
 * Objects reload their state on demand and report the last reload time.
 */
using System;

namespace ZalneZa.Common.Collections
{
	public interface IRefreshable
	{
		void Refresh();
		DateTime? LastRefresh { get; }
	}
}
