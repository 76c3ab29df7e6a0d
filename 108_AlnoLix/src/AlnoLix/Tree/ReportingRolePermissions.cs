namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Xml.Serialization;
	using System.Web.Services;
	using AlnoLix.Tools;
	using AlnoLix.Tools.DWConverters.Json;
	using AlnoLix.TreeDb;
	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.CoreAPI;

	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// A list of objects of type "ProjectOrModelRolePermission".
	/// </summary>
	public class ReportingRolePermissions : DataCollectionBase<ReportingRolePermission> {

		#region ReportingRolePermissions Constructors

		protected internal ReportingRolePermissions(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion

		/// <summary>
		/// Removes all deleted instances of this object from memory.
		/// </summary>
		/// <returns>Collection of ReportingRolePermission objects</returns>
		public ReportingRolePermissions RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			// A read-only, parentless trash collection that shares this root and where clause, so
			// Refresh runs the same filter against the deleted rows.
			ReportingRolePermissions ReportingRolePermissions = new ReportingRolePermissions(null, true);
			ReportingRolePermissions.IsTrash = true;
			ReportingRolePermissions.Root(this.Root());
			ReportingRolePermissions.WhereClause = this.WhereClause;

			// read all trash can objects
			foreach (KeyValuePair<Guid, ReportingRolePermission> poolItem in TrashCan) {
				if (poolItem.Value != null) {
					ReportingRolePermissions.InnerDictionary.Add(poolItem.Value.Identification(), poolItem.Value);
				}
			}

			// try to refresh if no objects are available
			if (ReportingRolePermissions.Count == 0) {
				try {
					ReportingRolePermissions.Refresh(true);

					// add found objects to TrashCan Pool
					foreach (ReportingRolePermission b in ReportingRolePermissions) {
						TrashCan[b.Identification()] = b;
					}
				}
				catch (Exception e) {
					ApplicationContext.Log.Error(this.GetType(), e);
				}
			}

			// check if trashcan was emptied meanwhile.. 
			if (ReportingRolePermissions.Count == 0) {
				// Returns null, not an empty collection, when there is nothing in the trash, so
				// callers must check for null.
				return null;
			}

			return ReportingRolePermissions;
		}

		/// <summary>
		/// Returns the objecttype for the objects in this collection base.
		/// </summary>
		/// <returns>The name of the object type name as string.</returns>	
		public override string ObjectType() {
			return "ProjectOrModelRolePermission";
		}

		/// <summary>
		/// The column name to be used as the members identification column.
		/// </summary>
		/// <returns>"ID"</returns>
		internal override String IdentificationColumn() {
			return "ID";
		}

		/// <summary>
		/// Returns true if this object is a member of the Security Object Group (SSO).
		/// </summary>
		/// <returns>A boolean value witch indicates if this object is an SSO object (TRUE) or not (FALSE). </returns>
		internal override Boolean IsSsoMember() {
			return false;
		}

		/// <summary>
		/// Determines whether this data object is part of shared ownership.
		/// </summary>
		/// <returns>Boolean</returns>
		internal override Boolean MultipleParentType() {
			return true;
		}

		/// <summary>
		/// Determines wether this object class supports checkout.
		/// </summary>
		/// <returns>True if this DataObject support multiple modification states. False if this member is read only.</returns>
		internal override Boolean CheckoutEnabled() {
			return true;
		}

		/// <summary>
		/// Factory method wich produces a new Member.
		/// </summary>
		/// <param name="dr">The DataRow containing Information for the 
		/// <paramref name="ReportingRolePermission" /> object to create.</param>
		/// <returns>A new <paramref name="ReportingRolePermission" /> Object.</returns>
		///		
		protected internal override ReportingRolePermission CreateMember(DataRow dr) {
			// create a stub from id
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingRolePermission drb = Root().Factory.CreateReportingRolePermission(id, this, IsReadOnly);

			if (drb != null) {
				// fill in only if drb is not already filled in
				if ((!(drb.IsValid)) && (!(drb.IsCheckedout))) {
					drb.Refresh(dr);
				}

				// A missing or invalid StampStatus is swallowed, and the object is returned
				// without InitStatus or PostInitialize having run.
				try {
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					drb.InitStatus(status, false);
					drb.PostInitialize();
				}
				catch (Exception) {
				}
			}

			return drb;
		}

		/// <summary>
		/// Createmethod for a new object - with a new GUID
		/// </summary>
		/// <returns>The created object.</returns>
		public ReportingRolePermission Add() {
			return Add(Guid.NewGuid());
		}


		/// <summary>
		/// Createmethod for a new object
		/// </summary>
		/// <returns>The created object.</returns>
		public ReportingRolePermission Add(Guid id) {
			OnAccess();

			ReportingRolePermission setObj = null;

			if (!IsReadOnly) {

				ReportingRolePermission drb = Root().Factory.CreateReportingRolePermission(id, this, IsReadOnly);
				if (drb != null) {

					drb.InitStatus(EObjectStatus.Inserted, true);

					// The role link is set only when the parent is a ReportingRole. Under any
					// other parent the new object starts without it.
					if (ParentObject is ReportingRole) {
						drb.ReportingRole = (ReportingRole)ParentObject;
					}

					drb.PostInitialize();

					AddMemberToCollection(drb);
					setObj = drb;
				}
			}
			else {
				throw (new CollectionIsReadOnlyException(this.ObjectType()));
			}

			return setObj;
		}

	}
}
