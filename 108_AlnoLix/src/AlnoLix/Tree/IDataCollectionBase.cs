/*
 * Internal contract with two Guid-keyed operations, Undelete and Terminate, each returning a bool.
 */
using System;

namespace AlnoLix.Tree
{
    internal interface IDataCollectionBase
	{
		bool Undelete(Guid guid);
		bool Terminate(Guid guid, bool alsoTrashCan);
	}
}
