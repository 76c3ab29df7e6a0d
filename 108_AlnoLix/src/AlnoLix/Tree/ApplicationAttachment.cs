/*
 * Maps one database row to an attachment that links a booking store to an application object,
 * which must be either an ApplicationBookingData or an ApplicationParticipationChange.
 * RefreshMember copies the row's columns into the private fields, and UpdateMember writes them
 * back into a DataTable value array by column name, so both depend on the MEMBER_ column
 * constants. Reference getters look an ID up first in the root's cache and then by initializing a
 * factory-made collection with an ID filter. Setters act only when CanChange(true) allows and end
 * with SetChanged. Changing IDApplicationBookingStore can also move the object into that store's
 * ApplicationAttachments collection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object that represents a persistant ApplicationAttachment
	/// </summary>
	public class ApplicationAttachment : DataObjectBase
	{
		#region Constants

		/// <summary>
		/// OBJECT_TYPE is the value that ObjectType and ObjectName return.
		/// </summary>
		internal const string CLASSNAME = "ApplicationAttachment";
		internal const string OBJECT_TYPE = "ApplicationAttachment";
		/// <summary>
		/// Returned by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names used to read the DataRow and fill the DataTable array, and listed by
		/// DataMembers.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		internal const string MEMBER_IDAPPLICATIONOBJECT = "IDApplicationObject";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_DEFINITION = "Definition";

		#endregion Constants

        /// <summary>
        /// ObjectId for m_ID, built on the first read of Oid and reused after that.
        /// </summary>
        private ZalneZa.Common.ObjectId _id = null;

		#region Member Fields

		/// <summary>
		/// Primary key; set only through Identification(Guid) or RefreshMember, and left untouched
		/// by Clear.
		/// </summary>
		private System.Guid m_ID;			    //PK
		private System.Guid m_IDApplicationBookingStore;
        private System.Guid m_IDApplicationObject;
		/// <summary>
		/// Null means no description; RefreshMember turns DBNull into null.
		/// </summary>
		private string m_Description = null;	    
		/// <summary>
		/// Empty string by default, and Clear restores that same default.
		/// </summary>
		private string m_Definition = "";			

		#endregion Member Fields

        /// <summary>
        /// Wraps the stored Guid in a new ObjectId on every read, even when it is Guid.Empty,
        /// without resolving the referenced object.
        /// </summary>
        public ZalneZa.Common.ObjectId ApplicationObjectId { get { return new ZalneZa.Common.ObjectId(m_IDApplicationObject); } }

        public DataObjectBase ApplicationObject
        {
            get
            {
                // Guid.Empty means there is no reference, so the getter skips to returning null.
                if (m_IDApplicationObject != System.Guid.Empty)
                {
                    // The cache is checked first, so an object that is already loaded is returned
                    // without a query.
                    ITreeBase child = Root().Cache.GetObject(m_IDApplicationObject);

                    if (child is ApplicationBookingData)
                        return child as ApplicationBookingData;

                    if (child is ApplicationParticipationChange)
                        return child as ApplicationParticipationChange;

                    // A cached object of any other type is treated as inconsistent data and throws
                    // rather than being skipped.
                    if (child != null)
                        throw new Tools.DWCoreException(this.GetType(), "Database inconsistency detected. Unexpected object type {0} found when resolving property {1} of {2} ({3})", child.ObjectType(), m_IDApplicationObject, ObjectType(), ID);

                    // On a cache miss, ApplicationBookingData is queried first and
                    // ApplicationParticipationChange second. Each query filters by an upper-cased
                    // Guid string, so a Guid that prints as ab12… is matched as 'AB12…'.
                    ApplicationBookingDatas dataColl = Root().Factory.CreateApplicationBookingDatas(null, this.IsReadOnly);
                    dataColl.Init(WC_PREFIX + "ID='" + m_IDApplicationObject.ToString().ToUpper() + "'");
                    if (dataColl.Count > 0)
                        return dataColl[m_IDApplicationObject];

                    ApplicationParticipationChanges pcColl = Root().Factory.CreateApplicationParticipationChanges(null, this.IsReadOnly);

                    pcColl.Init(WC_PREFIX + "ID='" + m_IDApplicationObject.ToString().ToUpper() + "'");
                    if (pcColl.Count > 0)
                        return pcColl[m_IDApplicationObject];

                }

                // Reached when the ID is empty or when neither collection holds a row with that
                // ID.
                return null;
            }
            set
            {
                // When CanChange(true) refuses, the value is ignored and nothing is marked
                // changed.
                if (CanChange(true))
                {
                    // Clearing before the checks is what lets a null value remove the reference.
                    m_IDApplicationObject = System.Guid.Empty;
                    if (value != null)
                    {
                        // Only objects from the same root may be referenced; otherwise this throws
                        // with both roots' CosID values.
                        if (Root() == value.Root())
                        {
                            // Both accepted types store their Identification. Any other type
                            // throws, naming the two accepted types.
                            if (value is ApplicationBookingData)
                                m_IDApplicationObject = value.Identification();
                            else if (value is ApplicationParticipationChange)
                                m_IDApplicationObject = value.Identification();
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Type, this.ObjectType(), new string[] { ApplicationBookingData.ObjectName(), ApplicationParticipationChange.ObjectName() }, value.ObjectType());

                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    // Runs both when a reference is set and when it is cleared by null.
                    SetChanged();
                }
            }
        }

        #region Enumeration of all Member Fields

        /// <summary>
		/// Property name for ID
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		/// <summary>
		/// Property name for IDApplicationBookingStore
		/// </summary>
		public static string Property_IDApplicationBookingStore { get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; } } 

		/// <summary>
		/// Property name for IDApplicationObject
		/// </summary>
		public static string Property_IDApplicationObject { get { return MEMBER_IDAPPLICATIONOBJECT; } } 
				
		/// <summary>
		/// Property name for Description
        /// </summary>
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } } 

		/// <summary>
		/// Property name for Definition
        /// </summary>
        public static string Property_Definition { get { return MEMBER_DEFINITION; } } 

		#endregion Enumeration of all Member Fields

		#region Support of Interface IDataObjectBase

		/// <summary>
		/// Returns all members of ApplicationAttachment
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// The same column names that RefreshMember and UpdateMember use.
			return new StringCollection { 
				MEMBER_ID,
				MEMBER_IDAPPLICATIONBOOKINGSTORE,
				MEMBER_IDAPPLICATIONOBJECT,
				MEMBER_DESCRIPTION,
                MEMBER_DEFINITION
				};
		}

		#endregion Support of Interface IDataObjectBase

		/// <summary>
		/// Creates an ApplicationAttachment within the given collection
		/// </summary>
		protected internal ApplicationAttachment(DataCollectionBase<ApplicationAttachment> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{}

		#region Support for applications

		/// <summary>
		/// The Guid key lives in m_ID, and its column is ID.
		/// </summary>
		public override System.Guid Identification() { return m_ID; }
		internal override void Identification(System.Guid ID){ m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		public override string IdentificationName()
			{
				// This type has no identifying name, so the result is an empty string.
				return "";
			}

		public override string ObjectType() { return OBJECT_TYPE; }
		 
		public static string ObjectName() { return OBJECT_TYPE; }
		 

		/// <summary>
		/// For internal use only
		/// </summary>
		protected override void RefreshCollections()
		{
			// The body ends after this empty-ID check, so the method does nothing in either case.
			if(ID == System.Guid.Empty) return;
			}

		/// <summary>
		/// do not use this - it is not intended to be overwritten anyway
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// each object of this type must make sure that once c
			// created, its name or another type definition member (parent)
			// never is altered in a way so that is not unique anymore

			// use the setter of IdentificationName or set any other 
			// unique type defining member in such cases

			// return true after obejct has been altered into unique
			return false;
		}

		protected internal override void Clear()
		{
			// The base is cleared first; m_ID is not reset, so the object keeps its identity.
			base.Clear();
							m_IDApplicationBookingStore = System.Guid.Empty;
			m_IDApplicationObject = System.Guid.Empty;
			m_Description = null;
							m_Definition = "";
					}

		/// <summary>
		/// Returns false, which fits the empty LoadLazy and FreeUnchangedLazyProperties bodies:
		/// every column is read at once in RefreshMember.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns are read through their string text and converted with
			// DWConvertion.ToGuid.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			this.m_IDApplicationObject = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONOBJECT].ToString());
			// A DBNull description becomes null, while Definition is cast straight to string.
			if (dr[MEMBER_DESCRIPTION] is DBNull)
				this.m_Description = null;
			else 
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			this.m_Definition = (string)dr[MEMBER_DEFINITION];
        }

		/// <summary>
		/// Each value lands in the slot found by its column name, so placement follows the
		/// DataTable's column order, not the order of these lines.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = this.m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONOBJECT)] = this.m_IDApplicationObject;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_DEFINITION)] = this.m_Definition;
		}

		/// <summary>
		/// Nothing to reset after a write, because this type keeps no lazy or change flags.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only a valid object that is checked out or new is written; the recursive argument has no
		/// effect here.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				// A failed Update returns false at once. Otherwise the result is true, which also
				// covers the case where nothing needed writing.
				if (!Update(throwException)) return false;
			}
			return true;
		}
        #endregion Support for applications

        #region Members

        /// <summary>
        /// Returns the raw key without calling OnAccess.
        /// </summary>
        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Returns the unique ID of the current object
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

		/// <summary>
		/// Returns all historical versions of the current object
		/// </summary>
		public ApplicationAttachmentHistories History 
		{ 
			get 
			{ 
				// A new history collection is created on every read, scoped to the root and to
				// this object.
				ApplicationAttachmentHistories c = Root().Factory.CreateApplicationAttachmentHistories (Root(), this);
				return c;
			} 
		}
		/// <summary>
		/// Reference to IDApplicationBookingStore
		/// </summary>
		public System.Guid IDApplicationBookingStore 
		{ 
			get 
			{ 
				OnAccess();
				return this.m_IDApplicationBookingStore; 
			} 
			set 
			{ 
                // OnAccess runs before a change only when the root allows setters to refresh
                // members.
                var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					// The field is assigned before the check below because ApplicationBookingStore
					// resolves from this field.
					this.m_IDApplicationBookingStore = value;

                    // If the new store resolves and this object sits in a different collection,
                    // the object is moved into the store's ApplicationAttachments and the move is
                    // logged.
                    if (this.ApplicationBookingStore != null && !this.Parent.Equals(this.ApplicationBookingStore.ApplicationAttachments))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationAttachment {0} is changing Parent to {1}", this.Identification(), this.ApplicationBookingStore.Identification());
                        this.Parent = this.ApplicationBookingStore.ApplicationAttachments;
                    }

                    SetChanged();
				}
			}
		}

		/// <summary>
		/// Getter for referenced object
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{ 
			get 
			{
				// An empty ID returns null here rather than throwing.
				if (this.m_IDApplicationBookingStore != System.Guid.Empty)
				{
					// Cache first; on a miss, an ApplicationBookingStores collection filtered by
					// the upper-cased ID is loaded and indexed by the Guid.
					ITreeBase child = Root().Cache.GetObject(this.m_IDApplicationBookingStore); 
					if (child is ApplicationBookingStore) return (ApplicationBookingStore)child; 
		
					ApplicationBookingStores coll = Root().Factory.CreateApplicationBookingStores(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + this.m_IDApplicationBookingStore.ToString().ToUpper() + "'");
					return coll[this.m_IDApplicationBookingStore];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Getter/setter for Description
		/// </summary>
		public string Description 
		{ 
			get 
			{
				OnAccess();
				return m_Description; 
			} 
			set 
			{ 
                var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					// Null is accepted and reaches UpdateMember unchanged as the Description
					// value.
					m_Description = value; 
					SetChanged();
				}
			} 
		}
		/// <summary>
		/// Getter/Setter for Definition
		/// </summary>
		public string Definition 
		{ 
			get 
			{
				OnAccess();
				return m_Definition; 
			} 
			set 
			{ 
                var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					// Works like the Description setter; only Clear and the field initializer fall
					// back to the empty-string default.
					this.m_Definition = value; 
					SetChanged();
				}
			} 
		}
		#endregion Members
	}
}
