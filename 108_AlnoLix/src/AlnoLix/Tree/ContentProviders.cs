/*
 * Holds the content providers loaded for a parent as a keyed collection: it builds members from
 * data rows, adds new ones and gathers deleted ones. Members come from the root's factory.
 * CreateMember turns a row into a member, refreshing it and setting its stamp status when the row
 * carries one. RummageTrashcan copies the trash can into a separate read-only collection and loads
 * from storage when nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix;
using AlnoLix.Tree;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
public class ContentProviders : DataCollectionBase<ContentProvider>
{	
	//Constructor
	protected internal ContentProviders(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
	
	{
	}
	
    /// <summary>
    /// Very much like Property TrashCan, but will always return null if the collection is empty.
    /// </summary>
    public ContentProviders RummageTrashcan()
    {
        CheckTimeStamp();
        OnAccess();
        // The copy has no parent, is read-only and flagged as trash, and shares this collection's
        // root and filter, so its Refresh runs against the same root and WhereClause.
        ContentProviders cop = new ContentProviders(null, true);
        cop.IsTrash = true;
        cop.Root(this.Root());
        cop.WhereClause = WhereClause;

        foreach (KeyValuePair<Guid, ContentProvider> kvp in TrashCan)
        {
            // Null entries in the trash can are skipped.
            if (kvp.Value != null)
                cop.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
        }

        // The store is queried only when no cached entries exist. The loaded items are written
        // back into TrashCan, so a later call finds them without a refresh.
        if (cop.Count == 0)
        {
            try
            {
                cop.Refresh(true);

                foreach (ContentProvider tb in cop)
                    TrashCan[tb.Identification()] = tb;
            }
            catch (Exception ex)
            {
                // A failed refresh is logged and swallowed. The method then goes on with whatever
                // the copy holds.
                ApplicationContext.Log.Error(GetType(), ex);
            }
        }
        if (cop.Count == 0)
            return null;
        else
            return cop;
    }

	public override string ObjectType()
	{
		return "ContentProvider";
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
	
	protected internal override ContentProvider CreateMember(DataRow dr)
	{
		// The identification column is read as text and parsed, so a row without that column, or
		// with a value that is not a Guid, throws here.
		Guid objectId = new Guid( dr[this.IdentificationColumn()].ToString() );

		ContentProvider newObject = this.Root().Factory.CreateContentProvider(objectId, this, this.IsReadOnly);

		// Only an object that is not yet valid and not checked out takes its data from the row; a
		// checked-out object keeps its in-memory values.
		if (newObject != null && !newObject.IsValid && !newObject.IsCheckedout)
		{
			newObject.Refresh(dr);
		}
		// If the row has no StampStatus column, or the value cannot be converted, the exception is
		// swallowed, and both InitStatus and PostInitialize are skipped.
		try
		{
				// if this row contains a stampstatus column, initialize the object using that
				EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				newObject.InitStatus(stampStatus, false);
				newObject.PostInitialize();
		}
		catch (Exception)
		{
				 //if error occurs, the data row does not contain a status column
		}
		return newObject;
	}
	
    /// <summary>
    /// Add with auto-generated object Identification
    /// </summary>
    public ContentProvider Add()
    {
        return Add(Guid.NewGuid());
    }

    /// <summary>
    /// Add with explicit Identification
    /// </summary>
	/// <param name="id">System.Guid</param>
    public ContentProvider Add(Guid id)
    {
		OnAccess();
		ContentProvider obj = null;
		// A read-only collection throws instead of adding. If the factory returns null, the method
		// returns null and the collection is unchanged.
		if(!this.IsReadOnly)
		{
			ContentProvider newContentProvider = this.Root().Factory.CreateContentProvider(id, this, this.IsReadOnly);		
			if(newContentProvider != null)
			{
				// New members are marked Inserted before they join the collection.
				newContentProvider.InitStatus(EObjectStatus.Inserted, true);
				newContentProvider.PostInitialize();
				AddMemberToCollection(newContentProvider);
				obj = newContentProvider;
			}
		}
		else
		{
    		throw new CollectionIsReadOnlyException(ObjectType());
		}
		return obj;
    }
}
}
