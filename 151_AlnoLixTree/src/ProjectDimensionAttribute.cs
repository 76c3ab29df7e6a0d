/*
 * Holds one dimension-attribute record in memory and moves it between a data row and typed fields.
 * RefreshMember copies the named columns into the m_ fields, turning DBNull into null or
 * Guid.Empty where a column may be empty. UpdateMember writes the fields back into an object
 * array, placing each value by its column's index in the DataTable. Getters call OnAccess before
 * reading. Setters call OnAccess only when the root allows it, and change a field and call
 * SetChanged only when CanChange(true) agrees. Linked alias, dimension and cache-type objects are
 * looked up by their stored Guid in the root cache first, and otherwise loaded through a
 * factory-created collection filtered on that ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
    /// <summary>
    ///		Dimensions like as alias in a level
    /// </summary>
    public class ProjectDimensionAttribute : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "ProjectDimensionAttribute";

        /// <summary>
        /// Returned by both ObjectType on an instance and the static ObjectName, so callers with or
        /// without an instance get the same type string.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectDimensionAttribute";

        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the backing table: DataMembers lists all fourteen, and RefreshMember and
        /// UpdateMember find row cells and array slots by these strings, so each must match the
        /// table's column name exactly.
        /// </summary>
        internal const string MEMBER_ID							= "ID";							
        internal const string MEMBER_IDPROJECTALIAS				= "IDProjectAlias";				
        internal const string MEMBER_IDDIMENSION				= "IDDimension";				
        internal const string MEMBER_CUBENAME					= "CubeName";					
        internal const string MEMBER_DIMENSIONNAME				= "DimensionName";				
        internal const string MEMBER_LASTACCESS					= "LastAccess";					
        internal const string MEMBER_DISPLAYLEVEL				= "DisplayLevel";				
        internal const string MEMBER_ISATTRIBUTECACHE			= "IsAttributeCache";			
        internal const string MEMBER_PRIMARYATTRIBUTECUBENAME	= "PrimaryAttributeCubeName";	
        internal const string MEMBER_PRIMARYATTRIBUTEFIELDNAME	= "PrimaryAttributeFieldName";	
        internal const string MEMBER_SECONDARYATTRIBUTECUBENAME	= "SecondaryAttributeCubeName";	
        internal const string MEMBER_SECONDARYATTRIBUTEFIELDNAME = "SecondaryAttributeFieldName";
        internal const string MEMBER_IDPROJECTCACHETYPE			= "IDProjectCacheType";			
        internal const string MEMBER_REFRESHDEFINITION			= "RefreshDefinition";			

        #endregion

        #region Member Properties

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDProjectAlias
        {
            get { return MEMBER_IDPROJECTALIAS; }
        }

        public static string Property_IDDimension
        {
            get { return MEMBER_IDDIMENSION; }
        }

        public static string Property_CubeName
        {
            get { return MEMBER_CUBENAME; }
        }

        public static string Property_DimensionName
        {
            get { return MEMBER_DIMENSIONNAME; }
        }

        public static string Property_LastAccess
        {
            get { return MEMBER_LASTACCESS; }
        }

        public static string Property_DisplayLevel
        {
            get { return MEMBER_DISPLAYLEVEL; }
        }

        public static string Property_IsAttributeCache
        {
            get { return MEMBER_ISATTRIBUTECACHE; }
        }

        public static string Property_PrimaryAttributeCubeName
        {
            get { return MEMBER_PRIMARYATTRIBUTECUBENAME; }
        }

        public static string Property_PrimaryAttributeFieldName
        {
            get { return MEMBER_PRIMARYATTRIBUTEFIELDNAME; }
        }

        public static string Property_SecondaryAttributeCubeName
        {
            get { return MEMBER_SECONDARYATTRIBUTECUBENAME; }
        }

        public static string Property_SecondaryAttributeFieldName
        {
            get { return MEMBER_SECONDARYATTRIBUTEFIELDNAME; }
        }

        public static string Property_IDProjectCacheType
        {
            get { return MEMBER_IDPROJECTCACHETYPE; }
        }

        public static string Property_RefreshDefinition
        {
            get { return MEMBER_REFRESHDEFINITION; }
        }

        #endregion

        #region Member Variables

        // Instance Members
        private Guid m_ID;
        private Guid m_IDProjectAlias;
        private Guid m_IDDimension;
        private string m_CubeName;
        private string m_DimensionName;
        /// <summary>
        /// Holds the construction time until RefreshMember overwrites it; Clear in this class
        /// leaves it untouched.
        /// </summary>
        private DateTime m_LastAccess = DateTime.Now;
        private int m_DisplayLevel;
        private bool m_IsAttributeCache;
        private string m_PrimaryAttributeCubeName;
        private string m_PrimaryAttributeFieldName;
        private string m_SecondaryAttributeCubeName;
        private string m_SecondaryAttributeFieldName;
        private Guid m_IDProjectCacheType;
        /// <summary>
        /// Starts and is cleared to String.Empty rather than null, unlike the other string fields.
        /// </summary>
        private string m_RefreshDefinition		= String.Empty;

        #endregion

		/// <summary>
		/// Builds a new collection on each call, in declaration order; a column added to the class
		/// must also be added here, in RefreshMember and in UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
            return new StringCollection() { MEMBER_ID, MEMBER_IDPROJECTALIAS, MEMBER_IDDIMENSION, MEMBER_CUBENAME, MEMBER_DIMENSIONNAME, MEMBER_LASTACCESS, MEMBER_DISPLAYLEVEL, MEMBER_ISATTRIBUTECACHE, MEMBER_PRIMARYATTRIBUTECUBENAME, MEMBER_PRIMARYATTRIBUTEFIELDNAME, MEMBER_SECONDARYATTRIBUTECUBENAME, MEMBER_SECONDARYATTRIBUTEFIELDNAME, MEMBER_IDPROJECTCACHETYPE, MEMBER_REFRESHDEFINITION};
		}

        /// <summary>
        /// Only hands the parent collection and read-only flag to the base; every field keeps its
        /// initializer until RefreshMember or a setter changes it.
        /// </summary>
        protected internal ProjectDimensionAttribute(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

		public override Guid Identification() 
		{
			return m_ID; 
		}

		internal override void Identification(Guid ID) 
		{
			m_ID = ID; 
		}

		/// <summary>
		/// Tells the base class which column holds the key that Identification reads and writes.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false; 
		}

        /// <summary>
        /// MultipleParentType must only be true for base classes in inheritance hierarchies.
        /// </summary>
		internal override bool MultipleParentType()
		{
            return true;
		}

        /// <summary>
        /// Returns an empty string, so this type offers no identification name; MakeNameUnique
        /// likewise returns false.
        /// </summary>
        public override string IdentificationName()
		{
            return string.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE; 
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE; 
		}

		/// <summary>
		/// Returns early for an unsaved object and otherwise does nothing either, as this type has
		/// no child collections of its own to reload.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
        }

		protected override bool MakeNameUnique()
		{
			return false; 
		}

		/// <summary>
		/// After the base has cleared its state, this method gives every field except m_ID and
		/// m_LastAccess the value a newly constructed object holds.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProjectAlias				= Guid.Empty;
			m_IDDimension					= Guid.Empty;
			m_CubeName						= null;
			m_DimensionName					= null;
			m_DisplayLevel					= 0;
			m_IsAttributeCache				= false;
			m_PrimaryAttributeCubeName		= null;
			m_PrimaryAttributeFieldName		= null;
			m_SecondaryAttributeCubeName	= null;
			m_SecondaryAttributeFieldName	= null;
			m_IDProjectCacheType			= Guid.Empty;
			m_RefreshDefinition				= String.Empty;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }

		/// <summary>
		/// The dimension ID and all six name columns may be DBNull and map to Guid.Empty or null.
		/// The other columns are converted or cast directly and expect a value.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID								= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectAlias					= DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			if (!(dr[MEMBER_IDDIMENSION] is System.DBNull))
			{
				m_IDDimension						= DWConvertion.ToGuid(dr[MEMBER_IDDIMENSION].ToString());
			}
			else
			{
				m_IDDimension						= Guid.Empty;
			}
			if (!(dr[MEMBER_CUBENAME] is System.DBNull))
			{
				m_CubeName							= (string) dr[MEMBER_CUBENAME];
			}
			else
			{
				m_CubeName							= null;
			}
			if (!(dr[MEMBER_DIMENSIONNAME] is System.DBNull))
			{
				m_DimensionName						= (string) dr[MEMBER_DIMENSIONNAME];
			}
			else
			{
				m_DimensionName						= null;
			}
			// A direct cast needs a DateTime in the cell; DBNull here throws InvalidCastException.
			m_LastAccess						= (System.DateTime) dr[MEMBER_LASTACCESS];
			// Convert.ToInt32 accepts any numeric cell type, so a level stored as Int16 3 or
			// Decimal 3 both give 3.
			m_DisplayLevel						= Convert.ToInt32(dr[MEMBER_DISPLAYLEVEL]);
			m_IsAttributeCache					= DWConvertion.ToBoolean(dr[MEMBER_ISATTRIBUTECACHE]);
			if (!(dr[MEMBER_PRIMARYATTRIBUTECUBENAME] is System.DBNull))
			{
				m_PrimaryAttributeCubeName			= (string) dr[MEMBER_PRIMARYATTRIBUTECUBENAME];
			}
			else
			{
				m_PrimaryAttributeCubeName			= null;
			}
			if (!(dr[MEMBER_PRIMARYATTRIBUTEFIELDNAME] is System.DBNull))
			{
				m_PrimaryAttributeFieldName			= (string) dr[MEMBER_PRIMARYATTRIBUTEFIELDNAME];
			}
			else
			{
				m_PrimaryAttributeFieldName			= null;
			}
			if (!(dr[MEMBER_SECONDARYATTRIBUTECUBENAME] is System.DBNull))
			{
				m_SecondaryAttributeCubeName		= (string) dr[MEMBER_SECONDARYATTRIBUTECUBENAME];
			}
			else
			{
				m_SecondaryAttributeCubeName		= null;
			}
			if (!(dr[MEMBER_SECONDARYATTRIBUTEFIELDNAME] is System.DBNull))
			{
				m_SecondaryAttributeFieldName		= (string) dr[MEMBER_SECONDARYATTRIBUTEFIELDNAME];
			}
			else
			{
				m_SecondaryAttributeFieldName		= null;
			}
			m_IDProjectCacheType				= DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCACHETYPE].ToString());
			// Cast without a DBNull check, so this column must hold a string.
			m_RefreshDefinition					= (string) dr[MEMBER_REFRESHDEFINITION];
		}

		/// <summary>
		/// Fills arr at each column's position in dt, so the array follows the table's column order
		/// rather than DataMembers. Every column must exist: IndexOf returns -1 for an unknown
		/// name, and arr[-1] throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]								= m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)]					= m_IDProjectAlias;
			// An empty dimension ID is stored as DBNull, the mirror of RefreshMember reading
			// DBNull back as Guid.Empty. The other Guid fields are written as they are, even when
			// empty.
			if (m_IDDimension == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDIMENSION)]						= DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDIMENSION)]						= m_IDDimension;
			}
			arr[dt.Columns.IndexOf(MEMBER_CUBENAME)]						= m_CubeName;
			arr[dt.Columns.IndexOf(MEMBER_DIMENSIONNAME)]					= m_DimensionName;
			arr[dt.Columns.IndexOf(MEMBER_LASTACCESS)]						= m_LastAccess;
			arr[dt.Columns.IndexOf(MEMBER_DISPLAYLEVEL)]					= m_DisplayLevel;
			arr[dt.Columns.IndexOf(MEMBER_ISATTRIBUTECACHE)]				= m_IsAttributeCache;
			arr[dt.Columns.IndexOf(MEMBER_PRIMARYATTRIBUTECUBENAME)]		= m_PrimaryAttributeCubeName;
			arr[dt.Columns.IndexOf(MEMBER_PRIMARYATTRIBUTEFIELDNAME)]		= m_PrimaryAttributeFieldName;
			arr[dt.Columns.IndexOf(MEMBER_SECONDARYATTRIBUTECUBENAME)]		= m_SecondaryAttributeCubeName;
			arr[dt.Columns.IndexOf(MEMBER_SECONDARYATTRIBUTEFIELDNAME)]		= m_SecondaryAttributeFieldName;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCACHETYPE)]				= m_IDProjectCacheType;
			arr[dt.Columns.IndexOf(MEMBER_REFRESHDEFINITION)]				= m_RefreshDefinition;
		}
        
		protected override void UpdateMemberFinished()
		{
             return;
		}

		/// <summary>
		/// Lazy loading is off for this type, so after the validity check there is nothing to load.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
  		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			return;
		}

		/// <summary>
		/// Saves only a valid object that is checked out or new. The result is false only when
		/// Update returns false, and true when no save was needed.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
			}

			return true;
		}

        #region Instance Methods

		public Guid ID 
		{
			get { return m_ID; }
        }
        
		/// <summary>
		/// Casts the base parent to the typed collection, so an object created under any other
		/// collection type throws InvalidCastException here.
		/// </summary>
		public ProjectDimensionAttributes Parent
		{
			get
			{
				OnAccess();
				return (ProjectDimensionAttributes) m_Parent;
			}
		}
        
		/// <summary>
		/// Creates a new history collection through the root factory on each read; nothing is kept
		/// on the object.
		/// </summary>
		public ProjectDimensionAttributeHistories History
		{
			get
			{
                ProjectDimensionAttributeHistories pprnt = Root().Factory.CreateProjectDimensionAttributeHistories(Root(), this);

				return pprnt;
			}
		}

		public Guid IDProjectAlias
		{
			get 
			{
				OnAccess();
				return m_IDProjectAlias; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_IDProjectAlias = value; 
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Unlike most getters this one skips OnAccess. A cached object of the right type is
		/// returned as it is. Otherwise a parentless collection with the same read-only flag is
		/// initialised with a filter on the ID in upper-case text, then indexed by that ID. An
		/// empty ID gives null.
		/// </summary>
		public ProjectAlias ProjectAlias
		{
			get
			{
				if (m_IDProjectAlias != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectAlias);

					if (obj is ProjectAlias)
					{
						return (ProjectAlias) obj;
					}
					else
					{
                        ProjectAliass prnt = Root().Factory.CreateProjectAliass(null, this.IsReadOnly);
                        prnt.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");

						return prnt[m_IDProjectAlias];
					}
				}
				else
				{
					return null; 
				}
			}
		}	

		/// <summary>
		/// Raw access to the dimension key: the getter skips OnAccess, and the internal setter
		/// skips CanChange and SetChanged, so a change made here is not flagged.
		/// </summary>
		public Guid DimensionID
		{
			get
			{
				return m_IDDimension;
			}
			internal set 
			{
				m_IDDimension = value; 
			}
		}

		public ModelDimension Dimension
		{
			get
			{
				OnAccess();

				if (m_IDDimension != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDDimension);

					if (obj is ModelDimension)
					{
						return (ModelDimension) obj;
					}
					else
					{
                        ModelDimensions prnt = Root().Factory.CreateModelDimensions(null, this.IsReadOnly);
                        prnt.Init(WC_PREFIX + "ID='" + m_IDDimension.ToString().ToUpper() + "'");

						return prnt[m_IDDimension];
					}
				}
				else
				{
					return null; 
				}
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						// An object from another root is not linked: the key becomes Guid.Empty,
						// as for null, and SetChanged still runs. Assigning such an object
						// therefore clears the stored dimension.
						if (Root() == value.Root())
						{
							m_IDDimension = value.Identification(); 
						}
						else
						{
							m_IDDimension = Guid.Empty; 
						}
					}
					else
					{
						m_IDDimension = Guid.Empty; 
					}

					SetChanged();
				}
			}
		}	

		public string CubeName
		{
			get 
			{
				OnAccess();
				return m_CubeName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_CubeName = value; 
					SetChanged();
				}
			}
		}

		public string DimensionName
		{
			get 
			{
				OnAccess();
				return m_DimensionName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_DimensionName = value; 
					SetChanged();
				}
			}
		}

		public System.DateTime LastAccess
		{
			get 
			{
				OnAccess();
				return m_LastAccess; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_LastAccess = value; 
					SetChanged();
				}
			}
		}

		public int DisplayLevel
		{
			get 
			{
				OnAccess();
				return m_DisplayLevel; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_DisplayLevel = value; 
					SetChanged();
				}
			}
		}

		public bool IsAttributeCache
		{
			get 
			{
				OnAccess();
				return m_IsAttributeCache; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_IsAttributeCache = value; 
					SetChanged();
				}
			}
		}

		public string PrimaryAttributeCubeName
		{
			get 
			{
				OnAccess();
				return m_PrimaryAttributeCubeName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_PrimaryAttributeCubeName = value; 
					SetChanged();
				}
			}
		}

		public string PrimaryAttributeFieldName
		{
			get 
			{
				OnAccess();
				return m_PrimaryAttributeFieldName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_PrimaryAttributeFieldName = value; 
					SetChanged();
				}
			}
		}

		public string SecondaryAttributeCubeName
		{
			get 
			{
				OnAccess();
				return m_SecondaryAttributeCubeName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_SecondaryAttributeCubeName = value; 
					SetChanged();
				}
			}
		}

		public string SecondaryAttributeFieldName
		{
			get 
			{
				OnAccess();
				return m_SecondaryAttributeFieldName; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_SecondaryAttributeFieldName = value; 
					SetChanged();
				}
			}
		}

		public EProjectCacheType ProjectCacheTypeEnum
		{
			get
			{
				OnAccess();
				// Maps the stored Guid to an enum member by reflection. Each public static field
				// of EProjectCacheType is checked for an attribute of exactly type
				// EnumMetaIdentificationAttribute. A field matches when that attribute's ID equals
				// the Guid as ToString writes it (36 hyphenated characters), upper-cased. The
				// comparison is ordinal, so an ID written in lower case or with braces never
				// matches; no match yields Unknown.
				System.Type myType = typeof(EProjectCacheType);
				FieldInfo[] fields = myType.GetFields(BindingFlags.Public | BindingFlags.Static);

				foreach (FieldInfo @field in fields)
				{
					object[] attribArray = @field.GetCustomAttributes(false);

					for (int i = 0; i < attribArray.Length; i++)
					{
						if (attribArray[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if (m_IDProjectCacheType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) attribArray[i]).ID)
							{
                                    // GetValue ignores its argument for a static field, so passing
                                    // the FieldInfo itself still returns the enum member.
                                    EProjectCacheType result = (EProjectCacheType) @field.GetValue(@field);
								return result; 
							}
						}
					}
				}

                return EProjectCacheType.Unknown; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

                // Finds the enum field by the member's name, so a value that is not one named
                // member, such as a cast integer, gives null and leaves the stored ID unchanged.
                // CanChange is checked before info.
                System.Type myType = value.GetType();
                FieldInfo info = myType.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);

                if (CanChange(true) && info != null)
				{
					object[] attribArray = info.GetCustomAttributes(false);

					for (int i = 0; i < attribArray.Length; i++)
					{
						if (attribArray[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException if the attribute's ID is not GUID
							// text; with several matching attributes the last one would win.
							m_IDProjectCacheType = new Guid(((EnumMetaIdentificationAttribute) attribArray[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// The internal setter changes the key without CanChange or SetChanged, so the change is
		/// not flagged.
		/// </summary>
		public Guid ProjectCacheTypeID
		{
			get
			{
				return m_IDProjectCacheType;
			}
			internal set 
			{
				m_IDProjectCacheType = value; 
			}
		}

		/// <summary>
		/// Unlike ProjectAlias and Dimension, this link is mandatory. An empty ID makes the getter
		/// throw EmptyMemberPropertyException. The setter throws on null or on an object from
		/// another root instead of clearing the ID, so the old value stays in place.
		/// </summary>
		public ProjectCacheType ProjectCacheType
		{
			get
			{
				OnAccess();

				if (m_IDProjectCacheType != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectCacheType);

					if (obj is ProjectCacheType)
					{
						return (ProjectCacheType) obj;
					}
					else
					{
                        ProjectCacheTypes prnt = Root().Factory.CreateProjectCacheTypes(null, this.IsReadOnly);
                        prnt.Init(WC_PREFIX + "ID='" + m_IDProjectCacheType.ToString().ToUpper() + "'");

						return prnt[m_IDProjectCacheType];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectCacheType");
				}
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDProjectCacheType = value.Identification(); 
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectCacheType");
					}

					SetChanged();
				}
			}
		}	

		public string RefreshDefinition
		{
			get 
			{
				OnAccess();
				return m_RefreshDefinition; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_RefreshDefinition = value; 
					SetChanged();
				}
			}
		}

        #endregion
    }
}
