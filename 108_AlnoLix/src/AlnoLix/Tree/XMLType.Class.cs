/***********************************************************************
 * 
 * THIS IS A GENERATED FILE!                                           
 * 
 * Generated: 2012-04-02 13:26:24
 * 
 * CHANGES TO THIS FILE WILL BE LOST AFTER REGENERATION!
 * 
 * Project:   Dynamic Workbench Core
 * File:      XMLType.cs
 * Created:   2012-04-02
 * 
 ***********************************************************************/

using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.ComponentModel;

using AlnoLix;
using AlnoLix.Server;
using AlnoLix.Exceptions;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.MetaData;


namespace AlnoLix.Tree
{
	#region Class XMLType

	/// <summary>
	/// Class repesentig a Business Logic object of type XMLType
	/// <para>
	/// Description: The XMLType table is used to save XML type definitions
	/// used for field definitions in the Db table.
	/// This means for every different xml type that is to be used
	/// a row must be defined in the XMLType table.
	/// Note: the Prefix is used to distinguish between xml types of different origin 
	/// e.g. the dw uses the dw prefix , outlook uses the ol prefix and so on.
	/// This is to avoid type naming conflicts.
	/// </para>
	/// <para>
	/// Class is part of of DEFAULT Dorveren Namespace
	/// </para>
	/// <para>
	/// GENERATOR VERSION: 4.0.93.0
	/// </para>
	/// </summary>


public class XMLType : DataObjectBase
	{

		#region Constants

		internal const string CLASSNAME = "XMLType";
		internal const string OBJECT_TYPE = "XMLType";
		internal const bool OBJECTGROUP_SSO = false;

		// member constants
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_VERSION = "Version";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_XSD = "XSD";
		internal const string MEMBER_DEFAULTXML = "DefaultXML";

		#endregion

		#region ObjectId

			private ZalneZa.Common.ObjectId _id;

		#endregion

		#region Properties

		internal Guid m_ID;

		internal String m_Version = "";

		internal String m_Description;

		private String m_XSD = "";
		private bool m_Lazy_XSD;
		private bool m_Changed_XSD;

		private String m_DefaultXML;
		private bool m_Lazy_DefaultXML;
		private bool m_Changed_DefaultXML;

		#endregion

		#region ctor

		protected internal XMLType(DataCollectionBase<XMLType> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion

		#region Property Names

 
		public static string Property_ID {
			get { return MEMBER_ID; }
		}

 
		public static string Property_Name {
			get { return MEMBER_NAME; }
		}

 
		public static string Property_Version {
			get { return MEMBER_VERSION; }
		}

 
		public static string Property_Description {
			get { return MEMBER_DESCRIPTION; }
		}

 
		public static string Property_XSD {
			 
			get { return MEMBER_XSD; }
			 
			}

 
		public static string Property_DefaultXML {
			 
			get { return MEMBER_DEFAULTXML; }
			 
			}

	#endregion

		#region DataMembers collection

		/// <summary>
		/// Column names this object maps. They must match the member constants used by
		/// RefreshMember and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection x = new StringCollection();

			x.Add(MEMBER_ID);

			x.Add(MEMBER_NAME);

			x.Add(MEMBER_VERSION);

			x.Add(MEMBER_DESCRIPTION);

			x.Add(MEMBER_XSD);

			x.Add(MEMBER_DEFAULTXML);
			return x;
		}
		#endregion

		#region implemented abstract members of DataObjectBase

		public override Guid Identification() {
			return m_ID;
		}

		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override String IdentificationColumn() {
			return MEMBER_ID; 
		}

		internal override bool IsSsoMember() {
			//SSO-Member Indicator
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Instances may belong to collections under more than one parent type.
		/// </summary>
		internal override bool MultipleParentType() {
			return true;
		}

		/// <summary>
		/// Rreturns a string that represents key members of 
		///  current DataObject that can de used to identify and select the object.
		/// </summary>
		public override string IdentificationName() {
			// OnAccess runs first so the name is current before it is returned.
			OnAccess();
			return this.m_Name;
		}

		/// <summary>
		/// Returns the type of this DataObject.
		/// </summary>
		/// <returns> The type of the ojeek</returns>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Static member that returns the type of this DataObject.
		/// </summary>
		/// <returns> The type of the ojeek</returns>
		public static String ObjectName() {
			return OBJECT_TYPE;
		}


		/// <summary>
		/// Refresh Members objects of this instance
		/// </summary>
		protected override void RefreshCollections() {
			// An unsaved object with an empty ID has nothing to refresh. This type has no child
			// collections, so the method does nothing else.
			if (this.ID == Guid.Empty) {
				return;
			}			
		}

		/// <summary>
		/// Duplicate names are allowed for this type, so no suffixing is applied.
		/// </summary>
		protected override bool MakeNameUnique() {
			// do not make them unique
			return false;
		}

		/// <summary>
		/// Clears the object to its original state (private members are no longer valid)
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = "";

			m_Version = "";

			m_Description = null;

			m_XSD = "";

			m_DefaultXML = null;
		}

