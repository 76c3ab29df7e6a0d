#pragma warning disable 1591

using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
    /// A collection of Sso ProviderEntrys objects
	/// </summary>
	public class SsoProviderEntrys : DataCollectionBase<SsoProviderEntry> 
	{
 
		#region CONSTRUCTORS
		/// <summary>
		/// Collection ctor from DWCore
		/// </summary>
		protected internal SsoProviderEntrys(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) { }
		#endregion


        #region TRASHCAN
	    /// <summary>
	    /// Rummage through the trashcan and returns a collection with all the members 
		/// currently available in it.
	    /// </summary>
		/// <returns><b>SsoProviderEntry collection</b> containing the trashed members or null.</returns>
		/// <remarks>
		/// The method wil refresh the collection (from the server) if no instance are available in the trashcan.
		/// The trashcan can be emptied (flush) using the EmptyTrashcan method.
		/// </remarks>
 		public SsoProviderEntrys RummageTrashcan()
 		{
			// Validates the timestamp before access so the trash view is built from current state.
			CheckTimeStamp();
			OnAccess();
			// The trash view is a detached read-only collection sharing this root and filter, so
			// Refresh on it queries the same scope with trash semantics.
			SsoProviderEntrys   loCollection    = new SsoProviderEntrys(null, true) { IsTrash = true };
			loCollection.Root(this.Root());
			loCollection.WhereClause             = this.WhereClause;

 
 			// Null trash entries are skipped; a duplicate identification across entries would make
 			// Add throw ArgumentException.
 			foreach(KeyValuePair<Guid, SsoProviderEntry> entry in this.TrashCan)
			{
                if (entry.Value != null)
                {
                    loCollection.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
				}
			}
			// Only when the local trashcan is empty does it fall back to the server, and the
			// fetched items are cached back into this trashcan so the next call is answered
			// locally.
			if (loCollection.Count == 0)
			{
				try
				{
					loCollection.Refresh(true);
					foreach(SsoProviderEntry obj in loCollection)
                    {
                        this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch(Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
            // Returns null rather than an empty collection, so callers must null-check.
            if (loCollection.Count == 0) return null;
            return loCollection; 
 		}
 
		#endregion
			



		#region ABSTRACT OVERRIDE METHODS
	    /// <summary>
        /// Gets the sso providerentrys object type
		/// </summary>
		/// <returns><b>SsoProviderEntry</b></returns>
		public override string ObjectType() { return "SsoProviderEntry"; }

        
	    /// <summary>
        /// The Identification column for Sso ProviderEntrys object
		/// </summary>
		/// <returns><b>ID</b></returns>
		internal override string IdentificationColumn(){return "ID";}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoProviderEntrys object is always an SSO SDK
		/// <para>object <b>"ITsoService.GetArtifact"</b> </para>
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool IsSsoMember()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoProviderEntrys object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool MultipleParentType()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoProviderEntrys object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool CheckoutEnabled()	{return true;}
		#endregion	





		#region Member from ID
		/// <summary>
        /// Create new member from ID. This is a SSO SDK Object
		/// </summary>
		protected internal override SsoProviderEntry CreateMember(DataRow dr) 
		{

			// The ID column value is parsed through its string form; a DBNull or non-GUID value
			// throws FormatException here.
			Guid idCandidate = new Guid(dr[IdentificationColumn()].ToString());
            SsoProviderEntry fromDb = this.Root().Factory.CreateSsoProviderEntry(idCandidate, this, this.IsReadOnly); 
            // Row data is applied only when the factory instance is not yet valid and not checked
            // out, so a checked-out member keeps its local edits over the database row.
            if (fromDb != null) if (! fromDb.IsValid && ! fromDb.IsCheckedout) fromDb.Refresh(dr);


            // A missing or non-numeric StampStatus column, or a null fromDb, is swallowed here,
            // leaving the member without status initialisation and PostInitialize.
            try
            {
                EObjectStatus loStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);

                fromDb.InitStatus(loStatus, false);
                fromDb.PostInitialize();
            }
            catch
            {
            }
			return fromDb;
		}
			
		#endregion


		#region Add
		/// <summary> 
		/// Adds a new member from ID
		/// </summary>
		/// <returns>The object was added.</returns>
		public SsoProviderEntry Add()
		{
            // Each parameterless Add gets a fresh random GUID as identity.
            return this.Add(Guid.NewGuid());
		}
		#endregion

        #region ADD WITH ID
        /// <summary>
		/// Adds a new member from ID
		/// </summary>
        /// <param name="id">The ID of the object to be added.</param>
		/// <returns>The object was added</returns>
		public SsoProviderEntry Add(Guid id)
		{
            OnAccess();

            SsoProviderEntry fromDb = null;

            // A read-only collection throws instead of adding; a null from the factory returns
            // null without adding.
            if (! this.IsReadOnly)
			{
				SsoProviderEntry newObj = this.Root().Factory.CreateSsoProviderEntry(id, this, this.IsReadOnly);
				if (newObj != null)
				{
                    // Status is set to Inserted before PostInitialize and before joining the
                    // collection, so the member is tracked as new from its first appearance.
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    newObj.PostInitialize();
                    this.AddMemberToCollection(newObj);
                    fromDb = newObj;
                }
			}
			else
			{
                throw new CollectionIsReadOnlyException(ObjectType());
			}
            return fromDb;
		}
        #endregion
	}
}
#pragma warning restore 1591
