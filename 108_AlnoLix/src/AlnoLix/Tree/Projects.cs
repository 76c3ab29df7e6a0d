using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A collection of Project
    /// </summary>
	[CLSCompliant(true)]
	public class Projects : DataCollectionBase<Project>
	{

		protected internal Projects(DataObjectBase Parent, bool ReadOnly)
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
		public Projects RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			Projects ret = new Projects(null, true);
			ret.IsTrash = true;
			ret.Root(this.Root());
			ret.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, Project> kv in TrashCan)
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
					foreach (Project obj in ret)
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
        public Project this[string memberName]
        {
            // Returns null when no name matches unless the root's IndexerThrowsException is set.
            get
            {
                CheckTimeStamp();
                OnAccess();
                Project ret = this.Name(memberName);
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
        /// <returns>Returns true, if a Project with that name exists in this collection.
        /// Returns false, otherwise.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Returns the Project with the specified name.
        /// </summary>
        private Project Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (Project obj in this)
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

        #endregion

		#region FACTORY
		public override string ObjectType()
		{
			return "Project";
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
		/// The row status comes from StampStatus. A missing or invalid value is swallowed, leaving
		/// the object without that status step and without PostInitialize.
		/// </summary>
		protected internal override Project CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			Project Project = Root().Factory.CreateProject(id, this, IsReadOnly);
			if (Project != null && !Project.IsValid && !Project.IsCheckedout)
			{
				Project.Refresh(dr);
			}
			try
			{
				EObjectStatus Status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				Project.InitStatus(Status, false);
				Project.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return Project;
		}

		/// <summary>
		/// Adds a new Project to this Collection.
		/// </summary>
		/// <returns>Project which has been added.<br></br>
		/// Returns null, if the collection is read only or the added Project is null.</returns>
		public Project Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new Project to this Collection.
		/// </summary>
		/// <returns>Project which has been added.<br></br>
		/// Returns null, if the collection is read only or the added Project is null.</returns>
        public Project Add(Guid id)
        {
            OnAccess();
            Project ret = null;
            if (!IsReadOnly)
            {
                Project Project = Root().Factory.CreateProject(id, this, IsReadOnly);
                if (Project != null)
                {
                    Project.InitStatus(EObjectStatus.Inserted, true);
                    Project.PostInitialize();
                    AddMemberToCollection(Project);
                    ret = Project;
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
