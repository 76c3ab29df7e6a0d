/*
 * Maps rows of a connection settings table onto ProjectContentConnectionSetting objects and
 * supplies three collection types that live in the same object tree. RefreshMember copies a
 * DataRow into private fields. LoadLazy fills the XML configuration only on demand. UpdateMember
 * writes the fields back into a row array, and the MEMBER_ constants serve as the shared column
 * keys for all three. Public setters pass through CanChange and SetChanged. Reference properties
 * resolve a stored Guid through the root cache and fall back to a collection filtered on that id.
 * The two permission collections build members from rows through the root factory and keep a trash
 * view, filled from TrashCan or, when that is empty, from a refresh.
 */
namespace AlnoLix.Tree
{
	using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
	using System.Data;
    using System.Reflection;
    using global::ZalneZa.Common;
    using global::ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

	/// <pdmESHint>
	/// <hintid>912e4a9f-ce20-4dbe-870a-adb6d07fe497</hintid>
	/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
	/// </pdmESHint>
    public class ProjectContentConnectionSetting : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; ObjectType() and ObjectName() both return
        /// OBJECT_TYPE, so the two must stay in step if either is renamed.
        /// </summary>
        internal const string CLASSNAME = "ProjectContentConnectionSetting";

        internal const string OBJECT_TYPE = "ProjectContentConnectionSetting";

        /// <summary>
        /// IsSsoMember returns a literal false that matches this flag, so changing the constant
        /// alone does not change what the object reports.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Each MEMBER_ constant is a DataRow column name. RefreshMember and LoadLazy read by it,
        /// UpdateMember finds its slot with dt.Columns.IndexOf on it, and DataMembers lists all
        /// eleven, so renaming one changes the column used in every one of these places.
        /// </summary>
        internal const string MEMBER_ID = "ID";

        internal const string MEMBER_IDPROJECTCONTENTCONNECTION = "IDProjectContentConnection";

        internal const string MEMBER_IDROLEORAUTHORIZATION = "IDRoleOrAuthorization";

        internal const string MEMBER_AUTOCONNECT = "AutoConnect";

        internal const string MEMBER_LANGUAGEID = "LanguageID";

        internal const string MEMBER_CHILDORDER = "ChildOrder";

        internal const string MEMBER_USERNAME = "UserName";

        internal const string MEMBER_PASSWORD = "Password";

        internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";

        internal const string MEMBER_XMLCONFIGURATION = "XMLConfiguration";

        internal const string MEMBER_IDXMLCONFIGURATIONDEFINITION = "IDXMLConfigurationDefinition";

		/// <summary>
		/// Cached ObjectId wrapper for m_ID, created on the first read of Oid and returned
		/// unchanged on every later read.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id;

    	/// <summary>
    	/// Identity of this row, filled by RefreshMember or Identification(Guid) and returned by
    	/// ID, Identification() and Oid.
    	/// </summary>
    	private Guid m_ID;

		/// <summary>
		/// Id of the owning project content connection. RefreshMember reads it without a DBNull
		/// check, and the ProjectContentConnection getter throws while it is Guid.Empty.
		/// </summary>
		private Guid m_IDProjectContentConnection;

		/// <summary>
		/// One id slot shared by AuthorizationObject and ReportingRole. Guid.Empty means neither is
		/// set, which IsDefault reports as true and UpdateMember stores as DBNull.
		/// </summary>
		private Guid m_IDRoleOrAuthorization;

		private bool m_AutoConnect;

		/// <summary>
		/// Read with Convert.ToInt32, so a DBNull in this column makes RefreshMember throw
		/// InvalidCastException.
		/// </summary>
		private int m_LanguageID;

		private double m_ChildOrder;

		/// <summary>
		/// UserName and Password map DBNull to null on read and are written back unconverted.
		/// </summary>
		private string m_UserName;

		private string m_Password;

		/// <summary>
		/// Guid key of the authentication type row. DatabaseAuthenticationTypeEnum maps it to an
		/// enum member by matching its upper-case string form against attribute IDs.
		/// </summary>
		private Guid m_IDDatabaseAuthenticationType;

		/// <summary>
		/// Loaded lazily: RefreshMember never reads this column. LoadLazy fills it, and the
		/// XMLConfiguration getter or UpdateMember trigger that load.
		/// </summary>
		private string m_XMLConfiguration;
		/// <summary>
		/// True once m_XMLConfiguration holds a loaded or assigned value.
		/// FreeUnchangedLazyProperties clears it again when it releases an unchanged value.
		/// </summary>
		private bool m_Lazy_XMLConfiguration;
		/// <summary>
		/// True from a setter assignment until the next UpdateMemberFinished or forced LoadLazy.
		/// While it is set, FreeUnchangedLazyProperties keeps the value in memory.
		/// </summary>
		private bool m_Changed_XMLConfiguration;

		/// <summary>
		/// Optional XML definition id. Guid.Empty is written as DBNull, and DBNull is read back as
		/// Guid.Empty.
		/// </summary>
		private Guid m_IDXMLConfigurationDefinition;

