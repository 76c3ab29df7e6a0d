/*
 * Holds the permission objects of a reporting folder, keyed by their Guid identification. Rows
 * read from the store become members through CreateMember, which builds each one with the root's
 * factory and fills it from the row. Add creates members in the Inserted state and attaches them
 * to the parent folder. RummageTrashcan returns deleted members as a separate read-only
 * collection. It first uses the in-memory TrashCan and queries the store only when TrashCan yields
 * nothing.
 */
namespace AlnoLix.Tree
{
	#region Using directives
        using System;
        using System.Collections.Generic;
        using System.Data;
        using AlnoLix.Tools;
        using AlnoLix;
        using AlnoLix.ServerAPI;
        using AlnoLix.ServerAPI.Database;
	#endregion


	/// <summary>
	///  
	/// </summary>
	/// <CreationDate>02.07.2013 11:17:48</CreationDate>
	public class ReportingFolderUserPermissions : DataCollectionBase<ReportingFolderUserPermission>
	{
        #region Create/Destroy
        #region Constructor
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal ReportingFolderUserPermissions(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
		{
		}		
        #endregion
        #endregion 

        #region RummageTrashcan
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingFolderUserPermissions RummageTrashcan()
		{
			// The timestamp is checked and OnAccess runs before the trash collection is built, so
			// it is built from the current state.
			CheckTimeStamp();
			OnAccess();
          	// The trash view has no parent and is read-only. It shares this collection's root and
          	// where clause so that its Refresh runs the same filter.
          	ReportingFolderUserPermissions c = new ReportingFolderUserPermissions(null,  true);
            c.IsTrash = true;
            c.Root(Root());
            c.WhereClause = WhereClause;
            // Null entries in TrashCan are skipped. For example, a TrashCan holding two entries,
            // one of them null, gives a trash view with one member and no store query.
            foreach (KeyValuePair<Guid, ReportingFolderUserPermission> pair in TrashCan)
            {
                if (pair.Value != null)
                    c.InnerDictionary.Add((Guid) pair.Value.Identification(), pair.Value);
            }
			// Only an empty view triggers a refresh from the store. Members found that way are
			// written back into TrashCan under their Guid, so the next call is served from memory.
			if (c.Count == 0)
			{
                try
                {
                    c.Refresh(true);
                    foreach (ReportingFolderUserPermission o in c)
                        TrashCan[(Guid) o.Identification()] = o;
                }
                catch (Exception e)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e);
                }
			}	
			// An empty result is reported as null, not as an empty collection. Callers must check
			// for null.
			if (c.Count == 0)
				return null;	
			return c ;		
		}
		
        #endregion
		
		#region OverrideMethods
	 	/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public override string ObjectType()
		{				
			return "ReportingObjectUserPermission";
		}

	 	/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>		
		internal override String IdentificationColumn()
		{
			return "ID";
		}
		
	 	/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>		
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override Boolean MultipleParentType()
		{
			return true; 
		}

	 	/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>		
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal override ReportingFolderUserPermission CreateMember(DataRow dr)
		{
			// The row's "ID" column text is parsed as a Guid. A row whose ID is not a valid Guid
			// throws here.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ReportingFolderUserPermission member =  Root().Factory.CreateReportingFolderUserPermission(ID, this, IsReadOnly);
			// The member is filled from the row only if it is not yet valid and not checked out.
			// An instance that is already valid or checked out keeps its current field values.
			if (member != null && !member.IsValid && !member.IsCheckedout )
			{
				member.Refresh(dr);
			}
            //Test if a stamp is Delete or Deleted
            try
            {
                // The row's StampStatus column is read as an integer and cast to EObjectStatus,
                // which marks deleted stamps. Any exception in this block is swallowed, so a row
                // without that column still returns the refreshed member, without InitStatus or
                // PostInitialize.
                EObjectStatus stat =
                    (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(stat,false);
                member.PostInitialize();
            }
            catch (Exception)
            {
            }
			return member;
		}

		#endregion 
        #region Add
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingFolderUserPermission Add() 
		{
			// Delegates to Add(Guid) with a freshly generated Guid.
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingFolderUserPermission Add(Guid id)
		{
			OnAccess();
			ReportingFolderUserPermission member = null;
			// A read-only collection throws CollectionIsReadOnlyException. If the factory returns
			// null, null is returned and nothing is added.
			if (!IsReadOnly)
			{
                ReportingFolderUserPermission new_member = Root().Factory.CreateReportingFolderUserPermission(id, this, IsReadOnly);
				if (new_member != null) 
				{
					// The new member is marked Inserted before it is linked and post-initialized,
					// so both steps see it as new.
					new_member.InitStatus(EObjectStatus.Inserted, true);

				    // The folder reference is set only when the owning object is a
				    // ReportingFolder. For any other parent type it stays unset.
				    if (ParentObject is ReportingFolder)
				        new_member.ReportingFolder = (ReportingFolder) ParentObject;

					// PostInitialize runs before AddMemberToCollection, so the member is fully
					// initialized before the collection holds it.
					new_member.PostInitialize();
					AddMemberToCollection(new_member);
					member = new_member;					
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}

			return member;
		}

		#endregion
    }
}
