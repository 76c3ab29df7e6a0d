/*
 * Collection of dimension attributes under a project alias. CreateMember turns each stored row
 * into an attribute through the root's factory and applies its stored status. Add creates an
 * inserted attribute tied to the parent alias. RummageTrashcan lists deleted attributes, reusing
 * those cached in TrashCan before it queries the store.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using System;
    using System.Collections.Generic;
    using System.Data;

	public class ProjectDimensionAttributes : DataCollectionBase<ProjectDimensionAttribute>
	{
        #region Constructors
        protected internal ProjectDimensionAttributes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }
        #endregion

		#region Trashcan
		/// <summary>
		/// Returns a separate read-only collection flagged as trash that shares this root and where
		/// clause. Null entries in the cache are skipped, a store query that fails is logged and
		/// treated as empty, and null is returned instead of an empty collection.
		/// </summary>
		public ProjectDimensionAttributes RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();

			ProjectDimensionAttributes objs = new ProjectDimensionAttributes(null, true);
			objs.IsTrash = true;
			objs.Root(this.Root());
			objs.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, ProjectDimensionAttribute> pair in this.TrashCan)
			{
				if (pair.Value != null) objs.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
			}

			if (objs.Count == 0)
			{
				try
				{
					// Results from the store are written back into TrashCan so the next call is
					// served from the cache.
					objs.Refresh(true);
					foreach (ProjectDimensionAttribute obj in objs)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(GetType(), ex, null);
				}
			}

			if (objs.Count == 0) return null;

			return objs;
		}
		#endregion Trashcan

        #region ITreeBase members related
        public override string ObjectType()
        {
            return "ProjectDimensionAttribute";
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
        #endregion ITreeBase members related

        #region Related objects
        internal ProjectAlias Parent
        {
            get
            {
                return (ProjectAlias)ParentObject;
            }
        }

        /// <summary>
        /// The ID column is read through ToString into the Guid constructor, so a missing or
        /// malformed value throws. Row values are applied only to an attribute that is neither
        /// valid yet nor checked out. Any error while reading StampStatus or in PostInitialize is
        /// swallowed, and the object is still returned.
        /// </summary>
        protected internal override ProjectDimensionAttribute CreateMember(DataRow dr)
        {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ProjectDimensionAttribute obj = Root().Factory.CreateProjectDimensionAttribute(id, this, this.IsReadOnly);
            if (obj != null)
            {
                if (!obj.IsValid && !obj.IsCheckedout)
                {
                    obj.Refresh(dr);
                }

                try
                {
                    EObjectStatus ostatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    obj.InitStatus(ostatus, false);

                    obj.PostInitialize();
                }
                catch (Exception)
                {
                }
            }
            return obj;
        }

        public ProjectDimensionAttribute Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. Otherwise the new
        /// attribute gets Inserted status and the alias's identification before it joins the
        /// collection.
        /// </summary>
        public ProjectDimensionAttribute Add(Guid id)
        {
            this.OnAccess();


            ProjectDimensionAttribute obj = null;
            if (!IsReadOnly)
            {
                obj = Root().Factory.CreateProjectDimensionAttribute(id, this, this.IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    obj.IDProjectAlias = ParentObject.Identification();

                    obj.PostInitialize();

                    this.AddMemberToCollection(obj);
                }

            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());

            }
            return obj;
        }
        #endregion Related objects
    }
}
