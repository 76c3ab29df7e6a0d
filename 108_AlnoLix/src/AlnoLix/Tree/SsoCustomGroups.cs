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
    /// A collection of Sso CustomGroups objects
	/// </summary>
	public class SsoCustomGroups : DataCollectionBase<SsoCustomGroup> 
	{
 
		#region CONSTRUCTORS
		/// <summary>
		/// Collection ctor from DWCore
		/// </summary>
		protected internal SsoCustomGroups(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) { }
		#endregion


        #region TRASHCAN
	    /// <summary>
	    /// Rummage through the trashcan and returns a collection with all the members 
		/// currently available in it.
	    /// </summary>
		/// <returns><b>SsoCustomGroup collection</b> containing the trashed members or null.</returns>
		/// <remarks>
		/// The method wil refresh the collection (from the server) if no instance are available in the trashcan.
		/// The trashcan can be emptied (flush) using the EmptyTrashcan method.
		/// </remarks>
 		public SsoCustomGroups RummageTrashcan()
 		{
			// Same trash logic as the other collections: local trashcan first, server refresh only
			// when empty, null when nothing is found.
			CheckTimeStamp();
			OnAccess();
			SsoCustomGroups   loCollection    = new SsoCustomGroups(null, true) { IsTrash = true };
			loCollection.Root(this.Root());
			loCollection.WhereClause             = this.WhereClause;

 
 			foreach(KeyValuePair<Guid, SsoCustomGroup> entry in this.TrashCan)
			{
                if (entry.Value != null)
                {
                    // Entries are keyed by Identification; two trash entries with the same
                    // identification would make Add throw.
                    loCollection.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
				}
			}
			if (loCollection.Count == 0)
			{
				try
				{
					loCollection.Refresh(true);
					foreach(SsoCustomGroup obj in loCollection)
                    {
                        this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch(Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
            if (loCollection.Count == 0) return null;
            return loCollection; 
 		}
 
		#endregion
			



		#region SsoCustomGroup
		/// <summary>
		/// Returns the SsoCustomGroup object with the specified Name from the collection.
		/// <para>NOTE that the Name property is an optional property and some objects does not have one.</para>
		/// </summary>
		/// <param name="memberName">Name of SsoCustomGroup to retrieve</param>
		/// <returns><b>SsoCustomGroup</b> object or <b>null</b>.</returns>
		/// <remarks>This method will throw an exception if no item is found with the givn Name, depending on the flags set.
		/// <para>The exception can be controlled using the property <b>IndexerThrowsException</b>.</para></remarks>
		public SsoCustomGroup this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				SsoCustomGroup loMember = Name(memberName);
                // A missing name yields null, or the MemberDoesNotExistOrIsNotAccessibleException
                // when the root's IndexerThrowsException flag is set.
                if (loMember == null && this.Root().IndexerThrowsException) 
				{  
					throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
				return loMember;
			}
		}
			


		/// <summary>
		/// Test if a SsoCustomGroup object with the specified Name exist in the collection.
		/// <para>NOTE that the Name property is an optional property and some objects does not have one.</para>
		/// </summary>
		/// <param name="name">Name of member to test</param>
		/// <returns>
		/// <b>true</b> if a SsoCustomGroup object with the specified Name exist in the collection<br/>
		/// <b>false</b> if the member is not found.
		/// </returns>
		public bool ContainsName(string name) { return this.Name(name) != null; }

		/// <summary>
		/// Case-insensitive linear search by Name; the first match wins, a null name returns null,
		/// and members without a Name are skipped. ToUpper uses the current culture.
		/// </summary>
		private SsoCustomGroup Name(string membername)
		{
			if (membername == null) return null;
			foreach(SsoCustomGroup obj in this)
			{
				if (obj != null )
				{
				 	if(obj.Name != null)
				 	{
						if(obj.Name.ToUpper().Equals(membername.ToUpper()))return obj;
                    }
				}
			}
			return null; 
		}
		#endregion

		#region SsoCustomGroup
		/// <summary>
		/// Returns the SsoCustomGroup object with the specified Identifier for specified SSOType from the collection.
		/// <para>NOTE that the Identifier property is an optional property and some objects does not have one.</para>
		/// </summary>
		/// <param name="identifier">Identifier of SsoCustomGroup to retrieve</param>
		/// <param name="SSOType">A specified type of single sign on</param>
		/// <returns><b>SsoCustomGroup</b> object or <b>null</b>.</returns>
		public SsoCustomGroup GetByIdentifier(string identifier, Guid SSOType)
		{
			// Matches Identifier case-insensitively and SSOType exactly; the same identifier under
			// another SSOType does not match. A null identifier returns null.
			if (identifier == null) return null;
			foreach(SsoCustomGroup obj in this)
			{
				if (obj != null )
				{
				 	if(obj.Identifier != null)
				 	{
						// Both conditions must hold; for example identifier "abc" matches a member
						// "ABC" only if its SSOType equals the passed GUID.
						if(obj.Identifier.ToUpper().Equals(identifier.ToUpper()) && obj.SSOType.Equals(SSOType))return obj;
                    }
				}
			}
			return null; 
		}
			


		/// <summary>
		/// Test if a SsoCustomGroup object with the specified Identifier for specified SSOType exist in the collection.
		/// <para>NOTE that the Identifier property is an optional property and some objects does not have one.</para>
		/// </summary>
		/// <param name="identifier">Identifier of SsoCustomGroup to retrieve</param>
		/// <param name="SSOType">A specified type of single sign on</param>
		/// <returns>
		/// <b>true</b> if a SsoCustomGroup object with the specified Identifier for specified SSOType exist in the collection<br/>
		/// <b>false</b> if the member is not found.
		/// </returns>
		public bool ContainsIdentifier(string identifier, Guid SSOType) { return this.GetByIdentifier(identifier, SSOType) != null; }
		#endregion



		#region ABSTRACT OVERRIDE METHODS
	    /// <summary>
        /// Gets the sso customgroups object type
		/// </summary>
		/// <returns><b>SsoCustomGroup</b></returns>
		public override string ObjectType() { return "SsoCustomGroup"; }

        
	    /// <summary>
        /// The Identification column for Sso CustomGroups object
		/// </summary>
		/// <returns><b>ID</b></returns>
		internal override string IdentificationColumn(){return "ID";}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroups object is always an SSO SDK
		/// <para>object <b>"ITsoService.GetArtifact"</b> </para>
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool IsSsoMember()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroups object is a sso object on 1-n - collection
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool MultipleParentType()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroups object is a sso object on 1-n - collection
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool CheckoutEnabled()	{return true;}
		#endregion	





		#region Member from ID
		/// <summary>
        /// Create new member from ID. This is a SSO SDK Object
		/// </summary>
		protected internal override SsoCustomGroup CreateMember(DataRow dr) 
		{

			Guid idCandidate = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomGroup fromDb = this.Root().Factory.CreateSsoCustomGroup(idCandidate, this, this.IsReadOnly); 
            // Database row data is applied only to an instance that is neither valid nor checked
            // out, preserving local edits.
            if (fromDb != null) if (! fromDb.IsValid && ! fromDb.IsCheckedout) fromDb.Refresh(dr);


            // Any failure reading StampStatus or initialising is swallowed, and the member is
            // still returned.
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
		public SsoCustomGroup Add()
		{
            return this.Add(Guid.NewGuid());
		}
		#endregion

        #region ADD WITH ID
        /// <summary>
		/// Adds a new member from ID
		/// </summary>
        /// <param name="id">The ID of the object to be added.</param>
		/// <returns>The object was added</returns>
		public SsoCustomGroup Add(Guid id)
		{
            OnAccess();

            SsoCustomGroup fromDb = null;

            // Read-only collections throw; a null factory result leaves the collection unchanged
            // and returns null.
            if (! this.IsReadOnly)
			{
				SsoCustomGroup newObj = this.Root().Factory.CreateSsoCustomGroup(id, this, this.IsReadOnly);
				if (newObj != null)
				{
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    newObj.PostInitialize();
                    this.AddMemberToCollection(newObj);
                    fromDb = newObj;
                }
			}
			else
			{
                throw new Exceptions.CollectionIsReadOnlyException(ObjectType());
			}
            return fromDb;
		}
        #endregion
	}
}
#pragma warning restore 1591
