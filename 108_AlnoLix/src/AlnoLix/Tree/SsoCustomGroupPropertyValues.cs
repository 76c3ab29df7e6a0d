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
    /// A collection of SsoCustomGroupPropertyValues objects
	/// </summary>
	public class SsoCustomGroupPropertyValues : DataCollectionBase<SsoCustomGroupPropertyValue> 
	{
 
		#region CONSTRUCTORS
		/// <summary>
		/// Collection ctor from DWCore
		/// </summary>
		protected internal SsoCustomGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) { }
		#endregion


        #region TRASHCAN
	    /// <summary>
	    /// Rummage through the trashcan and returns a collection with all the members 
		/// currently available in it.
	    /// </summary>
		/// <returns><b>SsoCustomGroupPropertyValue collection</b> containing the trashed members or null.</returns>
		/// <remarks>
		/// The method wil refresh the collection (from the server) if no instance are available in the trashcan.
		/// The trashcan can be emptied (flush) using the EmptyTrashcan method.
		/// </remarks>
 		public SsoCustomGroupPropertyValues RummageTrashcan()
 		{
			CheckTimeStamp();
			OnAccess();
			// Trash view built as a read-only detached collection under the same root and filter;
			// the server is only consulted when the local trashcan holds nothing.
			SsoCustomGroupPropertyValues   loCollection    = new SsoCustomGroupPropertyValues(null, true) { IsTrash = true };
			loCollection.Root(this.Root());
			loCollection.WhereClause             = this.WhereClause;

 
 			foreach(KeyValuePair<Guid, SsoCustomGroupPropertyValue> entry in this.TrashCan)
			{
                if (entry.Value != null)
                {
                    loCollection.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
				}
			}
			if (loCollection.Count == 0)
			{
				try
				{
					loCollection.Refresh(true);
					foreach(SsoCustomGroupPropertyValue obj in loCollection)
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
			



		#region ABSTRACT OVERRIDE METHODS
	    /// <summary>
        /// Gets the sso propertyvalues object type
		/// </summary>
		/// <returns><b>SsoPropertyValue</b></returns>
		public override string ObjectType() { return "SsoPropertyValue"; }

        
	    /// <summary>
        /// The Identification column for SsoCustomGroupPropertyValues object
		/// </summary>
		/// <returns><b>ID</b></returns>
		internal override string IdentificationColumn(){return "ID";}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroupPropertyValues object is always an SSO SDK
		/// <para>object <b>"ITsoService.GetArtifact"</b> </para>
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool IsSsoMember()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroupPropertyValues object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool MultipleParentType()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since SsoCustomGroupPropertyValues object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool CheckoutEnabled()	{return true;}
		#endregion	

		#region PARENT METHODS 
		/// <summary>
        /// Returns the DWObject that are the parent for the collection
		/// </summary>
		internal SsoCustomGroup Parent 
		{
			get 
			{ 
				// Casts the base parent; a parent of another type throws InvalidCastException
				// here.
				return (SsoCustomGroup)this.ParentObject; 
			}
		}
		#endregion			



		#region Member from ID
		/// <summary>
        /// Create new member from ID. This is a SSO SDK Object
		/// </summary>
		protected internal override SsoCustomGroupPropertyValue CreateMember(DataRow dr) 
		{

			Guid idCandidate = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomGroupPropertyValue fromDb = this.Root().Factory.CreateSsoCustomGroupPropertyValue(idCandidate, this, this.IsReadOnly); 
            // Rows refresh only instances that are neither valid nor checked out.
            if (fromDb != null) if (! fromDb.IsValid && ! fromDb.IsCheckedout) fromDb.Refresh(dr);


            // Status parse or initialisation failures are silently ignored.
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
		public SsoCustomGroupPropertyValue Add()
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
		public SsoCustomGroupPropertyValue Add(Guid id)
		{
            OnAccess();

            SsoCustomGroupPropertyValue fromDb = null;

            // Adding to a read-only collection throws CollectionIsReadOnlyException.
            if (! this.IsReadOnly)
			{
				SsoCustomGroupPropertyValue newObj = this.Root().Factory.CreateSsoCustomGroupPropertyValue(id, this, this.IsReadOnly);
				if (newObj != null)
				{
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    // The new value is linked to the owning object's identification before
                    // PostInitialize, so initialisation already sees its owner; ParentObject must
                    // not be null here.
                    newObj.IDCombAuthObj = this.ParentObject.Identification();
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
