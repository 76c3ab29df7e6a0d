using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Message;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A collection of ModelRoleAuthorizationObject
    /// </summary>
	[CLSCompliant(true)]
	public class ReportingRoleAuthorizationObjects : DataCollectionBase<ReportingRoleAuthorizationObject>
	{

		protected internal ReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
        }

		#region TRASHCAN

        /// <summary>
        /// Returns a new collection of object which are deleted from the current collection.
        /// The returned collection is a all inclusive list of all current object in the collection
        /// and all deleted from the past.
        /// </summary>
        /// <returns>Collection of deleted objects.</returns>
		public ReportingRoleAuthorizationObjects RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// A read-only, parentless collection flagged as trash, bound to this root and using
			// the same filter, so Refresh loads deleted rows.
			ReportingRoleAuthorizationObjects ret = new ReportingRoleAuthorizationObjects(null, true);
			ret.IsTrash = true;
			ret.Root(this.Root());
			ret.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingRoleAuthorizationObject> kv in TrashCan)
			{
				if (kv.Value != null)
				{
					ret.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
				}
			}
			if (ret.Count == 0)
			{
				// A failed server read is logged and treated as an empty trash, so the caller gets
				// null instead of an exception.
				try
				{
					ret.Refresh(true);
					foreach (ReportingRoleAuthorizationObject obj in ret)
					{
                        TrashCan[obj.Identification()] = obj;
					}
				}
				catch (System.Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
				}
			}
			if (ret.Count == 0)
			{
				return null;
			}
			return ret;
		}

		#endregion

		#region FACTORY
		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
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

		protected internal override ReportingRoleAuthorizationObject CreateMember(DataRow dr)
		{
			// Assumes the ID column holds a parseable Guid; anything else throws here, before the
			// try block.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ReportingRoleAuthorizationObject ReportingRoleAuthorizationObject = Root().Factory.CreateReportingRoleAuthorizationObject(id, this, IsReadOnly);
			// An object that is already loaded or checked out is not overwritten by the row, which
			// protects local edits.
			if (ReportingRoleAuthorizationObject != null && !ReportingRoleAuthorizationObject.IsValid && !ReportingRoleAuthorizationObject.IsCheckedout)
			{
				ReportingRoleAuthorizationObject.Refresh(dr);
			}
			// Any failure while reading StampStatus or initialising is swallowed, and the object
			// is still returned.
			try
			{
				EObjectStatus Status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				ReportingRoleAuthorizationObject.InitStatus(Status, false);
				ReportingRoleAuthorizationObject.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return ReportingRoleAuthorizationObject;
		}

		/// <summary>
		/// Adds a new ReportingRoleAuthorizationObject to this Collection.
		/// </summary>
		/// <returns>ReportingRoleAuthorizationObject which has been added.<br></br>
		/// Returns null, if the collection is read only or the added ReportingRoleAuthorizationObject is null.</returns>
		public ReportingRoleAuthorizationObject Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new ReportingRoleAuthorizationObject to this Collection.
		/// </summary>
		/// <returns>ReportingRoleAuthorizationObject which has been added.<br></br>
		/// Returns null, if the collection is read only or the added ReportingRoleAuthorizationObject is null.</returns>
        public ReportingRoleAuthorizationObject Add(Guid id)
        {
            OnAccess();
            ReportingRoleAuthorizationObject ret = null;
            if (!IsReadOnly)
            {
                ReportingRoleAuthorizationObject ReportingRoleAuthorizationObject = Root().Factory.CreateReportingRoleAuthorizationObject(id, this, IsReadOnly);
                if (ReportingRoleAuthorizationObject != null)
                {
                    ReportingRoleAuthorizationObject.InitStatus(EObjectStatus.Inserted, true);
                    // Only a ReportingRole parent is linked as the owning role; with any other
                    // parent the link is left unset.
                    if (this.ParentObject is ReportingRole)
                    {
                        ReportingRoleAuthorizationObject.ReportingRole = this.ParentObject as ReportingRole;
                    }
                    ReportingRoleAuthorizationObject.PostInitialize();
                    AddMemberToCollection(ReportingRoleAuthorizationObject);
                    ret = ReportingRoleAuthorizationObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return ret;
        }
		#endregion
    }
}
