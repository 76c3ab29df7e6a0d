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
    /// A collection of ReportingReportVariableVars objects
	/// </summary>
	public class ReportingReportVariableVars : DataCollectionBase<ReportingReportVariableVar> 
	{
 
		#region CONSTRUCTORS
		/// <summary>
		/// Collection ctor from DWCore
		/// </summary>
		protected internal ReportingReportVariableVars(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) { }
		#endregion


        #region TRASHCAN
	    /// <summary>
	    /// Rummage through the trashcan and returns a collection with all the members 
		/// currently available in it.
	    /// </summary>
		/// <returns><b>ReportingReportVariableVar collection</b> containing the trashed members or null.</returns>
		/// <remarks>
		/// The method wil refresh the collection (from the server) if no instance are available in the trashcan.
		/// The trashcan can be emptied (flush) using the EmptyTrashcan method.
		/// </remarks>
 		public ReportingReportVariableVars RummageTrashcan()
 		{
			CheckTimeStamp();
			OnAccess();
			// Detached read-only trash view; the server is queried only when the local trashcan is
			// empty, and its results are cached back.
			ReportingReportVariableVars   loCollection    = new ReportingReportVariableVars(null, true) { IsTrash = true };
			loCollection.Root(this.Root());
			loCollection.WhereClause             = this.WhereClause;

 
 			foreach(KeyValuePair<Guid, ReportingReportVariableVar> entry in this.TrashCan)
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
					foreach(ReportingReportVariableVar obj in loCollection)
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
        /// Gets the reportingreportvariablevars object type
		/// </summary>
		/// <returns><b>ReportingReportVariableVar</b></returns>
		public override string ObjectType() { return "ReportingReportVariableVar"; }

        
	    /// <summary>
        /// The Identification column for Reporting ReportVariableVars object
		/// </summary>
		/// <returns><b>ID</b></returns>
		internal override string IdentificationColumn(){return "ID";}
        /// <summary>
		/// Returns <b>FALSE</b> since ReportingReportVariableVars object not an Sso Class
		/// </summary>
		/// <returns><b>FALSE</b></returns>
		internal override bool IsSsoMember()	{return false;}

        /// <summary>
		/// Returns <b>TRUE</b> since ReportingReportVariableVars object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool MultipleParentType()	{return true;}

        /// <summary>
		/// Returns <b>TRUE</b> since ReportingReportVariableVars object is a 1-n - collection object
		/// </summary>
		/// <returns><b>TRUE</b></returns>
		internal override bool CheckoutEnabled()	{return true;}
		#endregion	





		#region Member from ID
		/// <summary>
        /// Create new member from ID. This is a none SSO SDK Object
		/// </summary>
		protected internal override ReportingReportVariableVar CreateMember(DataRow dr) 
		{

			Guid idCandidate = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportVariableVar fromDb = this.Root().Factory.CreateReportingReportVariableVar(idCandidate, this, this.IsReadOnly); 
            // Database row data only refreshes instances that are neither valid nor checked out.
            if (fromDb != null) if (! fromDb.IsValid && ! fromDb.IsCheckedout) fromDb.Refresh(dr);


            // A missing StampStatus or initialisation error is swallowed.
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
		public ReportingReportVariableVar Add()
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
		public ReportingReportVariableVar Add(Guid id)
		{
            OnAccess();

            ReportingReportVariableVar fromDb = null;

            if (! this.IsReadOnly)
			{
				ReportingReportVariableVar newObj = this.Root().Factory.CreateReportingReportVariableVar(id, this, this.IsReadOnly);
				if (newObj != null)
				{
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    // The back-reference is set only when the parent is a ReportingReportVariable;
                    // with any other or no parent the new member stays unlinked.
                    if (this.ParentObject != null)
                    {
                        if (this.ParentObject is ReportingReportVariable)
                        {
                            newObj.ReportingReportVariable = this.ParentObject as ReportingReportVariable;
                        }
                     }
                    // PostInitialize runs after the parent link so initialisation sees it.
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
