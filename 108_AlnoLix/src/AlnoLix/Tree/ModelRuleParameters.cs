/*
 * Holds the parameters of one model rule: it builds members from database rows, adds new inserted
 * members tied to a ModelRule parent, and exposes deleted members through RummageTrashcan. Rows
 * fill a member only when the factory returns one that is neither valid nor checked out, and the
 * row's StampStatus then sets its status.
 */
using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelRuleParameters : DataCollectionBase<ModelRuleParameter>
	{
		protected internal ModelRuleParameters(DataObjectBase Parent, bool ReadOnly)
		:
		base(Parent, ReadOnly)
		{
		}

		public ModelRuleParameters RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view is a parentless, read-only copy that reuses the root and where
			// clause, so its refresh selects the same rows.
			ModelRuleParameters tempCol = new ModelRuleParameters(null, true);
			tempCol.IsTrash = true;
			tempCol.Root(Root());
			tempCol.WhereClause = WhereClause;
			foreach (var item in TrashCan)
			{
				if (item.Value != null)
				{
					tempCol.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}
			// An empty in-memory trash triggers a database refresh whose results are cached in
			// TrashCan. Errors are logged, and an empty outcome returns null instead of an empty
			// collection.
			if (tempCol.Count == 0)
			{
				try
				{
					tempCol.Refresh(true);
					foreach (ModelRuleParameter f in tempCol)
					{
						TrashCan[f.Identification()] = f;
					}
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e, (string)null);
				}
			}
			if (tempCol.Count == 0)
				return null;
			return tempCol;
		}

		public override string ObjectType()
		{
			return "ModelRuleParameter";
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

		protected internal override ModelRuleParameter CreateMember(DataRow dr)
		{
			Guid ident =
				new Guid(dr[IdentificationColumn()].ToString());
			ModelRuleParameter m = Root().Factory.CreateModelRuleParameter(ident, this, IsReadOnly);
			// Valid or checked-out objects already hold current or edited data, so the row is not
			// applied to them.
			if (m != null && !m.IsValid && !m.IsCheckedout)
			{
				m.Refresh(dr);
			}
			try
			{
				EObjectStatus stampStatus = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				m.InitStatus(stampStatus, false);
				m.PostInitialize();
			}
			catch (Exception) // don't care, if not set it defaults to valid
			{
			}

			return m;
		}


		public ModelRuleParameter Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ModelRuleParameter Add(Guid id)
		{
			OnAccess();
			ModelRuleParameter newMember = null;
			if (!IsReadOnly)
			{
				// The member is created only when the collection is writable, and a null from the
				// factory yields a null result.
				ModelRuleParameter o = Root().Factory.CreateModelRuleParameter(id, this, IsReadOnly);
				if (o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
					if (ParentObject is ModelRule)
					{
						o.ModelRule = (ModelRule)ParentObject;
					}
					o.PostInitialize();
					AddMemberToCollection(o);
					newMember = o;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newMember;
		}

	}

}
