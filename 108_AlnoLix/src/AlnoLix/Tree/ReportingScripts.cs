namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Xml.Serialization;
	using System.Web.Services;
	using AlnoLix.Tools;
	using ZalneZa.Common;
	using ZalneZa.Common.Application;

	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// A list of objects of type "ReportingScript".
	/// </summary>
	public class ReportingScripts : DataCollectionBase<ReportingScript> {

		#region ReportingScripts Constructors

		protected internal ReportingScripts(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion

		/// <summary>
		/// Removes all deleted instances of this object from memory.
		/// </summary>
		/// <returns>Collection of ReportingScript objects</returns>
		public ReportingScripts RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			// A read-only, parentless trash collection that shares this root and where clause, so
			// Refresh runs the same filter against the deleted rows.
			ReportingScripts ReportingScripts = new ReportingScripts(null, true);
			ReportingScripts.IsTrash = true;
			ReportingScripts.Root(this.Root());
			ReportingScripts.WhereClause = this.WhereClause;

			// read all trash can objects
			foreach (KeyValuePair<Guid, ReportingScript> poolItem in TrashCan) {
				if (poolItem.Value != null) {
					ReportingScripts.InnerDictionary.Add(poolItem.Value.Identification(), poolItem.Value);
				}
			}

			// try to refresh if no objects are available
			if (ReportingScripts.Count == 0) {
				try {
					ReportingScripts.Refresh(true);

					// add found objects to TrashCan Pool
					foreach (ReportingScript b in ReportingScripts) {
						TrashCan[b.Identification()] = b;
					}
				}
				catch (Exception e) {
					ApplicationContext.Log.Error(this.GetType(), e);
				}
			}

			// check if trashcan was emptied meanwhile.. 
			if (ReportingScripts.Count == 0) {
				// Returns null, not an empty collection, when there is nothing in the trash, so
				// callers must check for null.
				return null;
			}

			return ReportingScripts;
		}

		/// <summary>
		/// Returns the loaded instance of this object that is found in this collection by the given namemember.
		/// </summary>
		/// <param name="memberName">The name from which the ID value is fetched.</param>
		/// <returns>An object of type "ReportingScript" matching the given name. No object for the given name was found.</returns>
		public ReportingScript this[string memberName] {
			get {
				CheckTimeStamp();
				OnAccess();

				ReportingScript r = this.Name(memberName);

				if (r == null) {
					// A missing name gives null unless the root is set to make indexers throw.
					if (this.Root().IndexerThrowsException) {
						throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName));
					}
				}

				return r;
			}
		}

		public Boolean ContainsName(String name) {
			return (Name(name) != null);
		}


		/// <summary>
		/// This is a case-insensitive linear scan that uses ToUpper, so the cost grows with the
		/// collection size. When names collide, the first match wins.
		/// </summary>
		private ReportingScript Name(String membername) {
			if(membername == null) {
				return null;
			}

			foreach (ReportingScript t in this) {
				if (t != null && t.Name != null) {
					if(t.Name.ToUpper().Equals(membername.ToUpper())) {
						return t;
					}
				}
			}

			return null;
		}


		/// <summary>
		/// Returns the objecttype for the objects in this collection base.
		/// </summary>
		/// <returns>The name of the object type name as string.</returns>	
		public override string ObjectType() {
			return "ReportingScript";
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
		/// This cast throws InvalidCastException if the collection's parent is not a Reporting.
		/// </summary>
		internal Reporting Parent {
			get {
				return ((Reporting)(this.ParentObject));
			}
		}


		/// <summary>
		/// Factory method wich produces a new Member.
		/// </summary>
		/// <param name="dr">The DataRow containing Information for the 
		/// <paramref name="ReportingScript" /> object to create.</param>
		/// <returns>A new <paramref name="ReportingScript" /> Object.</returns>
		///		
		protected internal override ReportingScript CreateMember(DataRow dr) {
			// create a stub from id
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingScript drb = Root().Factory.CreateReportingScript(id, this, IsReadOnly);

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
		public ReportingScript Add() {
			return Add(Guid.NewGuid());
		}


		/// <summary>
		/// Createmethod for a new object
		/// </summary>
		/// <returns>The created object.</returns>
		public ReportingScript Add(Guid id) {
			OnAccess();

			ReportingScript setObj = null;

			if (!IsReadOnly) {

				ReportingScript drb = Root().Factory.CreateReportingScript(id, this, IsReadOnly);
				if (drb != null) {

					drb.InitStatus(EObjectStatus.Inserted, true);

					// This assumes ParentObject is not null. A parentless collection throws
					// NullReferenceException here.
					drb.IDReporting = ParentObject.Identification();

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
