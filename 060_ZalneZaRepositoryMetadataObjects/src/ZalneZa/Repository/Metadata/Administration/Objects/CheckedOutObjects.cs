/*
 * Holds the checked-out objects of a repository and commits or rolls them back in batches. Commit
 * and Rollback skip objects that are already finished and send the info of the rest to the data
 * layer. They apply the result to the repository for the current user. They then flag the returned
 * objects found in this collection and every submitted object, so repeating a call on them does
 * nothing.
 */
namespace ZalneZa.Repository.Metadata.Administration.Objects
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Contracts.DataContracts;

	internal class CheckedOutObjects : Collection<CheckedOutObject>, ICheckedOutObjects
	{
		private readonly RepositoryAdministration _administration;
		
		public CheckedOutObjects(RepositoryAdministration administration)
		{
			_administration = administration;
		}

		public IEnumerable<CheckedOutObject> Commit(IEnumerable<CheckedOutObject> objects)
		{
			ArgumentValidator.IsNotNull("objects", objects);
			// Distinct drops duplicate references. If every passed object is already finished, an
			// empty sequence returns without calling the data layer.
			var checkedOutObjects = objects.Where(o=>!o.Commited && !o.Rollbacked).Distinct().ToList();
			if (checkedOutObjects.Count == 0)
			{
				return Enumerable.Empty<CheckedOutObject>();
			}

			var result = new List<CheckedOutObject>();
			var user = RepositoryLibraryUserContext.GetRepositoryUser(_administration.Repository.Registration.Id);
			var commitResult = _administration.Data.CommitObjects(checkedOutObjects.Select(o => o.Info).ToList());

			_administration.Repository.ApplyCheckin(user, commitResult);
			foreach (var item in commitResult)
			{
				// Returned items are matched to this collection by id. The result can therefore
				// include held objects that were not passed in, and it leaves out any returned id
				// not held here.
				var checkout = this.FirstOrDefault(o => o.Id == item.Id);
				if (checkout != null)
				{
					checkout.Commited = true;
					result.Add(checkout);
				}
			}

			foreach (var item in checkedOutObjects)
			{
				item.Commited = true;
			}
			return result.Distinct();
		}

		public IEnumerable<CheckedOutObject> Rollback(IEnumerable<CheckedOutObject> objects)
		{
			ArgumentValidator.IsNotNull("objects", objects);
			var checkedOutObjects = objects.Where(o => !o.Commited && !o.Rollbacked).Distinct().ToList();
			if(checkedOutObjects.Count == 0)
			{
				return Enumerable.Empty<CheckedOutObject>();
			}

			var result = new List<CheckedOutObject>();
			var user = RepositoryLibraryUserContext.GetRepositoryUser(_administration.Repository.Registration.Id);
			var rollbackResult = _administration.Data.RollbackObjects(checkedOutObjects.Select(o => o.Info).ToList());

			_administration.Repository.ApplyUndoCheckout(user, rollbackResult);
			foreach (var item in rollbackResult)
			{
				var checkout = this.FirstOrDefault(o => o.Id == item.Id);
				if (checkout != null)
				{
					checkout.Rollbacked = true;
					result.Add(checkout);
				}
			}

			foreach (var item in checkedOutObjects)
			{
				item.Rollbacked = true;
			}
			return result.Distinct();
		}

		public void CommitAll()
		{
			Commit(this);
		}

		public void RollbackAll()
		{
			Rollback(this);
		}
	}
}
