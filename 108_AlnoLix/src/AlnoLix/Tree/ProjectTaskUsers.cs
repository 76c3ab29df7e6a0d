/*
 * Typed collection of ProjectTaskUser members, usually under a ProjectTask. CreateMember builds
 * members from server rows. Add creates new members that are marked Inserted. RummageTrashcan
 * returns deleted members from TrashCan or by reloading. Unlike its sibling collections, this
 * class defines no name indexer.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ProjectTaskUsers : DataCollectionBase<ProjectTaskUser>
	{
		//Constructor
		protected internal ProjectTaskUsers(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) { }
		
		/// <summary>
		/// Fills a read-only IsTrash copy sharing Root and WhereClause from TrashCan. An empty copy
		/// is refreshed from the source and its items cached in TrashCan. Failures are logged, and
		/// an empty result returns null.
		/// </summary>
		public ProjectTaskUsers RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectTaskUsers result = new ProjectTaskUsers(null, true); result.IsTrash = true;
			result.Root(this.Root());
			result.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectTaskUser> kvp in this.TrashCan)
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
					foreach (ProjectTaskUser item in result)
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
		

		

		public override string ObjectType()
        {
            return "ProjectTaskUser";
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

		/// <summary> 
		/// CreateMember 
		/// </summary> 
		/// <param name="dr"> 
		/// dr 
		/// </param> 
		/// <returns></returns> 
		protected internal override ProjectTaskUser CreateMember(System.Data.DataRow dr)
		{ 
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ProjectTaskUser tmp = this.Root().Factory.CreateProjectTaskUser(id, this, this.IsReadOnly);
			if (tmp != null)
			{
				// Only an object that is neither valid nor checked out takes values from the row;
				// any other keeps its in-memory state.
				if (!tmp.IsValid && ! tmp.IsCheckedout)
				{
					tmp.Refresh(dr); //means not loading on demand -> no call to getmembers !
				}
			}
			// Exceptions from reading StampStatus or from the status and PostInitialize calls are
			// silently dropped.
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
		public ProjectTaskUser Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		public ProjectTaskUser Add(System.Guid id)
		{
			this.OnAccess();
			ProjectTaskUser tmp = null;
			if (!this.IsReadOnly)
			{
				tmp = this.Root().Factory.CreateProjectTaskUser(id, this, this.IsReadOnly);
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					// The task link is set only when the parent is a ProjectTask; under any other
					// parent the new member gets no task. It is still marked Inserted,
					// post-initialized and added.
					if (this.ParentObject is ProjectTask)
					{
						tmp.ProjectTask = (ProjectTask)ParentObject;
					}
	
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
