/*
 * Typed collection of ProjectTask members under a Project. CreateMember builds members from server
 * rows via the root's Factory. Add creates Inserted members linked to the parent project's ID. The
 * string indexer and ContainsName both rely on a case-insensitive name scan. RummageTrashcan lists
 * deleted tasks from TrashCan or by reloading.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ProjectTasks : DataCollectionBase<ProjectTask>
	{
		//Constructor
		protected internal ProjectTasks(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) { }
		
		/// <summary>
		/// Creates a read-only, parentless IsTrash collection with this Root and WhereClause, and
		/// fills it from non-null TrashCan entries. If it stays empty, it calls Refresh(true) and
		/// records each loaded task in TrashCan. Errors are logged, and an empty result gives null.
		/// </summary>
		public ProjectTasks RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectTasks result = new ProjectTasks(null, true); result.IsTrash = true;
			result.Root(this.Root());
			result.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectTask> kvp in this.TrashCan)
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
					foreach (ProjectTask item in result)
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
		
		// public property ProjectTask object
		public ProjectTask this[string memberName]
		{ 
			get 
			{
				CheckTimeStamp();
				OnAccess();
				ProjectTask RetVal = Name(memberName);
				// Unknown names give null, unless the root's IndexerThrowsException flag makes
				// this throw.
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
        /// Both sides are upper-cased before comparing, and the first matching task in enumeration
        /// order is returned. A null argument, null members and null names return or skip without
        /// throwing.
        /// </summary>
        private ProjectTask Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ProjectTask tmp in this)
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
            return "ProjectTask";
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
                // Null when there is no parent object; InvalidCastException when the parent is not
                // a Project.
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
		protected internal override ProjectTask CreateMember(System.Data.DataRow dr)
		{ 
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ProjectTask tmp = this.Root().Factory.CreateProjectTask(id, this, this.IsReadOnly);
			if (tmp != null)
			{
				// Row values are copied only into an object that is neither valid nor checked out,
				// leaving loaded or checked-out instances untouched.
				if (!tmp.IsValid && ! tmp.IsCheckedout)
				{
					tmp.Refresh(dr); //means not loading on demand -> no call to getmembers !
				}
			}
			// Any exception in this block is discarded, so the task is returned even if its status
			// was not initialized.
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
		public ProjectTask Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// Read-only collections throw. A null from the factory returns null and adds nothing.
		/// Otherwise the task is marked Inserted, given the parent's ID as IDProject,
		/// post-initialized and added, in that order.
		/// </summary>
		public ProjectTask Add(System.Guid id)
		{
			this.OnAccess();
			ProjectTask tmp = null;
			if (!this.IsReadOnly)
			{
				tmp = this.Root().Factory.CreateProjectTask(id, this, this.IsReadOnly);
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					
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
	} 
}
