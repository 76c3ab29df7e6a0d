using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{	
	/// <summary>
	/// Collection of ModelCubeRule members keyed by Guid, with a trash can of deleted rules that
	/// can be listed through RummageTrashcan.
	/// </summary>
	public class ModelCubeRules : DataCollectionBase<ModelCubeRule>
	{		
		protected internal ModelCubeRules(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns a new read-only collection of deleted rules, or null when none are found, so
		/// callers must test for null rather than for an empty collection.
		/// </summary>
		public ModelCubeRules RummageTrashcan()
		{
			// check timestamp
			this.CheckTimeStamp();
			// access
			this.OnAccess();
			// create collection
			ModelCubeRules Rules = new ModelCubeRules(null, true);
			// set flag
			Rules.IsTrash = true;
			// set root object
			Rules.Root(this.Root());
			// set where clause
			Rules.WhereClause = this.WhereClause;
			// fill collection with objects from trashcan
			foreach (KeyValuePair<Guid, ModelCubeRule> KVP in TrashCan)
			{
				// Null trash can entries are skipped, so only rules that were actually loaded are
				// copied into the result.
				if (KVP.Value != null)
					Rules.InnerDictionary.Add(KVP.Value.Identification(), KVP.Value);
			}
			// do we have to refresh?
			if (Rules.Count == 0)
			{
				// The database is queried only when the cached trash can has nothing usable, so
				// later calls are served from the cache until it is emptied.
				try
				{
					// refresh with all status Deleted
					Rules.Refresh(true);
					// update trashcan
					foreach (ModelCubeRule Rule in Rules)
					{
						// The indexer is used rather than Add, so a rule already cached under the
						// same Guid is overwritten instead of throwing.
						TrashCan[Rule.Identification()] = Rule;
					}
				}
				catch (Exception exc)
				{
					// A failed refresh is logged and not rethrown, so the caller gets null, the
					// same as for an empty trash can.
					ApplicationContext.Log.Error(this.GetType(), exc, null);
				}
			}
			// return
			if (Rules.Count > 0)
				return Rules;
			else
				return null;
		}

		public override string ObjectType()
		{
			return "ModelCubeRule";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>
		/// Builds one member from a database row. The row must hold a Guid string in the ID column,
		/// or the Guid constructor throws.
		/// </summary>
		protected internal override ModelCubeRule CreateMember(DataRow dr)
		{
			// get id
			Guid Id = new Guid(dr[this.IdentificationColumn()].ToString());
			// create rule
			ModelCubeRule Rule = this.Root().Factory.CreateModelCubeRule(Id, this, IsReadOnly);
			// refresh rule?
			if (Rule != null && !Rule.IsValid && !Rule.IsCheckedout)
			{
				// The row is applied only to a rule that is not yet valid and not checked out, so
				// a checked-out rule keeps its in-memory edits.
				Rule.Refresh(dr);
			}

            // Set tombstone status for deleted objects.
            try
            {
                // The StampStatus column holds the integer value of EObjectStatus. If the column
                // is missing or cannot be converted, the empty catch leaves the rule with whatever
                // status it already had.
                EObjectStatus StampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                Rule.InitStatus(StampStatus, false);
                Rule.PostInitialize();
            }
            catch (Exception) { }
			// return member
			return Rule;
		}

		/// <summary>
		/// Gives the new rule a fresh random Guid, so repeated calls never reuse an id.
		/// </summary>
		public ModelCubeRule Add()
		{
			// create id
			Guid Id = System.Guid.NewGuid();
			// call add
			return this.Add(Id);
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection, such as one returned by
		/// RummageTrashcan. Returns null when the factory creates no rule.
		/// </summary>
		public ModelCubeRule Add(System.Guid id)
		{
			// access
			this.OnAccess();
			ModelCubeRule Rule = null;
			if (!this.IsReadOnly)
			{
				ModelCubeRule rule = this.Root().Factory.CreateModelCubeRule(id, this, IsReadOnly);
				if (rule != null)
				{
					// Init status
					rule.InitStatus(EObjectStatus.Inserted, true);
					// set parent
					if (ParentObject is ModelCube)
					{
						// The owning cube is set only when the parent is a ModelCube, since this
						// collection can also hang under other parent types.
						rule.ModelCube = (ModelCube)ParentObject;
					}
					// post init
					rule.PostInitialize();
					// add member to collection
					this.AddMemberToCollection(rule);
					// reference result
					Rule = rule;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());
			// return
			return Rule;
		}

	}
}
