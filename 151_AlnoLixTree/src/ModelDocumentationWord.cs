/*
 * Represents one Word documentation record of a model with ten persisted columns and moves it
 * between database rows and fields. RefreshMember fills all fields from a DataRow, and
 * UpdateMember writes them into an object array laid out by the table's columns, turning
 * Guid.Empty in the two optional keys into DBNull and back. Public setters call OnAccess when the
 * root allows it, store a value only after CanChange(true) succeeds and then call SetChanged;
 * UpdateWithChildCollections saves a new or checked-out object. The Model, ProjectCommand and
 * ModelSQLList getters resolve stored keys through the root cache, else by loading a filtered
 * collection.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerConnect;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Die Klasse ModelDocumentationWord stellt ein einzelnes Objekt dar.<br />
	/// Es dient zur Verbindung  und Sicherung der Eigenschaften für die Erstellung einer Word-Dokumentation für ein Model mit dem Windows-Server.<br />
    /// </summary>
    public class ModelDocumentationWord : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; ObjectName returns the first and
        /// ObjectType the second.
        /// </summary>
        internal const string CLASSNAME = "ModelDocumentationWord";
        internal const string OBJECT_TYPE = "ModelDocumentationWord";
		internal const bool OBJECTGROUP_SSO = false;

		#region Members

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember,
        /// IdentificationColumn and the Property_ getters, so renaming one changes the column
        /// looked up in every one of these places.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_DESTINATIONFILENAME = "DestinationFilename";
        internal const string MEMBER_TEMPLATENAME = "Templatename";
        internal const string MEMBER_COLUMNSIZE = "Columnsize";
        internal const string MEMBER_HEADER = "Header";
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
        internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";

		#endregion

		#region Properties

		/// <summary>
		/// 
		/// Objekteigenschaft ID des Typs Guid
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		/// <summary>
		/// 
		/// Objekteigenschaft IDModel des Typs Guid
		/// </summary>
		public static string Property_IDModel { get { return MEMBER_IDMODEL; } }

		/// <summary>
		/// 
		/// Objekteigenschaft Name des Typs String
		/// </summary>
		public static string Property_Name { get { return MEMBER_NAME; } }

		/// <summary>
		/// 
		/// Objekteigenschaft Description des Typs String
		/// </summary>
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

		/// <summary>
		/// 
		/// Objekteigenschaft DestinationFilename des Typs String
		/// </summary>
		public static string Property_DestinationFilename { get { return MEMBER_DESTINATIONFILENAME; } }

		/// <summary>
		/// 
		/// Objekteigenschaft Templatename des Typs String
		/// </summary>
		public static string Property_Templatename { get { return MEMBER_TEMPLATENAME; } }

		/// <summary>
		/// 
		/// Objekteigenschaft Columnsize des Typs String
		/// </summary>
		public static string Property_Columnsize { get { return MEMBER_COLUMNSIZE; } }

		/// <summary>
		/// 
		/// Objekteigenschaft Header des Typs String
		/// </summary>
		public static string Property_Header { get { return MEMBER_HEADER; } }

		/// <summary>
		/// 
		/// Objekteigenschaft IDProjectCommand des Typs Guid
		/// </summary>
		public static string Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }

		/// <summary>
		/// 
		/// Objekteigenschaft IDModelSQLList des Typs Guid
		/// </summary>
		public static string Property_IDModelSQLList { get { return MEMBER_IDMODELSQLLIST; } }

		#endregion

		/// <summary>
		/// Names the ten columns that RefreshMember reads and UpdateMember writes; a new column has
		/// to appear in all three places to round-trip.
		/// </summary>
		internal override StringCollection DataMembers()
        { 		// me-template_attribute
			return new StringCollection() { MEMBER_ID, MEMBER_IDMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_DESTINATIONFILENAME, MEMBER_TEMPLATENAME, MEMBER_COLUMNSIZE, MEMBER_HEADER, MEMBER_IDPROJECTCOMMAND, MEMBER_IDMODELSQLLIST }; 		// me-template_attribute
		}

		/// <summary>
		/// m_Name starts as string.Empty and Clear resets it to string.Empty, while the other
		/// string fields start as null and are reset to null.
		/// </summary>
		private string m_Name = string.Empty;
        /// <summary>
        /// Primary key of the record: Identification returns it, Identification(Guid) overwrites
        /// it, and Clear leaves it untouched.
        /// </summary>
        Guid m_ID;
		Guid m_IDModel;
		string m_Description;
		string m_DestinationFilename;
		string m_Templatename;
		string m_Columnsize;
		string m_Header;
		/// <summary>
		/// Guid.Empty in these two keys means no link: UpdateMember writes DBNull for it and
		/// RefreshMember turns DBNull back into Guid.Empty.
		/// </summary>
		Guid m_IDProjectCommand;
		Guid m_IDModelSQLList;
		#region Constructor

		protected  internal ModelDocumentationWord(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Identification

        /// <summary>
        /// Liefert den eindeutigen Schlüssel des Objektes
        /// </summary>
        public override Guid Identification()
        {
            // Returns the stored key without calling OnAccess, unlike IdentificationName, so
            // reading the key here does not trigger a load.
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        { 		// me-template_attribute
			return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		
        /// <summary>
        /// Calls OnAccess before reading m_Name, as the property getters do except ID, History,
        /// ProjectCommandID and ModelSQLListID.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        #endregion

        #region ObjectName

        /// <summary>Liefert den Objekttyp der Instanz.</summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>Liefert den Klassennamen des Objektes.</summary>
		public static string ObjectName()
        {
            return CLASSNAME;
        }
        #endregion

        #region RefreshCollections

        protected override void RefreshCollections()
        {
			if(ID == Guid.Empty) return;
        }

        #endregion
        #region MakeNameUnique
        
        /// <summary>
		/// Der Name dieses Objektes wird nicht eindeutig gemacht.
		/// </summary>
        protected override bool MakeNameUnique()
        {
            return false; 		 // me-template_member_unique
        }
		#endregion
		#region Pass2
		/// <summary>
		/// Resets every member except m_ID after base.Clear, so the object keeps its key while its
		/// data returns to the initial values: an empty name, null texts and Guid.Empty links.
		/// </summary>
		protected  internal override void Clear()
		{
            base.Clear(); 		// me-template_members
			m_IDModel = Guid.Empty;
			m_Name = string.Empty;
            m_Description = null;	
 			m_DestinationFilename = null;	
 			m_Templatename = null;	
 			m_Columnsize = null;	
 			m_Header = null;	
 			m_IDProjectCommand = Guid.Empty;
			m_IDModelSQLList = Guid.Empty;
		} // end of method
		
		/// <summary>
		/// RefreshMember reads all ten columns in one pass, which matches the false returned here.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;		
		}
		
		/// <summary>
		/// Fills all ten fields from one row. ID and IDModel are converted from the cell's ToString
		/// text, so a DBNull there becomes the empty string before DWConvertion.ToGuid sees it;
		/// Name is cast directly, and the other six columns map DBNull to null or Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 						// me-template_attribute_put
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString()); 						// me-template_attribute_put
			m_Name = (string)dr[MEMBER_NAME]; 						// me-template_attribute_put
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) { 						// me-template_attribute_put
				 m_Description = (string)dr[MEMBER_DESCRIPTION]; 						// me-template_attribute_put
			 } else {
				 m_Description = null; 						// me-template_attribute_put
			 }
			if (!(dr[MEMBER_DESTINATIONFILENAME] is DBNull)) { 						// me-template_attribute_put
				 m_DestinationFilename = (string)dr[MEMBER_DESTINATIONFILENAME]; 						// me-template_attribute_put
			 } else {
				 m_DestinationFilename = null; 						// me-template_attribute_put
			 }
			if (!(dr[MEMBER_TEMPLATENAME] is DBNull)) { 						// me-template_attribute_put
				 m_Templatename = (string)dr[MEMBER_TEMPLATENAME]; 						// me-template_attribute_put
			 } else {
				 m_Templatename = null; 						// me-template_attribute_put
			 }
			if (!(dr[MEMBER_COLUMNSIZE] is DBNull)) { 						// me-template_attribute_put
				 m_Columnsize = (string)dr[MEMBER_COLUMNSIZE]; 						// me-template_attribute_put
			 } else {
				 m_Columnsize = null; 						// me-template_attribute_put
			 }
			if (!(dr[MEMBER_HEADER] is DBNull)) { 						// me-template_attribute_put
				 m_Header = (string)dr[MEMBER_HEADER]; 						// me-template_attribute_put
			 } else {
				 m_Header = null; 						// me-template_attribute_put
			 }
			// IDProjectCommand and IDModelSQLList pass through the same ToString conversion;
			// DBNull becomes Guid.Empty, which the ProjectCommand and ModelSQLList getters treat
			// as no link and answer with null.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull)) { 						// me-template_attribute_put
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString()); 						// me-template_attribute_put
			}else {
				m_IDProjectCommand = Guid.Empty; 						// me-template_attribute_put
			}
			if (!(dr[MEMBER_IDMODELSQLLIST] is DBNull)) { 						// me-template_attribute_put
				m_IDModelSQLList = DWConvertion.ToGuid(dr[MEMBER_IDMODELSQLLIST].ToString()); 						// me-template_attribute_put
			}else {
				m_IDModelSQLList = Guid.Empty; 						// me-template_attribute_put
			}
		} // end of method

		/// <summary>
		/// Writes the fields into arr at the positions of the matching columns in dt, so arr must
		/// be as long as dt has columns and every MEMBER_ name must exist there; IndexOf returns -1
		/// for a missing name and arr[-1] throws IndexOutOfRangeException. String fields are
		/// written as they are, including null.
		/// </summary>
		protected  override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_DESTINATIONFILENAME)] = m_DestinationFilename; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_TEMPLATENAME)] = m_Templatename; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_COLUMNSIZE)] = m_Columnsize; 						// me-template_attribute_update
			arr[dt.Columns.IndexOf(MEMBER_HEADER)] = m_Header; 						// me-template_attribute_update
			// Guid.Empty becomes DBNull.Value here, reversing RefreshMember; e.g. after
			// ProjectCommand is set to null the column is saved as DBNull and reads back as
			// Guid.Empty.
			if (m_IDProjectCommand == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value; 						// me-template_attribute_update
			}else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand; 						// me-template_attribute_update
			}
			if (m_IDModelSQLList == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = DBNull.Value; 						// me-template_attribute_update
			}else {
				arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = m_IDModelSQLList; 						// me-template_attribute_update
			}

		} // end of method

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{ 		// me-template_members_lazy_load
			if(!IsValid) return;
		}  // end of method
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves this object only when it is valid and either checked out or new. It returns false
		/// only when that Update call returns false, and true when nothing needed saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{ 		// me-template_reference_update
			if(IsValid) {
                if(IsCheckedout || IsNew) {
                    if(!Update(throwException)) {
                        return false;
                    }
                }
			 } 		// me-template_reference_update
			return true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Reads m_ID without OnAccess; it is the same value Identification returns.
		/// </summary>
		public Guid ID
		{
			get { 
			    return m_ID; 
			}
		}
		
        /// <summary>
        /// The explicit cast throws InvalidCastException if m_Parent holds an object of another
        /// type.
        /// </summary>
        public ModelDocumentationWords Parent
        { 		// me-template_parent
			get
			{
				OnAccess();
				return (ModelDocumentationWords)m_Parent;
			}
		}

        /// <summary>
        /// Each read asks the root's factory for a history collection tied to this object and keeps
        /// no reference to it, so repeated reads call the factory again.
        /// </summary>
        public ModelDocumentationWordHistories History
        {
            get
            {
                ModelDocumentationWordHistories Instance =
                    Root().Factory.CreateModelDocumentationWordHistories(Root(), this);
                return Instance;
            }
        }
 

		public Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set 
			{
				// When the root allows it, OnAccess runs before the change check; if
				// CanChange(true) returns false the new value is dropped and SetChanged is not
				// called. The other plain setters follow the same order.
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_IDModel = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Looks in the root cache first and only queries the server on a miss. Returns null for
		/// Guid.Empty, and this getter calls OnAccess before reading m_IDModel.
		/// </summary>
		public Model Model 
		{
			get
			{
				OnAccess();
                if (m_IDModel != Guid.Empty)
                {
					ITreeBase objBase = Root().Cache.GetObject(m_IDModel);
					if (objBase is Model)
						return (Model)objBase;

					Models objs = Root().Factory.CreateModels(null, IsReadOnly);
					// The filter compares the ID column with the upper-case Guid text, e.g.
					// 0f8fad5b-d9cb-469f-a165-70867728950e becomes
					// ID='0F8FAD5B-D9CB-469F-A165-70867728950E' after WC_PREFIX; the collection
					// has no parent and takes this object's read-only flag.
					objs.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
					return objs[m_IDModel];
				}
				return null;
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_Name = value;
					SetChanged();

				}
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}

		public string DestinationFilename
		{
			get
			{
				OnAccess();
				return m_DestinationFilename;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_DestinationFilename = value;
					SetChanged();
				}
			}
		}

		public string Templatename
		{
			get
			{
				OnAccess();
				return m_Templatename;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_Templatename = value;
					SetChanged();
				}
			}
		}

		public string Columnsize
		{
			get
			{
				OnAccess();
				return m_Columnsize;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_Columnsize = value;
					SetChanged();
				}
			}
		}

		public string Header
		{
			get
			{
				OnAccess();
				return m_Header;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_Header = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the raw key without OnAccess. Its internal setter writes the field directly,
		/// with no CanChange check and no SetChanged call, unlike the ProjectCommand setter.
		/// </summary>
		public Guid ProjectCommandID
		{
			get
			{
				return m_IDProjectCommand;
			}
			internal set
			{
				m_IDProjectCommand = value;
			}
		}

		/// <summary>
		/// Resolves m_IDProjectCommand the same way Model resolves m_IDModel: cache first, then a
		/// filtered ProjectCommands load, and null for Guid.Empty.
		/// </summary>
		public ProjectCommand ProjectCommand 
		{
			get
			{
				OnAccess();
                if (m_IDProjectCommand != Guid.Empty)
                {
					ITreeBase objBase = Root().Cache.GetObject(m_IDProjectCommand);
					if (objBase is ProjectCommand)
						return (ProjectCommand)objBase;

					ProjectCommands objs = Root().Factory.CreateProjectCommands(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
					return objs[m_IDProjectCommand];
				}
				return null;
			}
			// Stores the key only for an object from the same root. A null value and an object
			// from another root both clear the link to Guid.Empty, and SetChanged is called in all
			// three cases once CanChange(true) has passed.
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
							m_IDProjectCommand = value.Identification();
                        }
                        else {
							m_IDProjectCommand = Guid.Empty;
						}
					} else {
						m_IDProjectCommand = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Works like ProjectCommandID for the SQL list key: the internal setter bypasses CanChange
		/// and SetChanged.
		/// </summary>
		public Guid ModelSQLListID
		{
			get
			{
				return m_IDModelSQLList;
			}
			internal set
			{
				m_IDModelSQLList = value;
			}
		}

		/// <summary>
		/// Mirrors ProjectCommand for m_IDModelSQLList, both in the cached lookup and in the
		/// same-root rule of the setter.
		/// </summary>
		public ModelSQLList ModelSQLList 
		{
			get
			{
				OnAccess();
                if (m_IDModelSQLList != Guid.Empty)
                {
					ITreeBase objBase = Root().Cache.GetObject(m_IDModelSQLList);
					if (objBase is ModelSQLList)
						return (ModelSQLList)objBase;

					ModelSQLLists objs = Root().Factory.CreateModelSQLLists(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDModelSQLList.ToString().ToUpper() + "'");
					return objs[m_IDModelSQLList];
				}
				return null;
			}
			set 
			{
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
							m_IDModelSQLList = value.Identification();
                        }
                        else {
							m_IDModelSQLList = Guid.Empty;
						}
					} else {
						m_IDModelSQLList = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		#endregion

	} // end of class definition
		
	

} // end of namespace