		#endregion

		#region Access

		/// <summary>
		/// Indicates if this DataObject supports Lazy loading of members
		/// </summary>
		/// <returns>
		/// True if lazyloading is supported otherwise False.
		/// </returns>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Retrieves the data for the object from Database database and loads it in this instance.
		/// </summary>
		/// <param name="dr">The data source</param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)(dr[MEMBER_NAME]);
			m_Version = (string)(dr[MEMBER_VERSION]);
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else
			{
				m_Description = null;
			}
		}

		/// <summary>
		/// Stores the object data into the specified row.
		/// </summary>
		/// <remarks>
		/// If the object has been modified this information is saved in the 
		/// corresponding database table.Properties based on other tables are
		/// not saved and lazy properties are only saved if they have been 
		/// loaded before updating the DB.
		/// </remarks>
		/// <param name="dt">A reference to a datatable</param>
		/// <param name="arr">An array of objects reflecting a datarow.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy columns are loaded before the row is built. Otherwise an XSD or DefaultXML
			// value that was never read would be written back as its empty or null placeholder,
			// replacing the stored value.
			if (!LazyLoaded())
				LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			arr[dt.Columns.IndexOf(MEMBER_XSD)] = m_XSD;

			arr[dt.Columns.IndexOf(MEMBER_DEFAULTXML)] = m_DefaultXML;
		}

		/// <summary>
		/// Runs after a successful write. The saved lazy values count as unchanged from here on, so
		/// FreeUnchangedLazyProperties may release them.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XSD = false;

			m_Changed_DefaultXML = false;
}

		/// <summary>
		/// Init Lazy member vars
		/// </summary>
		/// <param name="dr">datarow</param>
		/// <param name="refresh">indicates if this table must force update</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				if (!m_Lazy_XSD || (m_Lazy_XSD && refresh))
				{
					if (!(dr[MEMBER_XSD] is System.DBNull))
						m_XSD = (string)(dr[MEMBER_XSD]);
					else
						m_XSD = null;
					m_Lazy_XSD = true;
					m_Changed_XSD = false;
				}

				if (!m_Lazy_DefaultXML || (m_Lazy_DefaultXML && refresh))
				{
					if (!(dr[MEMBER_DEFAULTXML] is System.DBNull))
						m_DefaultXML = (string)(dr[MEMBER_DEFAULTXML]);
					else
						m_DefaultXML = null;
					m_Lazy_DefaultXML = true;
					m_Changed_DefaultXML = false;
				}
			}
		}

		/// <summary>
		/// Drops only lazy values that are loaded and unchanged, and marks them unloaded so the
		/// next getter reads them again. Edited values stay in memory until they are saved.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XSD && !m_Changed_XSD)
			{
				m_Lazy_XSD = false;
				m_XSD = null;
			}

			if (m_Lazy_DefaultXML && !m_Changed_DefaultXML)
			{
				m_Lazy_DefaultXML = false;
				m_DefaultXML = null;
			}
		}

		/// <summary>
		/// Updates this item and all its child objects if it's valid. 
		/// </summary>
		/// <returns>True if the object is valid, else false</returns>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}

		#endregion

		#region Identification Properties

		public Guid ID 
		{
			get { return m_ID; }
			
		}

		/// <summary>
		/// Gets the Id (unique business identifier) of this entity
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid
		{
			// Built once from m_ID on first access and cached. A later change of the ID through
			// Identification(Guid) does not update it.
			get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
		}
		#endregion

		#region member data

		#region history

		/// <summary>
		/// Creates a new history collection through the root factory on every access; it is not
		/// cached.
		/// </summary>
		public XMLTypeHistories History
		{
			get
			{
				XMLTypeHistories theHistory = (XMLTypeHistories)(this.Root().Factory.CreateXMLTypeHistories(this.Root(),this));
				return theHistory;
			}
		}

		#endregion

		#region checkout

		#endregion

	#region direct members

		#region Name
		private  String m_Name = "";

 
		public  String Name
		{
		 

			get 
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// The root decides whether a setter first triggers OnAccess. The value is stored
				// and the object marked changed only when CanChange(true) allows it.
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}

			}
		#endregion

		#region Version
 
		public String Version
		{
		 

			get 
			{
				OnAccess();
				return m_Version;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Version = value;
					SetChanged();
				}
			}

			}
		#endregion

		#region Description
 
		public String Description
		{
		 

			get 
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}

			}
		#endregion

		#region XSD
 
		public String XSD
		{
		 

			get 
			{
				OnAccess();
				// Loads on first access unless the whole object reports its lazy data as loaded.
				if (!m_Lazy_XSD && !LazyLoaded())
				this.LoadLazyProperties(true);
				return m_XSD;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_XSD 		= value;
					// Setting the value also marks it loaded. This stops a later getter or
					// LoadLazy without refresh from replacing the new value with the stored one.
					m_Lazy_XSD 	= true;
					m_Changed_XSD = true;
					SetChanged();
				}
			}

			}
		#endregion

		#region DefaultXML
 
		public String DefaultXML
		{
		 

			get 
			{
				OnAccess();
				if (!m_Lazy_DefaultXML && !LazyLoaded())
				this.LoadLazyProperties(true);
				return m_DefaultXML;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_DefaultXML 		= value;
					m_Lazy_DefaultXML 	= true;
					m_Changed_DefaultXML = true;
					SetChanged();
				}
			}

			}
		#endregion
		#endregion
		#region collections

		#endregion

		#endregion
	}

	#endregion

	#region VisualFrameworkToolBarItemType

	/// <summary>
	/// Class repesentig a Business Logic object of type VisualFrameworkToolBarItemType
	/// <para>
	/// Description: The table VisualFrameworkToolBarItemType is used to control of the behavior of
	/// visual framework item.
	/// </para>
	/// <para>
	/// Class is part of of DEFAULT Dorveren Namespace
	/// </para>
	/// <para>
	/// GENERATOR VERSION: 4.0.93.0
	/// </para>
	/// </summary>