        /// <summary>
        /// The Property_ accessors expose the internal MEMBER_ column names publicly, so outside
        /// callers can refer to columns by these names.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_ID;
            }
        }

        public static string Property_IDProjectContentConnection
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_IDPROJECTCONTENTCONNECTION;
            }
        }

        public static string Property_IDRoleOrAuthorization
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION;
            }
        }

        public static string Property_AutoConnect
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_AUTOCONNECT;
            }
        }

        public static string Property_LanguageID
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_LANGUAGEID;
            }
        }

        public static string Property_ChildOrder
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_CHILDORDER;
            }
        }

        public static string Property_UserName
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_USERNAME;
            }
        }

        public static string Property_Password
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_PASSWORD;
            }
        }

        public static string Property_IDDatabaseAuthenticationType
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_IDDATABASEAUTHENTICATIONTYPE;
            }
        }

        public static string Property_XMLConfiguration
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_XMLCONFIGURATION;
            }
        }

        public static string Property_IDXMLConfigurationDefinition
        {
            get
            {
                return ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION;
            }
        }
        /// <pdmESHint>
        /// <hintid>8e22daa1-9777-469f-a5f2-cf25541fc25f</hintid>
        /// <hinttype>PROPERTIES_USED</hinttype>
        /// </pdmESHint>
        internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// Builds a new collection on every call, in the same order as the MEMBER_ constants.
			// It includes XMLConfiguration even though that column is loaded lazily rather than by
			// RefreshMember.
			return new System.Collections.Specialized.StringCollection()
			{
                ProjectContentConnectionSetting.MEMBER_ID, ProjectContentConnectionSetting.MEMBER_IDPROJECTCONTENTCONNECTION, ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION, ProjectContentConnectionSetting.MEMBER_AUTOCONNECT, ProjectContentConnectionSetting.MEMBER_LANGUAGEID, ProjectContentConnectionSetting.MEMBER_CHILDORDER, ProjectContentConnectionSetting.MEMBER_USERNAME, ProjectContentConnectionSetting.MEMBER_PASSWORD, ProjectContentConnectionSetting.MEMBER_IDDATABASEAUTHENTICATIONTYPE, ProjectContentConnectionSetting.MEMBER_XMLCONFIGURATION, ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION
            };
		} // end DataMembers

        /// <summary>
        /// Constructor for ProjectContentConnectionSetting
        /// </summary>
        /// <pdmESHint>
        /// <hintid>56a3f3c1-e963-4c29-b2ee-11d0565775c5</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        protected internal ProjectContentConnectionSetting(DataCollectionBase<ProjectContentConnectionSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
        /// <summary>
        /// Identification
        /// </summary>
        /// <pdmESHint>
        /// <hintid>aeb307c3-4a50-4f9e-89cf-86aae712059a</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Guid
        /// </returns>
        public override Guid Identification()
		{
			return m_ID;
		}

        /// <summary>
        /// Identification
        /// </summary>
        /// <pdmESHint>
        /// <hintid>26d64de6-b1fd-4147-89d3-799cda4cae8f</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="ID">ID</param>
        internal override void Identification(Guid ID)
		{
		    // Replaces the id used by Identification(), ID and UpdateMember. An Oid already built
		    // from the old value stays cached in _id.
		    m_ID = ID;
		}
        /// <summary>
        /// IdentificationColumn
        /// </summary>
        /// <pdmESHint>
        /// <hintid>23d8acc2-c416-4ba3-88da-240292c0b20c</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        internal override string IdentificationColumn()
		{
			// Same text as MEMBER_ID, so the identifying column and the mapped ID column are the
			// same column.
			return "ID";
		}

        /// <summary>
        /// This property returns true if member SSO is defined
        /// </summary>
        /// <pdmESHint>
        /// <hintid>4481C9FA-B57A-4c8c-A48D-65F8D6B19252</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
        internal override bool IsSsoMember()
		{			
			return false;
		}

        /// <summary>
        /// MultipleParentType
        /// </summary>
        /// <pdmESHint>
        /// <hintid>B29B5913-0D4A-49b8-A6B9-C9DD12CE82FD</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
        internal override bool MultipleParentType()
		{			
			return true;
		}

        /// <summary>
        /// IdentificationName
        /// </summary>
        /// <pdmESHint>
        /// <hintid>413774b6-b72b-465b-b07a-1affc9ead5fe</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        public override string IdentificationName()
		{
			return "";
		}

        /// <summary>
        /// Will return ProjectContentConnectionSetting as the type for this instance.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>6664fcaf-32b0-4b75-ab37-13e2842a45fd</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        public override string ObjectType()
		{
			return ProjectContentConnectionSetting.OBJECT_TYPE;
		}

        /// <summary>
        /// Will return ProjectContentConnectionSetting as the type for this class.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>0267665d-0080-4db6-acca-9f9660eae7c9</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        public static string ObjectName()
		{
			// Static counterpart of ObjectType(), usable without an instance; both return
			// OBJECT_TYPE.
			return ProjectContentConnectionSetting.OBJECT_TYPE;
		}

        /// <summary>
        /// This object has no child collections to refresh.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>79a6569e-1150-4b02-95af-167ca3d5252a</hintid>
        /// <hinttype>CUSTOMER</hinttype>
        /// </pdmESHint>
        protected override void RefreshCollections()
		{
 		}

        /// <summary>
        /// This object has no name to make unique; always returns false.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>5d7053ac-c12d-4c01-801e-7e2cb7375f44</hintid>
        /// <hinttype>CUSTOMER</hinttype>
        /// </pdmESHint>
        protected override bool MakeNameUnique()
        {
			bool flag = false;

       		return flag;
		}
        /// <summary>
        /// Empty all private members.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>d1210cff-3c32-4472-9d2a-d988041a9b3c</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        protected internal override void Clear()
        {
			// Base state is cleared first, then the mapped fields return to their defaults. The
			// identifier m_ID is not touched here.
			base.Clear();
			m_IDProjectContentConnection = Guid.Empty;
			m_IDRoleOrAuthorization = Guid.Empty;
			m_AutoConnect = false;
			m_LanguageID = 0;
			m_UserName = null;
			m_Password = null;
			m_IDDatabaseAuthenticationType = Guid.Empty;
			m_XMLConfiguration = null;
			m_IDXMLConfigurationDefinition = Guid.Empty;
		} // end Clear

        /// <summary>
        /// Lazy loading is supported by this object.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>01aafc9c-8642-4e0e-89f6-f907a5db1c1e</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Bool
        /// </returns>
        internal override bool SupportLazyLoading() 
		{
			// Tells the base type that this object has lazily loaded members. Here that is only
			// m_XMLConfiguration, which LoadLazy and FreeUnchangedLazyProperties handle.
			return true;
		}

        /// <pdmESHint>
        /// <hintid>c2601505-3b61-45bd-8f09-864a981c3da9</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="dr">dr</param>
        internal override void RefreshMember(DataRow dr)
		{
			// ID, IDProjectContentConnection and IDDatabaseAuthenticationType are read without a
			// DBNull check, so these columns are treated as always filled. Each Guid goes through
			// ToString and DWConvertion.ToGuid.
			this.m_ID = DWConvertion.ToGuid(dr[ProjectContentConnectionSetting.MEMBER_ID].ToString());
			this.m_IDProjectContentConnection = DWConvertion.ToGuid(dr[ProjectContentConnectionSetting.MEMBER_IDPROJECTCONTENTCONNECTION].ToString());
			// Nullable column: DBNull becomes Guid.Empty, which UpdateMember turns back into
			// DBNull, so a missing role survives a read and a write as a null column.
			if (!(dr[ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION] is System.DBNull))
			{
				this.m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr[ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION].ToString());
			}
			else
			{
				this.m_IDRoleOrAuthorization = Guid.Empty;
			}
			this.m_AutoConnect = DWConvertion.ToBoolean(dr[ProjectContentConnectionSetting.MEMBER_AUTOCONNECT]);
			// LanguageID and ChildOrder use Convert, which throws on DBNull, so a null in either
			// column aborts the refresh partway, after the earlier fields are already assigned.
			this.m_LanguageID = Convert.ToInt32(dr[ProjectContentConnectionSetting.MEMBER_LANGUAGEID]);
			this.m_ChildOrder = Convert.ToDouble(dr[ProjectContentConnectionSetting.MEMBER_CHILDORDER]);
			// DBNull maps to a null string. Any other value is cast directly, so the column must
			// hold a string or the cast throws InvalidCastException.
			if (!(dr[ProjectContentConnectionSetting.MEMBER_USERNAME] is System.DBNull))
			{
				this.m_UserName = (string) dr[ProjectContentConnectionSetting.MEMBER_USERNAME];
			}
			else
			{
				this.m_UserName = null;
			}
			if (!(dr[ProjectContentConnectionSetting.MEMBER_PASSWORD] is System.DBNull))
			{
				this.m_Password = (string) dr[ProjectContentConnectionSetting.MEMBER_PASSWORD];
			}
			else
			{
				this.m_Password = null;
			}
			this.m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr[ProjectContentConnectionSetting.MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString());
			// Second nullable Guid, mapped like IDRoleOrAuthorization. XMLConfiguration is not
			// read here and keeps its current value until LoadLazy runs.
			if (!(dr[ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION] is System.DBNull))
			{
				this.m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr[ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION].ToString());
			}
			else
			{
				this.m_IDXMLConfigurationDefinition = Guid.Empty;
			}
		}

        /// <pdmESHint>
        /// <hintid>6bf7d097-61e6-4c28-8df4-e177be391b33</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="dt">dt</param>
        /// <param name="arr">arr</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
           // Loads the lazy members before filling the array, since m_XMLConfiguration stays null
           // while it is unloaded and would otherwise be written as null.
           if (!this.LazyLoaded())
           {
                LoadLazyProperties(true);
           }
           // Each value goes to the slot found by name with dt.Columns.IndexOf. That call returns
           // -1 for a column the table lacks, and the array write then throws
           // IndexOutOfRangeException.
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_ID)] = m_ID;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDPROJECTCONTENTCONNECTION)] = m_IDProjectContentConnection;
			// Guid.Empty means no role or authorization and is stored as DBNull.Value; any other
			// id is stored as the Guid itself.
			if (m_IDRoleOrAuthorization == Guid.Empty)
			{
	            arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION)] = DBNull.Value;
			}
			else
	        {
		        arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDROLEORAUTHORIZATION)] = m_IDRoleOrAuthorization;
			}
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_AUTOCONNECT)] = m_AutoConnect;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_LANGUAGEID)] = m_LanguageID;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_CHILDORDER)] = m_ChildOrder;
           // String members are written without conversion. RefreshMember turns a stored DBNull
           // for them into null.
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_USERNAME)] = m_UserName;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_PASSWORD)] = m_Password;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = m_IDDatabaseAuthenticationType;
           arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_XMLCONFIGURATION)] = m_XMLConfiguration;
			// Same Guid.Empty to DBNull mapping as for IDRoleOrAuthorization, matching the DBNull
			// check in RefreshMember.
			if (m_IDXMLConfigurationDefinition == Guid.Empty)
			{
	            arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION)] = DBNull.Value;
			}
			else
	        {
		        arr[dt.Columns.IndexOf(ProjectContentConnectionSetting.MEMBER_IDXMLCONFIGURATIONDEFINITION)] = m_IDXMLConfigurationDefinition;
			}
	  	} // end UpdateMember

        /// <pdmESHint>
        /// <hintid>ae8e7d3f-d1ee-4248-9bde-edc149a32b99</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        protected override void UpdateMemberFinished()
        {
            // Once the row has been written, the XML value counts as saved, so
            // FreeUnchangedLazyProperties may drop it again.
            m_Changed_XMLConfiguration = false;
		} // end UpdateMemberFinished

        /// <pdmESHint>
        /// <hintid>48ebb79f-1b3c-463c-a5c2-2328cda61256</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="dr">dr</param>
        /// <param name="refresh">refresh</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Only a valid object loads; otherwise the lazy fields keep whatever they hold.
			if (IsValid) 
			{
				// Equivalent to !m_Lazy_XMLConfiguration || refresh. An unloaded value is always
				// fetched; a loaded one is fetched only when refresh is true. Trace: loaded, with
				// an unsaved edit and refresh false, the load is skipped; with refresh true the
				// row value replaces the edit and the changed flag is reset.
				if (!m_Lazy_XMLConfiguration || (m_Lazy_XMLConfiguration && refresh != false))
				{
					// DBNull becomes null; otherwise the column is cast to string.
					if (!(dr[ProjectContentConnectionSetting.MEMBER_XMLCONFIGURATION] is System.DBNull))
					{
						this.m_XMLConfiguration = (string) dr[ProjectContentConnectionSetting.MEMBER_XMLCONFIGURATION];
					}
					else
					{
						this.m_XMLConfiguration = null;
					}
					// Marks the value as loaded and unchanged, so it counts as matching the row
					// just read.
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = false;
				}
			}
		} // end LoadLazy

        /// <pdmESHint>
        /// <hintid>14262402-38fc-401a-b0c5-5cc725e7dc0a</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="recursive">recursive</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a loaded value with no unsaved edit is released. An edited value stays, so the
			// next UpdateMember still writes it.
			if (m_Lazy_XMLConfiguration && !m_Changed_XMLConfiguration) 
			{
				// Clearing the flag makes the XMLConfiguration getter load the value again on its
				// next read, provided LazyLoaded() also reports false.
				m_Lazy_XMLConfiguration = false;
				m_XMLConfiguration = null;
			}
        } // end FreeUnchangedLazyProperties

        /// <summary>
        /// Persist the current Object if it is new or checked out.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>DAEBC028-7A90-4faa-81B2-51CC0A7A9654</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
		/// <hintid2>585BD937-227C-47e9-96C1-7C23F2A060E1</hintid2>
        /// <hinttype2>REUSE_UPDATE_PARENT_CHILDS_REFERS</hinttype2>
        /// </pdmESHint>
        /// <param name="recursive">recursive</param>
        /// <param name="throwException">throwException</param>
        /// <returns>
        /// Bool
        /// </returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Nothing is persisted for an invalid object, or for one that is neither checked out
			// nor new, and the method still reports success.
			if (IsValid == true)
		 	{
		   	if ((IsCheckedout == true) || (IsNew == true)) 
		   	{
			   	// The only false result comes from Update returning false; every other path
			   	// returns true.
			   	if (Update(throwException) == false)
			   	{
			     		return false;
			   	} // end if
		   	} // end if
		 	} // end if
			
			return true;
 		} // end UpdateWithChildCollections

        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get
            {
				return m_ID;
            }
        }

        /// <summary>
        /// Oid
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is built on the first read and assigned to _id, and later reads
                // return that same instance.
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }        

		/// <summary>
        ///  get the local history collection which holds the history objects
        /// </summary>
        public ProjectContentConnectionSettingHistories History
        {
            get
            {
                // A history collection is requested from the root factory on each read, with this
                // object's root and this object as its parent.
                ProjectContentConnectionSettingHistories Col = (ProjectContentConnectionSettingHistories) this.Root().Factory.CreateProjectContentConnectionSettingHistories(this.Root(), this);
                return Col;
            }
        }

        /// <pdmESHint>
        /// <hintid>868b3a51-242e-459b-9089-9ff7b619ec6f</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public Guid ProjectContentConnectionID
		{
			get
			{
                // Plain field access with no OnAccess call. The internal setter also skips
                // CanChange and SetChanged, so it does not mark the object as changed.
                return m_IDProjectContentConnection;
			}
			internal set
			{
				m_IDProjectContentConnection = value;
			}
		} // end ProjectContentConnectionID
        /// <pdmESHint>
        /// <hintid>89a7612d-ef34-4bd2-8a76-8efaefb62564</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public ProjectContentConnection ProjectContentConnection
        {
            get
            {
				// A Guid.Empty id throws EmptyMemberPropertyException, so this reference is
				// treated as required.
				if (this.m_IDProjectContentConnection != Guid.Empty)
				{
                    // The root cache is tried first. On a miss, or when the cache holds an object
                    // of another type, a collection is loaded with the filter ID equal to the
                    // upper-case Guid string, e.g. ID='0A1B2C3D-…', and indexed by the id.
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDProjectContentConnection);
					if (Obj is ProjectContentConnection)
						return (ProjectContentConnection) Obj;
					else
					{
                        ProjectContentConnections Col = this.Root().Factory.CreateProjectContentConnections(null, this.IsReadOnly);
						Col.Init (WC_PREFIX + "ID='" + m_IDProjectContentConnection.ToString().ToUpper() + "'");
						return Col[m_IDProjectContentConnection];
					}
				} 
				else
				    throw new EmptyMemberPropertyException(this.ObjectType(), Identification(), "ProjectContentConnection");
			}
			set
			{
		   	// OnAccess runs before the change only when the root allows setters to refresh
		   	// members. CanChange(true) then decides whether the assignment happens at all.
		   	if (Root().AllowSetterToRefreshMember) {OnAccess();}
			if (CanChange(true)) 
			{
				if (value != null)
				{
					// Only objects from the same root may be linked. Another root throws
					// InconsistentMemberPropertyException with both CosID values, and null throws
					// DWCoreEmptyArgumentException, so this setter never clears the id.
					if (this.Root() == value.Root())
					{
						m_IDProjectContentConnection = value.Identification();
					} 
					else
					{
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
		      else
		      {
                  throw new DWCoreEmptyArgumentException("ProjectContentConnection");
		      }
				// Reached only after a successful assignment, because both other branches throw.
				SetChanged();
		   	}
			} // set
		} // end ProjectContentConnection

        /// <pdmESHint>
        /// <hintid>4878be39-a970-4102-99f9-ea75f05948eb</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public bool AutoConnect
		{
			get
			{
				// Getters of the plain fields call OnAccess before returning the value. The Guid
				// ID properties and the object-returning getters read their fields without it.
				OnAccess();
				return m_AutoConnect;
			}
			set
			{
		      // Setter pattern shared by the plain fields: an optional OnAccess, the
		      // CanChange(true) gate, then the assignment and SetChanged. When CanChange returns
		      // false, nothing is assigned.
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
        		if (CanChange(true)) 
			    {
					m_AutoConnect = value;
					SetChanged();
				}
			} // set
		} // end AutoConnect
        /// <pdmESHint>
        /// <hintid>4e719d4d-5e79-4963-887a-49e0d602f491</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public int LanguageID
			{
			get
			{
				OnAccess();
				return m_LanguageID;
			}
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
       			if (CanChange(true)) 
			    {
					m_LanguageID = value;
					SetChanged();
				}
			} // set
		} // end LanguageID
        /// <pdmESHint>
        /// <hintid>b6dc3da5-8b6d-48b9-9755-cc85ed1bb1d6</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public double ChildOrder
			{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
        		if (CanChange(true)) 
			    {
					m_ChildOrder = value;
					SetChanged();
				}
			} // set
		} // end ChildOrder
        /// <pdmESHint>
        /// <hintid>dbcf4d5a-1b00-4825-9ba3-b5c92f14f51f</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public string UserName
			{
			get
			{
				OnAccess();
				return m_UserName;
			}
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
       			if (CanChange(true)) 
			    {
					m_UserName = value;
					SetChanged();
				}
			} // set
		} // end UserName
        /// <pdmESHint>
        /// <hintid>dfe07133-f4b7-4581-b02c-1d15c54ffe75</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public string Password
			{
			get
			{
				OnAccess();
				return m_Password;
			}
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
       			if (CanChange(true)) 
			    {
					// Kept as given in m_Password and written unchanged into the row array by
					// UpdateMember.
					m_Password = value;
					SetChanged();
				}
			} // set
		} // end Password
        /// <pdmESHint>
        /// <hintid>a45c3efa-a848-4005-9d9a-9a89f05bcbd3</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
        {
            get
            {
				OnAccess();
                // Reflection scan over the public static fields of EDatabaseAuthenticationType,
                // which are its members, looking for an EnumMetaIdentificationAttribute whose ID
                // equals this object's Guid.
                Type type = typeof(EDatabaseAuthenticationType);
                FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
                foreach (FieldInfo field in fields)
                {
                    object[] attributes = field.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        // The type is compared exactly, so a subclass of
                        // EnumMetaIdentificationAttribute is not recognized.
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // Guid.ToString() gives the lowercase hyphenated form and ToUpper
                            // raises it, e.g. 0a1b2c3d-… becomes 0A1B2C3D-…. The string comparison
                            // is case-sensitive, so the attribute ID must be written in that
                            // upper-case hyphenated form to match.
                            if (m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)(attributes[i])).ID)
                            {
                                // GetValue ignores its argument for a static field and returns the
                                // boxed enum member.
                                return (EDatabaseAuthenticationType)((field.GetValue(field)));
                            }
                        }
                    }
                }
                // Reached when no member carries a matching ID.
                return EDatabaseAuthenticationType.Unknown;
            }
            set
            {
        		if (Root().AllowSetterToRefreshMember) {OnAccess();}
                // Looks up the enum field by the value's name. A value that is not a defined
                // member formats as a number, GetField returns null, and the stored id is left
                // unchanged.
                Type type = value.GetType();
                FieldInfo field = type.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                if (field != null)
                {
                    object[] attributes = field.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // new Guid throws FormatException if the attribute ID is not a valid
                            // Guid string. Each matching attribute on the field assigns the id and
                            // calls SetChanged.
                            m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }
        /// <pdmESHint>
        /// <hintid>1e7cee42-5548-4261-85c9-416e8b0167d2</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public Guid DatabaseAuthenticationTypeID
		{
			get
			{
                // Raw id without OnAccess. The internal setter assigns without CanChange or
                // SetChanged.
                return m_IDDatabaseAuthenticationType;
			}
			internal set
			{
				m_IDDatabaseAuthenticationType = value;
			}
		} // end DatabaseAuthenticationTypeID
        /// <pdmESHint>
        /// <hintid>87707445-8444-443d-8ff9-1737a0f1ed25</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public DatabaseAuthenticationType DatabaseAuthenticationType
        {
            get
            {
				// Resolved like ProjectContentConnection: Guid.Empty throws, a cache hit of the
				// right type is returned, and otherwise a collection filtered on the id is loaded
				// and indexed.
				if (this.m_IDDatabaseAuthenticationType != Guid.Empty)
				{
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDDatabaseAuthenticationType);
					if (Obj is DatabaseAuthenticationType)
						return (DatabaseAuthenticationType) Obj;
					else
					{
                        DatabaseAuthenticationTypes Col = this.Root().Factory.CreateDatabaseAuthenticationTypes(null, this.IsReadOnly);
						Col.Init (WC_PREFIX + "ID='" + m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'");
						return Col[m_IDDatabaseAuthenticationType];
					}
				} 
				else
				    throw new EmptyMemberPropertyException(this.ObjectType(), Identification(), "DatabaseAuthenticationType");
			}
			set
			{
		   	if (Root().AllowSetterToRefreshMember) {OnAccess();}
			if (CanChange(true)) 
			{
				if (value != null)
				{
					// Same rules as the ProjectContentConnection setter: a foreign root or null
					// throws before SetChanged is reached.
					if (this.Root() == value.Root())
					{
						m_IDDatabaseAuthenticationType = value.Identification();
					} 
					else
					{
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
		      else
		      {
                  throw new DWCoreEmptyArgumentException("DatabaseAuthenticationType");
		      }
				SetChanged();
		   	}
			} // set
		} // end DatabaseAuthenticationType
        /// <pdmESHint>
        /// <hintid>187db81e-943d-4faf-b8e9-d5de81379732</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public string XMLConfiguration
			{
			get
			{
				OnAccess();
				// Loads on the first read only if the field has not been loaded or set and the
				// base LazyLoaded() reports false; LoadLazyProperties(true) then refills it.
				if (!m_Lazy_XMLConfiguration && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_XMLConfiguration;
			}
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
        		if (CanChange(true)) 
			    {
					// An assigned value counts as loaded and changed, so a non-forced LoadLazy and
					// FreeUnchangedLazyProperties leave it in place until UpdateMemberFinished.
					m_XMLConfiguration = value;
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = true;
					SetChanged();
				}
			} // set
		} // end XMLConfiguration
        /// <pdmESHint>
        /// <hintid>05def552-aba4-406e-9913-43d2ff9d9c16</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public Guid XMLTypeID
		{
			get
			{
                // Returns m_IDXMLConfigurationDefinition directly. The internal setter skips
                // CanChange and SetChanged.
                return m_IDXMLConfigurationDefinition;
			}
			internal set
			{
				m_IDXMLConfigurationDefinition = value;
			}
		} // end XMLTypeID

        /// <pdmESHint>
        /// <hintid>0bb9c0e2-3a37-4da4-bd9b-714321031fbc</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        public XMLType XMLType
        {
            get
            {
				// Unlike the required references, an empty id yields null here instead of an
				// exception.
				if (this.m_IDXMLConfigurationDefinition != Guid.Empty)
				{
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDXMLConfigurationDefinition);
					if (Obj is XMLType)
						return (XMLType) Obj;
					else
					{
                        // A cache miss loads an XMLTypes collection filtered on the upper-case id
                        // and indexes it by the id.
                        XMLTypes Col = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						Col.Init (WC_PREFIX + "ID='" + m_IDXMLConfigurationDefinition.ToString().ToUpper() + "'");
						return Col[m_IDXMLConfigurationDefinition];
					}
				} 
                return null;
            }
			set
			{
		      if (Root().AllowSetterToRefreshMember) {OnAccess();}
			if (CanChange(true)) 
			{
				if (value != null)
				{
					// A value from another root, or null, clears the link to Guid.Empty instead of
					// throwing. SetChanged runs in every case that passes CanChange.
					if (this.Root() == value.Root())
					{
						m_IDXMLConfigurationDefinition = value.Identification();
					} 
					else
					{
						m_IDXMLConfigurationDefinition = Guid.Empty;
					}
				}
		      else
		      {
					m_IDXMLConfigurationDefinition = Guid.Empty;
		      }
				SetChanged();
		   	}
			} // set
		} // end XMLType
    
        /// <pdmESHint>
        /// <hintid>e7debc6a-3d9b-43c0-93ca-7cf271239b10</hintid>
        /// <hinttype>CUSTOMER</hinttype>
        /// </pdmESHint>
        public bool IsDefault
        {
            get
            {
			    // True when no role or authorization id is set, the same state that UpdateMember
			    // stores as DBNull.
			    return m_IDRoleOrAuthorization == Guid.Empty;
            }
        }
        /// <pdmESHint>
        /// <hintid>82713ed3-c425-40e4-9b52-3b449b4f9319</hintid>
        /// <hinttype>CUSTOMER</hinttype>
        /// </pdmESHint>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // An empty id yields null without touching the cache.
                if (m_IDRoleOrAuthorization != Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDRoleOrAuthorization);
                    // The shared id may have been set through ReportingRole. A cached object of
                    // another type gives null from the as cast and falls through to the query
                    // below.
                    AuthorizationObject Result = Obj as AuthorizationObject;
                    if (Result != null)
                    {
                        return Result;
                    }
                    else
                    {
                        AuthorizationObjects Col = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        Col.Init(WC_PREFIX + "ID='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                        // An id that matches no authorization object yields an empty collection,
                        // and null is returned instead of an indexer lookup.
                        if (Col.Count > 0)
                        {
                            return Col[m_IDRoleOrAuthorization];
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
			set
			{
			// These setters call SetChanged, so changing only the role or authorization marks the
			// object as changed.
			if (CanChange(true)) 
			{
				// Null, or a value from another root, clears the shared id, which also empties
				// ReportingRole because both read the same field.
				if (value != null)
				{
					if (this.Root() == value.Root())
					{
						m_IDRoleOrAuthorization = value.Identification();
					} 
					else
					{
						m_IDRoleOrAuthorization = Guid.Empty;
					}
				}
		      else
		      {
					m_IDRoleOrAuthorization = Guid.Empty;
		      }
				SetChanged();
		   	}
			} // set
        }

        /// <pdmESHint>
        /// <hintid>c571324a-4909-49d3-9cd2-c949b8fb4b7e</hintid>
        /// <hinttype>CUSTOMER</hinttype>
        /// </pdmESHint>
        public DashboardCatalogRole ReportingRole
        {
            get
            {
                // The same m_IDRoleOrAuthorization is tried here as a DashboardCatalogRole, first
                // in the cache and then through a filtered query.
                if (m_IDRoleOrAuthorization != Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDRoleOrAuthorization);
                    if (Obj is DashboardCatalogRole)
                    {
                        return (DashboardCatalogRole)Obj;
                    }
                    else
                    {
                        DashboardCatalogRoles Col = this.Root().Factory.CreateDashboardCatalogRoles(null, this.IsReadOnly);
                        Col.Init(WC_PREFIX + "ID='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                        // No matching role row gives an empty collection and a null result.
                        if (Col.Count > 0)
                        {
                            return Col[m_IDRoleOrAuthorization];
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (CanChange(true))
                {
                    // Assigning a role overwrites any authorization object held in the shared id;
                    // null or a role from another root clears it.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            m_IDRoleOrAuthorization = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDRoleOrAuthorization = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

    }

	/// <pdmESHint>
	/// <hintid>739dd57f-4982-4cb5-8ce3-b9c8999a884c</hintid>
	/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
	/// </pdmESHint>
	public class DashboardThemeHistories : HistoryCollectionBase<DashboardThemeHistory>
	{
        /// <pdmESHint>
        /// <hintid>e3b0bedd-e4f3-4576-b2e6-e23c3ff8a376</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        protected override DashboardThemeHistory CreateHistory() 
		{
			// Each history entry is created by the root factory with this collection's root and
			// parent object.
			return this.Root.Factory.CreateDashboardThemeHistory(this.Root, this.Parent);
		} // end CreateHistory
	} // end DashboardThemeHistories
    

	/// <pdmESHint>
	/// <hintid>e33763ae-9559-4c3f-8b16-3ba5212315a4</hintid>
	/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
	/// </pdmESHint>
    public class DashboardCatalogUserPermissions : DataCollectionBase<DashboardCatalogUserPermission>
	{
        /// <summary>
        /// Constructor for DashboardCatalogUserPermissions
        /// </summary>
        /// <pdmESHint>
        /// <hintid>c8ee837c-b088-4793-b739-6a8eeace3f6e</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        protected internal DashboardCatalogUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

        /// <pdmESHint>
        /// <hintid>72e88f43-9217-4fd3-ac72-7167dd73aa83</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// DashboardCatalogUserPermissions
        /// </returns>
        public DashboardCatalogUserPermissions RummageTrashcan()
		{
			// Checks the timestamp and access state, then builds a separate read-only collection
			// flagged as trash, on the same root and with the same WhereClause.
			CheckTimeStamp();
			OnAccess();
			DashboardCatalogUserPermissions Col = new DashboardCatalogUserPermissions(null, true);
			Col.IsTrash = true;
			Col.Root(Root());
			Col.WhereClause = WhereClause;
			// Entries already held in TrashCan are copied in, skipping null values and keying each
			// one by the member's own identification.
			foreach (KeyValuePair<Guid, DashboardCatalogUserPermission> var in TrashCan)
			{
				if (var.Value != null)
				{
					Col.InnerDictionary.Add(var.Value.Identification(), var.Value);
				}
			}
			// When TrashCan held nothing usable, the trash collection loads itself with
			// Refresh(true) and its members are cached back into TrashCan, so a later call can
			// skip the refresh.
			if (Col.Count == 0)
			{
				try
				{
					Col.Refresh(true);
					foreach (DashboardCatalogUserPermission Member in Col)
					{
						TrashCan[Member.Identification()] = Member;
					}
				}
				catch (Exception e)
				{
                    // A failed refresh is logged and then handled as an empty trash.
                    ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}
			// Callers receive null rather than an empty collection when there is no trash.
			if (Col.Count == 0) return null;
			return Col;
		}

        /// <pdmESHint>
        /// <hintid>076985fb-90a2-4e55-8e32-684d76765810</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        public override string ObjectType()
		{
			// This string, not the class name, is what Add passes to
			// CollectionIsReadOnlyException.
			return "ProjectOrModelUserPermission";
		}

        /// <pdmESHint>
        /// <hintid>b0cf4d51-7aaf-4e20-97e6-55808bae19e2</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

        /// <pdmESHint>
        /// <hintid>b6148212-c5ea-472a-9731-7747c065f1a6</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
		internal override bool IsSsoMember()
		{			
			return false;
		}

        /// <pdmESHint>
        /// <hintid>36b5fd4f-2939-4c45-9b29-cc7453a6b7d9</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
		internal override bool MultipleParentType()
		{			
			return true;
		}

        /// <pdmESHint>
        /// <hintid>5231dfcf-05e5-410b-8ca6-37cf7b028b4f</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
        internal override bool CheckoutEnabled() 
		{
			return true;
		}

        /// <pdmESHint>
        /// <hintid>1f4446a6-21a2-4a52-8e49-5b8ae018f5b2</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="dr">dr</param>
        protected internal override DashboardCatalogUserPermission CreateMember(DataRow dr)
		{
			// new Guid throws FormatException if the ID column does not hold a Guid string.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			DashboardCatalogUserPermission Mem = this.Root().Factory.CreateDashboardCatalogUserPermission(ID, this, this.IsReadOnly);
			// The factory may return an existing member. It is refreshed from the row only when it
			// is not yet valid and not checked out, so a checked-out member is not overwritten by
			// the row.
			if (Mem != null && Mem.IsValid == false && Mem.IsCheckedout == false) 
			{
				Mem.Refresh(dr);
			}
			try 
			{
			    // StampStatus is optional here. If the column is missing or not an integer, the
			    // exception is swallowed and the member is returned without InitStatus or
			    // PostInitialize.
			    EObjectStatus stat = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				Mem.InitStatus(stat, false);
				Mem.PostInitialize();
			} 
			catch (Exception)  {}
			return Mem;
		}

        /// <summary>
        /// Adds a new DashboardCatalogUserPermission with a new identification.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>C59BF0E2-FA36-49af-B7ED-51140EA7708B</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// DashboardCatalogUserPermission
        /// </returns>
        public DashboardCatalogUserPermission Add()
		{
			// Delegates with a fresh Guid, so each call asks the factory for a distinct member.
			return this.Add(System.Guid.NewGuid());
		}

        /// <summary>
        /// Adds a new DashboardCatalogUserPermission with the given identification.
        /// </summary>
		/// <pdmESHint>
		/// <hintid>2BC9A71A-F973-456d-A8CB-34F3B8C2F729</hintid>
		/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
		/// </pdmESHint>
        /// <param name="id">id</param>
        /// <returns>
        /// DashboardCatalogUserPermission
        /// </returns>
        public DashboardCatalogUserPermission Add(Guid id)
		{
			OnAccess();
			DashboardCatalogUserPermission New = null;
       		// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
       		// makes the method return null without throwing.
       		if (!this.IsReadOnly) 
       		{
		        DashboardCatalogUserPermission Member = this.Root().Factory.CreateDashboardCatalogUserPermission(id, this, this.IsReadOnly);  
				if( Member != null )
				{
					// Order: status Inserted first, then the parent link, then PostInitialize, and
					// only then is the member added to the collection.
					Member.InitStatus(EObjectStatus.Inserted, true);
					// The catalog link is set only when the collection's parent is a
					// DashboardCatalog; under any other parent it stays unset.
					if (this.ParentObject is DashboardCatalog)  Member.DashboardCatalog = (DashboardCatalog) this.ParentObject;
					Member.PostInitialize();
					AddMemberToCollection(Member);
					New = (DashboardCatalogUserPermission) Member;
				}
	        }
   			else
   			{
       			throw new CollectionIsReadOnlyException(this.ObjectType());
   			}
			return New;
		}
	}

	/// <pdmESHint>
	/// <hintid>95f81bbd-ff32-4251-b3ab-61e4c6f50bcb</hintid>
	/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
	/// </pdmESHint>
    public class DashboardCatalogRolePermissions : DataCollectionBase<DashboardCatalogRolePermission>
	{
        /// <summary>
        /// Constructor for DashboardCatalogRolePermissions
        /// </summary>
        /// <pdmESHint>
        /// <hintid>112d5c09-68cd-409f-8ffb-1678af2f6910</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        protected internal DashboardCatalogRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

        /// <pdmESHint>
        /// <hintid>d866aa46-a2e8-44ca-9a32-755a71f04e15</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// DashboardCatalogRolePermissions
        /// </returns>
        public DashboardCatalogRolePermissions RummageTrashcan()
		{
			// Same trash logic as DashboardCatalogUserPermissions.RummageTrashcan, typed for role
			// permissions. It returns null when neither TrashCan nor a refresh yields members.
			CheckTimeStamp();
			OnAccess();
			DashboardCatalogRolePermissions Col = new DashboardCatalogRolePermissions(null, true);
			Col.IsTrash = true;
			Col.Root(Root());
			Col.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid, DashboardCatalogRolePermission> var in TrashCan)
			{
				if (var.Value != null)
				{
					Col.InnerDictionary.Add(var.Value.Identification(), var.Value);
				}
			}
			if (Col.Count == 0)
			{
				try
				{
					Col.Refresh(true);
					foreach (DashboardCatalogRolePermission Member in Col)
					{
						TrashCan[Member.Identification()] = Member;
					}
				}
				catch (Exception e)
				{
                    ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}
			if (Col.Count == 0) return null;
			return Col;
		}

        /// <pdmESHint>
        /// <hintid>f44b6e72-c50f-441e-9587-85e4580d0fd1</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
        public override string ObjectType()
		{
			// Object type string that Add passes to CollectionIsReadOnlyException.
			return "ProjectOrModelRolePermission";
		}

        /// <pdmESHint>
        /// <hintid>2affd81d-9912-48d0-88ca-8e392974e23a</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// String
        /// </returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

        /// <pdmESHint>
        /// <hintid>2017af37-2461-41a7-91bf-60ec4b12fc48</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
		internal override bool IsSsoMember()
		{			
			return false;
		}

        /// <pdmESHint>
        /// <hintid>e2a69c1d-494b-4e60-9365-4c35164be848</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
		internal override bool MultipleParentType()
		{			
			return true;
		}

        /// <pdmESHint>
        /// <hintid>951dce15-9daa-4e1a-a3fd-d07d382f933a</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// Boolean
        /// </returns>
        internal override bool CheckoutEnabled() 
		{
			return true;
		}

        /// <pdmESHint>
        /// <hintid>1a984475-a09c-4607-ab29-968d76107664</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <param name="dr">dr</param>
        protected internal override DashboardCatalogRolePermission CreateMember(DataRow dr)
		{
			// Row conversion follows DashboardCatalogUserPermissions.CreateMember: a malformed ID
			// throws FormatException, and a member that is already valid or checked out is not
			// refreshed from the row.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			DashboardCatalogRolePermission Mem = this.Root().Factory.CreateDashboardCatalogRolePermission(ID, this, this.IsReadOnly);
			if (Mem != null && Mem.IsValid == false && Mem.IsCheckedout == false) 
			{
				Mem.Refresh(dr);
			}
			try 
			{
			    // A missing or non-integer StampStatus is swallowed, which leaves the status and
			    // PostInitialize unapplied.
			    EObjectStatus stat = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				Mem.InitStatus(stat, false);
				Mem.PostInitialize();
			} 
			catch (Exception)  {}
			return Mem;
		}

        /// <summary>
        /// Adds a new DashboardCatalogRolePermission with a new identification.
        /// </summary>
        /// <pdmESHint>
        /// <hintid>F8AFBDE5-DD7D-46f0-BD36-791A2B24868F</hintid>
        /// <hinttype>MEMBER_BEHAVIOUR</hinttype>
        /// </pdmESHint>
        /// <returns>
        /// DashboardCatalogRolePermission
        /// </returns>
        public DashboardCatalogRolePermission Add()
		{
			// A fresh Guid on each call.
			return this.Add(System.Guid.NewGuid());
		}

        /// <summary>
        /// Adds a new DashboardCatalogRolePermission with the given identification.
        /// </summary>
		/// <pdmESHint>
		/// <hintid>b2e2b26d-b985-43c2-8fa2-739bb48b22ed</hintid>
		/// <hinttype>MEMBER_BEHAVIOUR</hinttype>
		/// </pdmESHint>
        /// <param name="id">id</param>
        /// <returns>
        /// DashboardCatalogRolePermission
        /// </returns>
        public DashboardCatalogRolePermission Add(Guid id)
		{
			OnAccess();
			DashboardCatalogRolePermission New = null;
       		if (!this.IsReadOnly) 
       		{
		        DashboardCatalogRolePermission Member = this.Root().Factory.CreateDashboardCatalogRolePermission(id, this, this.IsReadOnly);  
				if( Member != null )
				{
					Member.InitStatus(EObjectStatus.Inserted, true);
					// Links the new permission to its role only when the parent object is a
					// DashboardCatalogRole.
					if (this.ParentObject is DashboardCatalogRole)  Member.DashboardCatalogRole = (DashboardCatalogRole) this.ParentObject;
					Member.PostInitialize();
					AddMemberToCollection(Member);
					New = (DashboardCatalogRolePermission) Member;
				}
	        }
   			else
   			{
       			// A read-only collection refuses the addition with an exception instead of
       			// returning null.
       			throw new CollectionIsReadOnlyException(this.ObjectType());
   			}
			return New;
		}
	}
}
