using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common.Application;
using ZalneZa.Common.Security;
using Torvodex.CrossCutting.Tools.Security;
using ZalneZa.Common;
using Torvodex.CrossCutting.Management;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents ProjectConsolidation
	/// </summary>
	public class ProjectConsolidation : DataObjectBase
	{
		/// <summary>
		/// Column and member names used as keys into data rows and table columns; renaming any of
		/// these breaks loading and saving against the existing schema.
		/// </summary>
		internal const string CLASSNAME = "ProjectConsolidation";
		internal const string OBJECT_TYPE = "ProjectConsolidation";
		/// <summary>
		/// False keeps this type out of the SharedObjects store.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString"; // Unshared-To-StringShared
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLOBJECTDEFINITION = "IDXMLObjectDefinition"; // XMLObjectDefinition-To-ObjectDefinition
		#region FIELDS
		/// <summary>
		/// Built on first read of Oid and cached; it is never reset, so it keeps the ID that was
		/// current at that first read.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id = null;
		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDApplicationBookingStore;
		string m_Name = "";
		string m_Description;
		private Guid m_IDProjectNameSharedString;		// Unshared-To-StringShared
		string m_XML;
		/// <summary>
		/// m_Lazy_XML is true once XML has been loaded or set; m_Changed_XML marks an unsaved edit
		/// so the value is kept when unchanged lazy data is freed.
		/// </summary>
		private bool m_Lazy_XML, m_Changed_XML;
		private Guid m_IDXMLObjectDefinition;		// XMLObjectDefinition-To-ObjectDefinition
		#endregion FIELDS
		#region PROPERTY ACCESSORS
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_ID 	{ get { return MEMBER_ID; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_IDProject 	{ get { return MEMBER_IDPROJECT; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_IDApplicationBookingStore 	{ get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_Name 	{ get { return MEMBER_NAME; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_Description 	{ get { return MEMBER_DESCRIPTION; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_IDProjectNameSharedString 	{ get { return MEMBER_IDPROJECTNAMESHAREDSTRING; } } // Unshared-To-StringShared
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_XML 	{ get { return MEMBER_XML; } }
		/// <summary>
		/// Get Property reference
		/// </summary>
		public static string Property_IDXMLObjectDefinition 	{ get { return MEMBER_IDXMLOBJECTDEFINITION; } } // XMLObjectDefinition-To-ObjectDefinition
		#endregion PROPERTY ACCESSORS
		#region PROPERTIES
		/// <summary>
		/// Lists every persisted column, including XML even though it is loaded lazily; keep it in
		/// step with RefreshMember and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID,
			                                MEMBER_IDPROJECT,
			                                MEMBER_IDAPPLICATIONBOOKINGSTORE,
			                                MEMBER_NAME,
			                                MEMBER_DESCRIPTION,
			                                MEMBER_IDPROJECTNAMESHAREDSTRING, // Unshared-To-StringShared
			                                MEMBER_XML,
			                                MEMBER_IDXMLOBJECTDEFINITION // XMLObjectDefinition-To-ObjectDefinition
			};
		}
		#endregion PROPERTIES
		#region CONSTRUCTORS
		/// <summary>
		/// A consolidation can sit under more than one parent type, so the parent collection is
		/// typed loosely here.
		/// </summary>
		protected internal ProjectConsolidation(DataCollectionBase<ProjectConsolidation> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		} // Constructor
		#endregion CONSTRUCTORS
		#region IMPLEMENTED BUSINESS METHODS
		/// <summary>
		/// Get identification string
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		} // Identification
		/// <summary>
		/// Set identification string
		/// </summary>
		/// <param name="ID">New ID</param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		} // Identification
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		} // IdentificationColumn
		/// <summary>
		/// Signals storing of object in SharedObjects store
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		} // IsSsoMember
		/// <summary>
		/// Get value to indicate whether there are more than one parent type
		/// </summary>
		internal override bool MultipleParentType()
		{
			// True because the IDApplicationBookingStore setter can move this object to another
			// parent collection.
			return true;
		} // MultipleParentType
		/// <summary>
		/// Get identification name
		/// </summary>
		public override string IdentificationName()
		{
			// Loads the members first, so the name is not empty on an object that has not been
			// read yet.
			OnAccess();
			return m_Name;
		} // IdentificationName
		/// <summary>
		/// Get type name
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		} // ObjectType
		
		/// <summary>
		/// Get object name
		/// </summary>
		public static string ObjectName()
		{
			return CLASSNAME;
		} // ObjectName

		/// <summary>
		/// Refresh collections after saving
		/// </summary>
		protected override void RefreshCollections()
		{
		} // RefreshCollections
		/// <summary>
		/// Get value to indicate whether to change name to keep name unique
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// Duplicate names are left as they are rather than renamed.
			return false;
		} // MakeNameUnique
		#endregion IMPLEMENTED BUSINESS METHODS
		#region IMPLEMENTED DATA ACCESS METHODS
		/// <summary>
		/// Clear data
		/// </summary>
		protected internal override void Clear()
		{
			// m_ID is left alone so the object keeps its identity after a clear; lazy flags are
			// not reset here.
			base.Clear();
			m_IDProject = Guid.Empty;
			m_IDApplicationBookingStore = Guid.Empty;
			m_Name = "";
			this.m_Description = null;
			this.m_IDProjectNameSharedString = Guid.Empty;
			this.m_XML = null;
			this.m_IDXMLObjectDefinition = Guid.Empty;
		} // Clear
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Refresh data
		/// </summary>
		/// <param name="dr">data row with data to show</param>
		internal override void RefreshMember(DataRow dr)
		{
			// ID and IDApplicationBookingStore are read without a DBNull check, so both columns
			// must be non-null in the row.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			if (!(dr[MEMBER_IDPROJECT] is System.DBNull))
			   m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			else
	               m_IDProject = Guid.Empty;

			// Required link to the owning store; no DBNull check, unlike IDProject.
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			// A direct cast, so a DBNull Name in the row throws.
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			   this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
	               this.m_Description = null;
			// The XML column is not read here; LoadLazy reads it on demand.
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull))			// Unshared-To-StringShared
			   this.m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			else
	               this.m_IDProjectNameSharedString = Guid.Empty;
			if (!(dr[MEMBER_IDXMLOBJECTDEFINITION] is System.DBNull))				// XMLObjectDefinition-To-ObjectDefinition
				this.m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString());
			else
	               this.m_IDXMLObjectDefinition = Guid.Empty;
		} // RefreshMember
		/// <summary>
		/// Update object in table referenced by DataTable (usually empty)
		/// </summary>
		/// <param name="dt">empty datatable with data to store</param>
		/// <param name="arr">array of objects with data to store</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads XML before writing so an unloaded XML is not saved as null over the stored
			// value.
			if (!LazyLoaded())
				LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// Guid.Empty stands for "no reference" and is saved as DBNull, which mirrors how
			// RefreshMember reads it back.
			if (m_IDProject==Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// No DBNull mapping; a null description is put into the array as null.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if (m_IDProjectNameSharedString==Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;		// Unshared-To-StringShared
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;		// Unshared-To-StringShared
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			if (m_IDXMLObjectDefinition==Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = System.DBNull.Value;		// XMLObjectDefinition-To-ObjectDefinition
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;		// XMLObjectDefinition-To-ObjectDefinition
		} // UpdateMember
		/// <summary>
		/// Signals that all all fields (Members) has been written to datarow
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// Runs after all columns are written, so a saved XML can be freed again by
			// FreeUnchangedLazyProperties.
			m_Changed_XML = false;
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Same as "not loaded yet, or reload asked for"; with refresh false an already
				// loaded or locally edited XML is left as it is.
				if (m_Lazy_XML == false || (m_Lazy_XML == true && refresh != false))
				{
					if (!(dr[MEMBER_XML] is System.DBNull))
						m_XML = (string)dr[MEMBER_XML];
					else
						m_XML = null;
					m_Lazy_XML = true;
					// A freshly read value counts as unchanged.
					m_Changed_XML = false;
				}
			}
		} // LoadLazy
		/// <summary>
		/// Frees memory by dropping XML that was loaded but not edited; edited XML is kept until it
		/// is saved. The recursive flag has no effect since there are no child collections.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XML == true && m_Changed_XML == false)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written; others return true without touching
				// the database.
				if (IsCheckedout || IsNew)
				{
					// With throwException false, a failed save comes back as false here.
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		} // UpdateWithChildCollections
		#endregion IMPLEMENTED DATA ACCESS METHODS
		#region PUBLIC BUSINESS METHODS
		/// <summary>
		/// Get Guid representation of this instance.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		} // ID
		/// <summary>
		/// Get Guid representation of this instance.
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
		} // Oid
		/// <summary>
		/// Get collection of related ProjectConsolidationHistories instances
		/// </summary>
		public ProjectConsolidationHistories History
		{
			// A new history collection is created on every read; callers should keep the result
			// rather than read the property again and again.
			get { ProjectConsolidationHistories col = Root().Factory.CreateProjectConsolidationHistories(Root(), this); return col; }
		} // History
		/// <summary>
		/// Property IDProject
		/// </summary>
		public Guid IDProject
		{
			get { OnAccess(); return m_IDProject; }
			// Checks only whether the object may change and then sets the value; unlike
			// IDApplicationBookingStore it does not re-parent.
			set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (this.CanChange(true)) { m_IDProject = value; SetChanged(); } }
		} // IDProject

		/// <summary>
		/// Property IDApplicationBookingStore
		/// </summary>
		public Guid IDApplicationBookingStore
		{
			get { OnAccess(); return m_IDApplicationBookingStore; }
			set 
			{ 
				if (Root().AllowSetterToRefreshMember) 
					OnAccess(); 	
				
				if (this.CanChange(true)) 
				{ 
					m_IDApplicationBookingStore = value;

					// After the ID changes, the object is moved into the new store's
					// ProjectConsolidations collection so the tree matches the foreign key;
					// nothing moves when the store cannot be resolved.
					if (ApplicationBookingStore != null && !Parent.Equals(ApplicationBookingStore.ProjectConsolidations))
						{
		                ApplicationContext.Log.Debug(GetType(), 101, "ProjectConsolidation {0} is changing Parent to {1}",
		                    Identification(), ApplicationBookingStore.Identification());
							
						Parent = ApplicationBookingStore.ProjectConsolidations;
					}			
					
					SetChanged(); 
				}
			}
		} // IDApplicationBookingStore

		/// <summary>
		/// Property ApplicationBookingStore
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get 
			{ 
				OnAccess();
				if (m_IDApplicationBookingStore != Guid.Empty) 
				{ 
					// The cache is tried first; on a miss, a separate collection filtered on the
					// upper-case ID string is loaded.
					ITreeBase node = Root().Cache.GetObject(m_IDApplicationBookingStore);
					if (node is ApplicationBookingStore)
						return (ApplicationBookingStore)node; 
					ApplicationBookingStores coll = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + this.m_IDApplicationBookingStore.ToString().ToUpper() + "'");
					// Returns whatever the indexer gives when no row matches the ID.
					return coll[m_IDApplicationBookingStore];
				} 
				else 
				{ 
					return null; 
				} 
			}
		} // ApplicationBookingStore

		/// <summary>
		/// Property Name
		/// </summary>
		public string Name
		{
			get { OnAccess(); return m_Name; }
			set 
			{  
				if (Root().AllowSetterToRefreshMember) 
					OnAccess(); 

				if (this.CanChange(true)) 
				{ 
					m_Name = value; 
					SetChanged(); 
				} 
			}
		} // Name
		/// <summary>
		/// Property Description
		/// </summary>
		public string Description
		{
			get { OnAccess(); return this.m_Description; }
			set 
			{ 
				if (Root().AllowSetterToRefreshMember) 
					OnAccess(); 
				
				if (this.CanChange(true)) 
				{ 
					this.m_Description = value; 
					SetChanged(); 
				} 
			}
		} // Description
		/// <summary>
		/// For internal use
		/// </summary>
		public Guid ProjectNameSharedStringID			// Unshared-To-StringShared
		{														// Unshared-To-StringShared
			// Raw ID access with no OnAccess and no SetChanged, so setting it does not mark the
			// object dirty.
			get { return this.m_IDProjectNameSharedString; }			// Unshared-To-StringShared
			internal set { this.m_IDProjectNameSharedString = value; }
		}														// Unshared-To-StringShared
		/// <summary>
		/// Property ProjectNameSharedString
		/// </summary>
		public ProjectSharedString ProjectNameSharedString			// Unshared-To-StringShared
		{																// Unshared-To-StringShared
			get																	// Unshared-To-StringShared
			{ 
				OnAccess(); 																// Unshared-To-StringShared

				if (this.m_IDProjectNameSharedString != Guid.Empty) 										// Unshared-To-StringShared
				{ 															// Unshared-To-StringShared
					ITreeBase node = Root().Cache.GetObject(m_IDProjectNameSharedString);			// Unshared-To-StringShared
					if (node is ProjectSharedString)												// Unshared-To-StringShared
						return (ProjectSharedString)node; 												// Unshared-To-StringShared
					ProjectSharedStrings coll = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);		// Unshared-To-StringShared
					coll.Init(WC_PREFIX + "ID='" + this.m_IDProjectNameSharedString.ToString().ToUpper() + "'");		// Unshared-To-StringShared
					return coll[m_IDProjectNameSharedString];											// Unshared-To-StringShared
				} 															// Unshared-To-StringShared
				else 															// Unshared-To-StringShared
				{ 															// Unshared-To-StringShared
					return null; 																// Unshared-To-StringShared
				} 															// Unshared-To-StringShared
			}																	// Unshared-To-StringShared
			set																	// Unshared-To-StringShared
			{ 																	// Unshared-To-StringShared
				if (Root().AllowSetterToRefreshMember) 												// Unshared-To-StringShared
					OnAccess(); 																// Unshared-To-StringShared

				if (this.CanChange(true)) 													// Unshared-To-StringShared
				{ 															// Unshared-To-StringShared
					if (value != null)														// Unshared-To-StringShared
					{															// Unshared-To-StringShared
						// Only objects from the same Root are linked; an object from another tree
						// clears the reference instead of storing a foreign ID.
						if (this.Root() == value.Root())									// Unshared-To-StringShared
							this.m_IDProjectNameSharedString = value.Identification();				// Unshared-To-StringShared
						else															// Unshared-To-StringShared
							this.m_IDProjectNameSharedString = Guid.Empty;					// Unshared-To-StringShared
					}															// Unshared-To-StringShared
					else														// Unshared-To-StringShared
					{															// Unshared-To-StringShared
						this.m_IDProjectNameSharedString = Guid.Empty;						// Unshared-To-StringShared
					}															// Unshared-To-StringShared
					SetChanged(); 														// Unshared-To-StringShared
				} 															// Unshared-To-StringShared
			}																	// Unshared-To-StringShared
		} // ProjectNameSharedString	// Unshared-To-StringShared

		/// <summary>
		/// Property XML
		/// </summary>
		public string XML
		{
			get 
                { 
			    OnAccess(); 
				// XML is first read on demand here; after that the cached value is returned until
				// it is freed again.
				if (!this.m_Lazy_XML && !LazyLoaded())
					LoadLazyProperties(true);
                return m_XML; 
			} 
			set 
			{  
				if (Root().AllowSetterToRefreshMember) 
					OnAccess(); 

				if (this.CanChange(true)) 
				{ 
				    this.m_XML = value; 
					// Marked loaded and changed so a later LoadLazy without refresh, or a free,
					// does not discard the new value.
					this.m_Lazy_XML = true;
					this.m_Changed_XML = true;
					SetChanged(); 
				} 
			}
		} // XML
		/// <summary>
		/// For internal use
		/// </summary>
		public Guid XMLObjectDefinitionID		// XMLObjectDefinition-To-ObjectDefinition
		{														// XMLObjectDefinition-To-ObjectDefinition
			get { return this.m_IDXMLObjectDefinition; }			// XMLObjectDefinition-To-ObjectDefinition
			// Raw ID setter; it does not call SetChanged.
			internal set { this.m_IDXMLObjectDefinition = value; }	// XMLObjectDefinition-To-ObjectDefinition
		}														// XMLObjectDefinition-To-ObjectDefinition
		/// <summary>
		/// Property XMLObjectDefinition
		/// </summary>
		public XMLType XMLObjectDefinition		// XMLObjectDefinition-To-ObjectDefinition
		{																// XMLObjectDefinition-To-ObjectDefinition
			get																	// XMLObjectDefinition-To-ObjectDefinition
			{ 
				OnAccess(); 																// XMLObjectDefinition-To-ObjectDefinition

				if (this.m_IDXMLObjectDefinition != Guid.Empty) 										// XMLObjectDefinition-To-ObjectDefinition
				{ 															// XMLObjectDefinition-To-ObjectDefinition
					ITreeBase node = Root().Cache.GetObject(m_IDXMLObjectDefinition);			// XMLObjectDefinition-To-ObjectDefinition
					if (node is XMLType)												// XMLObjectDefinition-To-ObjectDefinition
						return (XMLType)node; 												// XMLObjectDefinition-To-ObjectDefinition
					XMLTypes coll = Root().Factory.CreateXMLTypes(null, IsReadOnly);		// XMLObjectDefinition-To-ObjectDefinition
					coll.Init(WC_PREFIX + "ID='" + this.m_IDXMLObjectDefinition.ToString().ToUpper() + "'");		// XMLObjectDefinition-To-ObjectDefinition
					return coll[m_IDXMLObjectDefinition];											// XMLObjectDefinition-To-ObjectDefinition
				} 															// XMLObjectDefinition-To-ObjectDefinition
				else 															// XMLObjectDefinition-To-ObjectDefinition
				{ 															// XMLObjectDefinition-To-ObjectDefinition
					return null; 																// XMLObjectDefinition-To-ObjectDefinition
				} 															// XMLObjectDefinition-To-ObjectDefinition
			}																	// XMLObjectDefinition-To-ObjectDefinition
			set																	// XMLObjectDefinition-To-ObjectDefinition
			{ 																	// XMLObjectDefinition-To-ObjectDefinition
				if (Root().AllowSetterToRefreshMember) 												// XMLObjectDefinition-To-ObjectDefinition
					OnAccess(); 																// XMLObjectDefinition-To-ObjectDefinition

				if (this.CanChange(true)) 													// XMLObjectDefinition-To-ObjectDefinition
				{ 															// XMLObjectDefinition-To-ObjectDefinition
					if (value != null)														// XMLObjectDefinition-To-ObjectDefinition
					{															// XMLObjectDefinition-To-ObjectDefinition
						// As with ProjectNameSharedString, a definition from another Root is
						// stored as Guid.Empty.
						if (this.Root() == value.Root())									// XMLObjectDefinition-To-ObjectDefinition
							this.m_IDXMLObjectDefinition = value.Identification();				// XMLObjectDefinition-To-ObjectDefinition
						else															// XMLObjectDefinition-To-ObjectDefinition
							this.m_IDXMLObjectDefinition = Guid.Empty;					// XMLObjectDefinition-To-ObjectDefinition
					}															// XMLObjectDefinition-To-ObjectDefinition
					else														// XMLObjectDefinition-To-ObjectDefinition
					{															// XMLObjectDefinition-To-ObjectDefinition
						this.m_IDXMLObjectDefinition = Guid.Empty;						// XMLObjectDefinition-To-ObjectDefinition
					}															// XMLObjectDefinition-To-ObjectDefinition
					SetChanged(); 														// XMLObjectDefinition-To-ObjectDefinition
				} 															// XMLObjectDefinition-To-ObjectDefinition
			}																	// XMLObjectDefinition-To-ObjectDefinition
		} // XMLObjectDefinition	// XMLObjectDefinition-To-ObjectDefinition
		#endregion PUBLIC BUSINESS METHODS
	}
}
