/*
 * Typed collection of ProjectList members under a Project. CreateMember builds members from server
 * rows through the root's Factory. Add creates new members that are marked Inserted and linked to
 * the parent project. Name lookups scan the loaded members case-insensitively. RummageTrashcan
 * returns deleted members. GetObjectsWithOwnerID derives a narrower collection from this one's
 * WhereClause.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ProjectLists : DataCollectionBase<ProjectList>
	{
		//Constructor
		protected internal ProjectLists(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) { }
		
		/// <summary>
		/// Builds a read-only, parentless result marked IsTrash that shares this collection's Root
		/// and WhereClause, and fills it from the non-null TrashCan entries. Only when that yields
		/// nothing does it Refresh(true) and cache the loaded items into TrashCan. Load errors are
		/// logged, not thrown, and an empty outcome returns null rather than an empty collection.
		/// </summary>
		public ProjectLists RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectLists result = new ProjectLists(null, true); result.IsTrash = true;
			result.Root(this.Root());
			result.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectList> kvp in this.TrashCan)
			{
				if (kvp.Value != null)
				{
					result.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			if (result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach (ProjectList item in result)
					{
						this.TrashCan[item.Identification()] = item;
					}
				}
				catch (Exception loadexp)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), loadexp);
				}
			}

			if (result.Count == 0)
			{
				return null;
			}
			else
			{
				return result;
			}
		}
		
		// public property ProjectList object
		public ProjectList this[string memberName]
		{ 
			get 
			{
				CheckTimeStamp();
				OnAccess();
				ProjectList RetVal = Name(memberName);
				// A miss returns null unless the root's IndexerThrowsException flag is set, in
				// which case it throws instead.
				if ((RetVal == null) && (this.Root().IndexerThrowsException))
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return RetVal; 
			} 
		}

		public new bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

        /// <summary>
        /// Linear search that upper-cases both names; the first match in enumeration order wins.
        /// Null members, null names and a null argument never match.
        /// </summary>
        private ProjectList Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ProjectList tmp in this)
            {
                if (tmp != null)
                {
                    if (tmp.Name != null)
                    {
                        if (tmp.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return tmp;
                        }
                    }
                }
            }
            return null;
        }
		
        public override string ObjectType()
        {
            return "ProjectList";
        }

        internal override string IdentificationColumn()
        {
            return  "ID";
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

        internal Project Parent
        {
            get
            {
                return (Project)ParentObject;
            }
        }

		/// <summary> 
		/// CreateMember 
		/// </summary> 
		/// <param name="dr"> 
		/// dr 
		/// </param> 
		/// <returns></returns> 
		protected internal override ProjectList CreateMember(System.Data.DataRow dr)
		{ 
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			// The list type is parsed from the row text too, so a missing IDProjectListType column
			// or malformed Guid text throws here.
			ProjectList tmp = this.Root().Factory.CreateProjectList(id, new Guid(dr["IDProjectListType"].ToString()), this, this.IsReadOnly);
			if (tmp != null)
			{
				if (!tmp.IsValid && ! tmp.IsCheckedout)
				{
					tmp.Refresh(dr); //means not loading on demand -> no call to getmembers !
				}
			}
			// Any failure reading StampStatus or setting the status is discarded. The member is
			// still returned, possibly without its status set or PostInitialize run.
			try
			{
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				tmp.InitStatus(status, false);
				tmp.PostInitialize();
			}
			catch (Exception)
			{ 
			} 
						
			return tmp; 
		}
		
		/// <summary>
		/// Adds a new object to the collection.
		/// </summary>
		/// <returns></returns>
		public ProjectList Add(System.Guid idIDProjectListType)
		{
			return Add(System.Guid.NewGuid(), idIDProjectListType);
		}
		
		/// <summary>
		/// Read-only collections throw CollectionIsReadOnlyException. If the factory yields null,
		/// nothing is added and null is returned. Otherwise the member is marked Inserted, given
		/// its list type and the parent's ID, post-initialized, and only then added.
		/// </summary>
		public ProjectList Add(System.Guid id, System.Guid idIDProjectListType)
		{
			this.OnAccess();
			ProjectList tmp = null;
			if (!this.IsReadOnly)
			{
				tmp = this.Root().Factory.CreateProjectList(id, idIDProjectListType, this, this.IsReadOnly);
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					
					tmp.ProjectListTypeID = idIDProjectListType;
					
					tmp.IDProject = ParentObject.Identification();
	
					tmp.PostInitialize();
					this.AddMemberToCollection(tmp);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return tmp; 
		} 
		
		/// <summary>
		/// this function launches the search method with parameters
		/// You may not modify this function
		/// </summary>
		/// <param name="OwnerID">possible value range for this enum is: CA, CF, F, O</param>
		/// <returns>It returns the objects which match with the search request</returns>
        public ProjectLists GetObjectsWithOwnerID(string OwnerID)
        {
            ProjectLists tmp_objects = this.Root().Factory.CreateProjectLists(ParentObject, this.IsReadOnly);
            // Single quotes are doubled so the value stays inside the quoted literal: a'b becomes
            // a''b. The result is a new collection filtered by this WhereClause ANDed with the
            // owner test. This collection itself is not changed.
            string safeOwnerID = (OwnerID == null) ? null : OwnerID.Replace("'", "''");
            tmp_objects.Init("("+WhereClause+") and (@@OwnerID='" + safeOwnerID + "')");
            return tmp_objects;
        }
	} 
}
