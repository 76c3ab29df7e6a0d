/*
 * An enumerable of checked-out objects that commits or rolls back a given subset, returning a
 * CheckedOutObject sequence, or all of them at once.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Log;

using Common_RepCon = ZalneZa.Repository.Contracts;


namespace ZalneZa.Repository.Metadata.Administration.Objects
{
	public interface ICheckedOutObjects : IEnumerable<CheckedOutObject>
	{
		new Int32 Count { get; }

		IEnumerable<CheckedOutObject> Commit(IEnumerable<CheckedOutObject> objects);
		IEnumerable<CheckedOutObject> Rollback(IEnumerable<CheckedOutObject> objects);
		void CommitAll();
		void RollbackAll();
	}
}
