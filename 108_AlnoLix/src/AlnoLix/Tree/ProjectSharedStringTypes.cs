using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A collection of SharedStringType
    /// </summary>
	[CLSCompliant(true)]
	public class ProjectSharedStringTypes : DataCollectionBase<ProjectSharedStringType>
	{

		protected internal ProjectSharedStringTypes(DataObjectBase Parent, bool ReadOnly)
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
		public ProjectSharedStringTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectSharedStringTypes ret = new ProjectSharedStringTypes(null, true);
			ret.IsTrash = true;
			ret.Root(this.Root());
			ret.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectSharedStringType> kv in TrashCan)
			{
				if (kv.Value != null)
				{
					ret.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
				}
			}
			if (ret.Count == 0)
			{
				try
				{
					ret.Refresh(true);
					foreach (ProjectSharedStringType obj in ret)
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

		#region CONVENIENCE INDEXERS

        /// <summary>
        /// Tries to return the member with a specific name.
        /// </summary>
        /// <returns>Returns null, if the member could not be found.</returns>
        public ProjectSharedStringType this[string memberName]
        {
            // Returns null when nothing matches, unless the root is set to throw from indexers, in
            // which case a missing name raises an exception.
            get
            {
                CheckTimeStamp();
                OnAccess();
                ProjectSharedStringType ret = this.Name(memberName);
                if ((ret == null)
                    && (this.Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return ret;
            }
        }

        /// <summary>
        /// Checks if a member with a specific name exists.
        /// </summary>
        /// <returns>Returns true, if a SharedStringType with that name exists in this collection.
        /// Returns false, otherwise.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Returns the SharedStringType with the specified name.
        /// </summary>
        private ProjectSharedStringType Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ProjectSharedStringType obj in this)
            {
                if ((obj != null)
                    && (obj.Name != null)
					&& (obj.Name.ToUpper().Equals(membername.ToUpper())))
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries to return the member for a specific enum key.
        /// </summary>
        public ProjectSharedStringType this[EProjectSharedStringType enumKey]
        {
            // Maps the enum to its fixed Guid and uses the Guid indexer, so the result depends on
            // the base collection's handling of an unknown key.
            get
            {
                Guid guid = ProjectSharedStringType.GetEnumID(enumKey);
                return base[guid];
            }
        }

        #endregion

		#region FACTORY
		public override string ObjectType()
		{
			return "ProjectSharedStringType";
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
			return false;
		}

		/// <summary>
		/// StampStatus is not read; every loaded member starts as Normal, in line with checkout
		/// being disabled.
		/// </summary>
		protected internal override ProjectSharedStringType CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ProjectSharedStringType SharedStringType = Root().Factory.CreateProjectSharedStringType(id, this, IsReadOnly);
			if (SharedStringType != null && !SharedStringType.IsValid && !SharedStringType.IsCheckedout)
			{
				SharedStringType.Refresh(dr);
			}
			try
			{
				EObjectStatus Status = EObjectStatus.Normal;
				SharedStringType.InitStatus(Status, false);
				SharedStringType.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return SharedStringType;
		}

		/// <summary>
		/// Adds a new SharedStringType to this Collection.
		/// </summary>
		/// <returns>SharedStringType which has been added.<br></br>
		/// Returns null, if the collection is read only or the added SharedStringType is null.</returns>
		public ProjectSharedStringType Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new SharedStringType to this Collection.
		/// </summary>
		/// <returns>SharedStringType which has been added.<br></br>
		/// Returns null, if the collection is read only or the added SharedStringType is null.</returns>
        public ProjectSharedStringType Add(Guid id)
        {
            OnAccess();
            ProjectSharedStringType ret = null;
            if (!IsReadOnly)
            {
                ProjectSharedStringType SharedStringType = Root().Factory.CreateProjectSharedStringType(id, this, IsReadOnly);
                if (SharedStringType != null)
                {
                    SharedStringType.InitStatus(EObjectStatus.Inserted, true);
                    SharedStringType.PostInitialize();
                    AddMemberToCollection(SharedStringType);
                    ret = SharedStringType;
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
