/*
 * Manages the ReportingPreferredRole entries of a parent object, usually a Reporting. Rows become
 * members whose status comes from the StampStatus column. Add creates Inserted members and links
 * them to a Reporting parent. RummageTrashcan returns a read-only trash collection taken from the
 * TrashCan cache or, when that is empty, from one refresh that fills the cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{  
    public partial class ReportingPreferredRoles : DataCollectionBase< AlnoLix.Tree.ReportingPreferredRole>
	{
#region Constructor
protected internal ReportingPreferredRoles(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

            // End of initialization 
		}
#endregion
		
#region Trashcan
		/// <summary>
		/// Builds a detached read-only collection flagged IsTrash with this collection's root and
		/// where clause. It copies cached TrashCan entries, or refreshes once and caches every
		/// result when none are cached. Refresh exceptions are logged, and an empty outcome returns
		/// null.
		/// </summary>
		public ReportingPreferredRoles RummageTrashcan()
		{
		
			CheckTimeStamp();
            OnAccess();

            AlnoLix.Tree.ReportingPreferredRoles members = new AlnoLix.Tree.ReportingPreferredRoles(null, true);
			members.IsTrash = true;
            members.Root(Root());
			members.WhereClause = this.WhereClause;
            //Add any caches that are already in the trashbin
            foreach (KeyValuePair<System.Guid, AlnoLix.Tree.ReportingPreferredRole> pair in this.TrashCan)
            {
                if (pair.Value != null)
                    members.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            //Refresh if we have no cache
            if (members.Count == 0)
            {
                try
                {
                    members.Refresh(true);
                    foreach (AlnoLix.Tree.ReportingPreferredRole member in members)
                    {
                        //Add to collection
                        this.TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }

            //Do not return empty collection
            if (members.Count == 0)
                return null;

            return members;
		}
#endregion
	#region overide

	/// <summary>
	/// This type name appears in the exceptions this collection raises.
	/// </summary>
	public override string ObjectType()
	{
		    return "PreferredModelRoleAuthorizationObject"; 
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
	/// Refreshes the factory-made member from the row only when it is neither valid nor checked
	/// out. The status comes from the integer StampStatus column. Any exception during status setup
	/// or PostInitialize is dropped, and the member is still returned.
	/// </summary>
	protected internal override AlnoLix.Tree.ReportingPreferredRole  CreateMember(System.Data.DataRow dr)
	{
		System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ReportingPreferredRole newMember = Root().Factory.CreateReportingPreferredRole(id, this, IsReadOnly);
		if (newMember != null && !newMember.IsValid && !newMember.IsCheckedout)
			newMember.Refresh(dr);
			
		try	{

            AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
            newMember.InitStatus(status, false);

            newMember.PostInitialize();
		
			}
		catch(Exception)
		{}
		
		return newMember;
	}
	#endregion
	#region O/R mapper API
	public AlnoLix.Tree.ReportingPreferredRole Add()
	{
  	    return this.Add(System.Guid.NewGuid());
	}
	
	/// <summary>
	/// Throws CollectionIsReadOnlyException on a read-only collection and returns null if the
	/// factory yields no object.
	/// </summary>
	public AlnoLix.Tree.ReportingPreferredRole Add(System.Guid id)
	{
		OnAccess();
 
		AlnoLix.Tree.ReportingPreferredRole newMember = null;
		
		if (!IsReadOnly)
			{		
                AlnoLix.Tree.ReportingPreferredRole newobj = Root().Factory.CreateReportingPreferredRole(id, this, IsReadOnly);
                if (newobj != null)
                {
                    newobj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

                    // The Reporting link is set only for a Reporting parent and before
                    // PostInitialize runs. Under any other parent the entry stays unlinked.
                    if (ParentObject is Reporting)
                        newobj.Reporting = (AlnoLix.Tree.Reporting)ParentObject;
        			
					newobj.PostInitialize();
					AddMemberToCollection(newobj);
					newMember = newobj;
				}
			}
			else
                throw new CollectionIsReadOnlyException(this.ObjectType());

		return newMember;
	}
	#endregion
	}
}
