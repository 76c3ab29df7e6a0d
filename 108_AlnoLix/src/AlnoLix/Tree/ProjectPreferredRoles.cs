/*
 * Manages the collection of preferred project roles. CreateMember builds members from database
 * rows and takes their status from StampStatus, and Add creates new entries with Inserted status.
 * RummageTrashcan returns trash entries from the TrashCan cache, or from a read-only trash query
 * when that cache is empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.XPath;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	public class ProjectPreferredRoles : DataCollectionBase<ProjectPreferredRole>
	{
		protected internal ProjectPreferredRoles (DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Copies the non-null TrashCan entries into a new parentless, read-only collection flagged
		/// IsTrash. If there are none, it refreshes that collection from the store and caches the
		/// results in TrashCan by ID, logging any failure. It returns null whenever the result is
		/// still empty.
		/// </summary>
		public ProjectPreferredRoles RummageTrashcan()
		{
            this.CheckTimeStamp();
            OnAccess();
            ProjectPreferredRoles pResults = new ProjectPreferredRoles(null, true);
            pResults.IsTrash = true;
            pResults.Root(this.Root());
            pResults.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, ProjectPreferredRole> pair in this.TrashCan)
            {
                if (pair.Value != null)
                    pResults.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            if (pResults.Count == 0)
            {
                try
                {
                    pResults.Refresh(true);
                    foreach (ProjectPreferredRole oTemp in pResults)
                    {
                        this.TrashCan[oTemp.Identification()] = oTemp;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (pResults.Count == 0)
                return null;
            else
                return (pResults);
        }


        /// <summary>
        /// Add passes this type string to CollectionIsReadOnlyException.
        /// </summary>
        public override string  ObjectType()
        {
            return "PreferredModelRoleAuthorizationObject";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() {return true;}
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        protected internal override ProjectPreferredRole CreateMember (DataRow dr)
		{
			Guid pID = new Guid(dr[this.IdentificationColumn()].ToString());
			ProjectPreferredRole pProjectPreferredRole = this.Root().Factory.CreateProjectPreferredRole(pID, this, this.IsReadOnly);
			// A member that is already valid or checked out keeps its current values and is not
			// refreshed from the row.
			if (pProjectPreferredRole != null && !pProjectPreferredRole.IsValid && !pProjectPreferredRole.IsCheckedout)
				pProjectPreferredRole.Refresh(dr);
        		
			// Failures while reading StampStatus or during initialization are discarded, and the
			// member is still returned.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus Status = (AlnoLix.ServerAPI.Database.EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				pProjectPreferredRole.InitStatus(Status, false);
                
				pProjectPreferredRole.PostInitialize();
			}
			catch (Exception)
			{
			}
	
			return pProjectPreferredRole;
		}
		
        public ProjectPreferredRole Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// On a read-only collection this throws CollectionIsReadOnlyException before anything is
		/// created. It returns null if the factory yields no object.
		/// </summary>
		public ProjectPreferredRole Add(Guid id)
		{
			this.OnAccess();
			ProjectPreferredRole pResult = null;
			
			if (!this.IsReadOnly)
			{
				ProjectPreferredRole pProjectPreferredRole = this.Root().Factory.CreateProjectPreferredRole(id, this, this.IsReadOnly);

				if (pProjectPreferredRole != null)
				{
					pProjectPreferredRole.InitStatus(EObjectStatus.Inserted, true);
                    
                    // The new entry is linked only when the parent is a Project; under any other
                    // parent the Project link stays as the factory left it.
                    if (this.ParentObject is Project)
                        pProjectPreferredRole.Project = (Project)this.ParentObject;
                    
					pProjectPreferredRole.PostInitialize();
					this.AddMemberToCollection(pProjectPreferredRole);
					pResult = pProjectPreferredRole;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return pResult;
		}
	}
}