public class VisualFrameworkToolBarItemType : DataObjectBase
	{

		#region Constants

		internal const string CLASSNAME = "VisualFrameworkToolBarItemType";
		internal const string OBJECT_TYPE = "VisualFrameworkToolBarItemType";
		internal const bool OBJECTGROUP_SSO = false;

		// member constants
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion

		#region ObjectId

			private ZalneZa.Common.ObjectId _id;

		#endregion

		#region Properties

		internal Guid m_ID;

		internal String m_Description;

		internal int    m_Enum;

		#endregion

		#region ctor

		protected internal VisualFrameworkToolBarItemType(DataCollectionBase<VisualFrameworkToolBarItemType> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion

		#region Property Names

 
		public static string Property_ID {
			get { return MEMBER_ID; }
		}

 
		public static string Property_Name {
			get { return MEMBER_NAME; }
		}

 
		public static string Property_Description {
			get { return MEMBER_DESCRIPTION; }
		}

 
		public static string Property_Enum {
			get { return MEMBER_ENUM; }
		}

	#endregion

		#region DataMembers collection

		internal override StringCollection DataMembers()
		{
			StringCollection x = new StringCollection();

			x.Add(MEMBER_ID);

			x.Add(MEMBER_NAME);

			x.Add(MEMBER_DESCRIPTION);

			x.Add(MEMBER_ENUM);
			return x;
		}
		#endregion

		#region implemented abstract members of DataObjectBase

		public override Guid Identification() {
			return m_ID;
		}

		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override String IdentificationColumn() {
			return MEMBER_ID; 
		}

		internal override bool IsSsoMember() {
			//SSO-Member Indicator
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType() {
			return true;
		}

		/// <summary>
		/// Rreturns a string that represents key members of 
		///  current DataObject that can de used to identify and select the object.
		/// </summary>
		public override string IdentificationName() {
			OnAccess();
			return this.m_Name;
		}

		/// <summary>
		/// Returns the type of this DataObject.
		/// </summary>
		/// <returns> The type of the ojeek</returns>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Static member that returns the type of this DataObject.
		/// </summary>
		/// <returns> The type of the ojeek</returns>
		public static String ObjectName() {
			return OBJECT_TYPE;
		}


		/// <summary>
		/// Refresh Members objects of this instance
		/// </summary>
		protected override void RefreshCollections() {
			if (this.ID == Guid.Empty) {
				return;
			}			
		}

		protected override bool MakeNameUnique() {
			// do not make them unique
			return false;
		}

		/// <summary>
		/// Clears the object to its original state (private members are no longer valid)
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = "";

			m_Description = null;

			// Zero is the reset value for Enum.
			m_Enum = 0;
		}

		#endregion

		#region Access

		/// <summary>
		/// Indicates if this DataObject supports Lazy loading of members
		/// </summary>
		/// <returns>
		/// True if lazyloading is supported otherwise False.
		/// </returns>
		internal override bool SupportLazyLoading()
		{
			// No lazy members, so LoadLazy, FreeUnchangedLazyProperties and UpdateMemberFinished
			// are empty for this type.
			return false;
		}

		/// <summary>
		/// Retrieves the data for the object from Database database and loads it in this instance.
		/// </summary>
		/// <param name="dr">The data source</param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)(dr[MEMBER_NAME]);
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else
			{
				m_Description = null;
			}
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		/// <summary>
		/// Stores the object data into the specified row.
		/// </summary>
		/// <remarks>
		/// If the object has been modified this information is saved in the 
		/// corresponding database table.Properties based on other tables are
		/// not saved and lazy properties are only saved if they have been 
		/// loaded before updating the DB.
		/// </remarks>
		/// <param name="dt">A reference to a datatable</param>
		/// <param name="arr">An array of objects reflecting a datarow.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Init Lazy member vars
		/// </summary>
		/// <param name="dr">datarow</param>
		/// <param name="refresh">indicates if this table must force update</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Updates this item and all its child objects if it's valid. 
		/// </summary>
		/// <returns>True if the object is valid, else false</returns>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}

		#endregion

		#region Identification Properties

		public Guid ID 
		{
			get { return m_ID; }
			
		}

		/// <summary>
		/// Gets the Id (unique business identifier) of this entity
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
		}
		#endregion

		#region member data

		#region history

		#endregion

		#region checkout

		#endregion

	#region direct members

		#region Name
		private  String m_Name = "";

 
		public  String Name
		{
		 

			get 
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}

			}
		#endregion

		#region Description
 
		public String Description
		{
		 

			get 
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}

			}
		#endregion

		#region Enum
 
		public int Enum
		{
		 

			get 
			{
				OnAccess();
				return m_Enum;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
				if (CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}
			}

			}
		#endregion
		#endregion
		#region collections

		#endregion

		#endregion

	#region VisualFrameworkToolBarItemType enum attribute methods

    /// <summary>
				/// Returns the ID for an enum value
				/// </summary>
				/// <param name="enumKey"></param>
				/// <returns></returns>
			    public static System.Guid GetEnumID(EVisualFrameworkToolBarItemType enumKey)
			    {
			        System.Guid result = System.Guid.Empty;

			        // First, retrieve the type for the argument.
			        var type = enumKey.GetType();

			        // Next, fetch the FieldInfo. This contains attributes for the enum field.
			        var field = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			        if (field != (System.Reflection.FieldInfo) null)
			        {
			            // Fetch the array of attributes from the field info.
			            var attributes = field.GetCustomAttributes(false);
			            for (var i = 0; i < attributes.Length; i++)
			            {
			                var attr = attributes[i];

			                // If this attribute is an EnumMetaIdentificationAttribute, assign its ID.
			                if (attr.GetType() == typeof(EnumMetaIdentificationAttribute))
			                {
			                    // The attribute ID is parsed as a Guid. A malformed string throws
			                    // FormatException here.
			                    result = new System.Guid(((EnumMetaIdentificationAttribute)attr).ID);

			                    // Break out; this is sufficient for our needs.
			                    break;
			                }
			            }
			        }

			        // Return the result.
			        return result;
			    }

	#endregion
	}

	#endregion

	#region VisualFrameworks

	/// <summary>
	/// Collection of visual frameworks owned by a project. Checkout is enabled for it, and it keeps
	/// a trash can cache of deleted members.
	/// </summary>
	public class VisualFrameworks : DataCollectionBase<VisualFramework>
	{
		#region ctor


		protected internal VisualFrameworks(DataObjectBase Parent,bool ReadOnly)
			: base(Parent,ReadOnly)
		{
		}

		#endregion

		#region Access


		/// <summary>
		/// Returns a DataCollection of DataObjects which are in the trashcan
		/// </summary>
		/// <returns>null if nothing in the trashcan otherwise VisualFrameworks</returns>
		public VisualFrameworks RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// Detached, read-only collection with no parent object. It takes this collection's
			// root and where clause so the trash query is scoped the same way.
			VisualFrameworks theVisualFrameworks = new VisualFrameworks(null,true);
			theVisualFrameworks.IsTrash = true;
			theVisualFrameworks.Root(this.Root());
			theVisualFrameworks.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, VisualFramework> v in this.TrashCan)
			{
				// Null entries in the cache are skipped so they never reach the result dictionary.
				if (v.Value != null)
					theVisualFrameworks.InnerDictionary.Add(v.Value.Identification(),v.Value);
			}
			if (theVisualFrameworks.Count == 0)
			{
				try
				{
					// Whatever the refresh loads is written back into TrashCan, so the next call
					// is served from the cache without a database round trip.
					theVisualFrameworks.Refresh(true);
					// Fill Internal TrashCan
					foreach (VisualFramework vf in theVisualFrameworks)
					{
						TrashCan[vf.Identification()] = vf;
					}
				}
				catch(Exception ex)
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}
			if (theVisualFrameworks.Count == 0)
				return null;
			return theVisualFrameworks;
		}


		public VisualFramework this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				this.OnAccess();
				VisualFramework o = this.Name(memberName);
				// A missing name yields null unless the root is configured to throw on indexer
				// misses.
				if (o == null && this.Root().IndexerThrowsException)
					throw new AlnoLix.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return o;
			}
		}

		/// <summary>
		/// Checks if their is an object with a specific name in the collection.
		/// </summary>
		/// <param name="name">The name of the object</param>
		/// <returns>True if object is found otherwise false</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Gets the VisualFramework object with the specified Name. Returns Null if object is not found.
		/// </summary>
		/// <param name="membername">The name of the object</param>
		/// <returns>null if the object does not exist else the VisualFramework object.</returns>
		private VisualFramework Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (VisualFramework o in this)
			{
				if (o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
					return o;
			}
			return null;
		}

		#endregion

		#region abstract private methods

		public override string ObjectType()
		{
			return "VisualFramework";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			//SSO-Member Indicator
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

		/// <summary>
		/// Hides the base Parent with a cast, so it throws InvalidCastException if the owning
		/// object is not a Project.
		/// </summary>
		internal new Project Parent
		{
			get { return (Project)ParentObject; }
		}

		#endregion

		#region DataObjectBase Members

		protected internal override VisualFramework CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());

			VisualFramework theMember = this.Root().Factory.CreateVisualFramework(id,this,this.IsReadOnly);

			// can we do it member based
			if (theMember != null && !theMember.IsValid && !theMember.IsCheckedout)
				theMember.Refresh(dr);

			// Status comes from the StampStatus column. Any failure here, such as a missing column
			// or a value that does not convert, is ignored, and the member is returned without
			// InitStatus or PostInitialize having run.
			try
			{
				EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				theMember.InitStatus(stampStatus,false);
				theMember.PostInitialize();
			}
			catch(Exception)
			{}
			return theMember;
		}

		#endregion
		#region Methods

		/// <summary>
		/// Add an new VisualFramework object to Current Collection
		/// </summary>
		/// <returns>An instance of VisualFramework representing the new object</returns>
		public VisualFramework Add() {
			return this.Add(Guid.NewGuid());
		}

		/// <summary>
		/// Add an new VisualFramework object to Current Collection but use the specifieded ID instead of generating a new one.
		/// </summary>
		/// <param name="id">The GUID that this object should assume</param>
		/// <returns>An instance of VisualFramework representing the new object</returns>
		public VisualFramework Add(Guid id) {
			this.OnAccess();
			VisualFramework theVisualFramework = null;
			// A read-only collection throws rather than returning null. A null result only means
			// the factory produced no object.
			if (!this.IsReadOnly) {
				VisualFramework mewVisualFramework = this.Root().Factory.CreateVisualFramework(id,this,this.IsReadOnly);
				if (mewVisualFramework != null) {
					// Marked as inserted before IDProject is set. IDProject links the new object
					// to the owning object of this collection. PostInitialize runs only after that
					// link exists.
					mewVisualFramework.InitStatus(EObjectStatus.Inserted,true);
					
						mewVisualFramework. IDProject =  this.ParentObject.Identification() ;


					mewVisualFramework.PostInitialize();
					AddMemberToCollection(mewVisualFramework);
					theVisualFramework = mewVisualFramework;
				}
			} else {
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return theVisualFramework;
		}
		#endregion

 }

	#endregion

	#region VisualFrameworkRoleAuthorizationObjectHistories

	public class VisualFrameworkRoleAuthorizationObjectHistories : HistoryCollectionBase<VisualFrameworkRoleAuthorizationObjectHistory>
	{
		public VisualFrameworkRoleAuthorizationObjectHistories()
		{
		}

		/// <summary>
		/// Each history entry is produced by the root factory for the owning object of this
		/// collection.
		/// </summary>
		protected override VisualFrameworkRoleAuthorizationObjectHistory CreateHistory()
		{
			return (VisualFrameworkRoleAuthorizationObjectHistory)this.Root.Factory.CreateVisualFrameworkRoleAuthorizationObjectHistory(this.Root,this.Parent);
		}
	}

	#endregion

	#region  VisualFrameworkIconSubsystemLinkHistory
	/// <summary>
	/// Read-only history record. Every getter loads all members on first use through GetMembers,
	/// then serves the cached fields.
	/// </summary>
	public class VisualFrameworkIconSubsystemLinkHistory : HistoryBase
	{

		internal VisualFrameworkIconSubsystemLinkHistory(DataObjectBase Parent): base(Parent){}

		private Guid m_ID;
		private Guid m_IDVisualFrameworkSubSystem;
		private Guid m_IDVisualFrameworkAction;

		#region RefreshMember
		
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);

			this.m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr["IDVisualFrameworkSubSystem"]);

			this.m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
		}
		#endregion

		public Guid ID
		{
			get 
			{
				// The first getter call loads all fields at once. Later calls read the cached
				// values.
				if (!Loaded)
					this.GetMembers();

				return this.m_ID; 
			}
		}
		public Guid IDVisualFrameworkSubSystem
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_IDVisualFrameworkSubSystem; 
			}
		}
		public Guid IDVisualFrameworkAction
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_IDVisualFrameworkAction; 
			}
		}
	}
	#endregion

	#region  VisualFrameworkActionHistory
	public class VisualFrameworkActionHistory : HistoryBase
	{

		internal VisualFrameworkActionHistory(DataObjectBase Parent): base(Parent){}

		private Guid m_ID;
		private Guid m_IDVisualFrameworkSubSystem;
		private int m_Action;
		private String m_Description;
		private String m_Name;

		#region RefreshMember
		
		/// <summary>
		/// Description is the only nullable column here. Name and Action are converted directly and
		/// throw on DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);

			this.m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr["IDVisualFrameworkSubSystem"]);

			this.m_Action = Convert.ToInt32(dr["Action"]);

			if (dr["Description"]  is DBNull)
				this.m_Description = null;
			else
				this.m_Description = (string)dr["Description"];

			this.m_Name = (string)dr["Name"];
		}
		#endregion

		public Guid ID
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_ID; 
			}
		}
		public Guid IDVisualFrameworkSubSystem
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_IDVisualFrameworkSubSystem; 
			}
		}
		public int Action
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Action; 
			}
		}
		public String Description
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Description; 
			}
		}
		public String Name
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Name; 
			}
		}
	}
	#endregion

	#region TestHistory
	public class TestHistory : HistoryBase
	{

		internal TestHistory(DataObjectBase Parent): base(Parent){}

		private Guid m_ID;
		private String m_Name;
		private String m_Description;
		private int m_Int1;
		private IntValue m_Int2 = new IntValue(IntValue.DefaultValue,false);
		private double m_Float1;
		private DoubleValue m_Float2 = new DoubleValue(DoubleValue.DefaultValue,false);
		private bool m_Bit1;
		private BoolValue m_Bit2 = new BoolValue(BoolValue.DefaultValue,false);
		private String m_Text1;
		private String m_Text2;
		private byte[] m_Binary1;
		private byte[] m_Binary2;
		private DateTime m_Date1;
		private DateTimeValue m_Date2 = new DateTimeValue(DateTimeValue.DefaultValue,false);
		private Guid m_Guid1;
		private Guid m_Guid2;
		private String m_String1;
		private String m_String2;

		#region RefreshMember
		
		/// <summary>
		/// Nullable numeric, boolean and date columns go into value wrappers that are set to null
		/// on DBNull. Nullable strings and byte arrays become null. The columns without a suffix
		/// are read without a null check and throw on DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);

			this.m_Name = (string)dr["Name"];

			if (dr["Description"]  is DBNull)
				this.m_Description = null;
			else
				this.m_Description = (string)dr["Description"];

			this.m_Int1 = Convert.ToInt32(dr["Int1"]);

			if (dr["Int2"]  is DBNull)
				this.m_Int2.SetNull();
			else
				this.m_Int2.Value = Convert.ToInt32(dr["Int2"]);

			this.m_Float1 = Convert.ToDouble(dr["Float1"]);

			if (dr["Float2"]  is DBNull)
				this.m_Float2.SetNull();
			else
				this.m_Float2.Value = Convert.ToDouble(dr["Float2"]);

			this.m_Bit1 = DWConvertion.ToBoolean(dr["Bit1"]);

			if (dr["Bit2"]  is DBNull)
				this.m_Bit2.SetNull();
			else
				this.m_Bit2.Value = DWConvertion.ToBoolean(dr["Bit2"]);

			this.m_Text1 = (string)dr["Text1"];

			if (dr["Text2"]  is DBNull)
				this.m_Text2 = null;
			else
				this.m_Text2 = (string)dr["Text2"];

			this.m_Binary1 = (byte[])dr["Binary1"];

			if (dr["Binary2"]  is DBNull)
				this.m_Binary2 = null;
			else
				this.m_Binary2 = (byte[])dr["Binary2"];

			this.m_Date1 = (DateTime)dr["Date1"];

			if (dr["Date2"]  is DBNull)
				this.m_Date2.SetNull();
			else
				this.m_Date2.Value = (DateTime)dr["Date2"];

			this.m_Guid1 = DWConvertion.ToGuid(dr["Guid1"]);

			// DBNull maps to Guid.Empty, so a null Guid2 cannot be told apart from a stored empty
			// Guid.
			if (dr["Guid2"]  is DBNull)
				this.m_Guid2 = Guid.Empty;
			else
				this.m_Guid2 = DWConvertion.ToGuid(dr["Guid2"]);

			this.m_String1 = (string)dr["String1"];

			if (dr["String2"]  is DBNull)
				this.m_String2 = null;
			else
				this.m_String2 = (string)dr["String2"];
		}
		#endregion

		/// <summary>
		/// A new properties history is built on every access, tied to the parent object and this
		/// record's stamp version.
		/// </summary>
		public PropertiesHistory Properties
		{
			get
			{
				PropertiesHistory theHistory = new PropertiesHistory(this.Root());
				theHistory.Init(this.Parent(),this.StampVersion);
				return theHistory;
			}
		}

		public Guid ID
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_ID; 
			}
		}
		public String Name
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Name; 
			}
		}
		public String Description
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Description; 
			}
		}
		public int Int1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Int1; 
			}
		}
		public IntValue Int2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Int2; 
			}
		}
		public double Float1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Float1; 
			}
		}
		public DoubleValue Float2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Float2; 
			}
		}
		public bool Bit1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Bit1; 
			}
		}
		public BoolValue Bit2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Bit2; 
			}
		}
		public String Text1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Text1; 
			}
		}
		public String Text2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Text2; 
			}
		}
		public byte[] Binary1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Binary1; 
			}
		}
		public byte[] Binary2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Binary2; 
			}
		}
		public DateTime Date1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Date1; 
			}
		}
		public DateTimeValue Date2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Date2; 
			}
		}
		public Guid Guid1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Guid1; 
			}
		}
		public Guid Guid2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_Guid2; 
			}
		}
		public String String1
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_String1; 
			}
		}
		public String String2
		{
			get 
			{
				if (!Loaded)
					this.GetMembers();

				return this.m_String2; 
			}
		}
	}
	#endregion
}
