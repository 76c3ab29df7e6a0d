/*
 * Represents one shared string row with its project, name, description, creator language and type,
 * plus the per-language values under it. RefreshMember and UpdateMember move the six columns
 * between a DataRow and the fields. The child values collection is created on first read, and it
 * is refreshed, unloaded and saved together with the object. The GetStringValue overloads return
 * the text for a language, a language ID, a culture string, or the project's shared-string
 * culture. They cache each result in m_stringvalues until ClearValueCache is called.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	public class ProjectSharedString : DataObjectBase 
	{
		#region static definitions for database column names
		internal const string CLASSNAME = "ProjectSharedString";
		internal const string OBJECT_TYPE = "ProjectSharedString";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDCREATORLANGUAGE = "IDCreatorLanguage";
		internal const string MEMBER_IDPROJECTSHAREDSTRINGTYPE = "IDProjectSharedStringType";
		#endregion
		/// <summary>
		/// The name starts as an empty string and Clear resets it to an empty string rather than
		/// null. IdentificationName returns it.
		/// </summary>
		private string m_Name= string.Empty;
		#region non-static definitions for database column names	
        private Guid m_ID;
        private Guid m_IDProject;
        private string m_Description;
        private Guid m_IDCreatorLanguage;
        private Guid m_IDProjectSharedStringType;
		/// <summary>
		/// Stays null until ProjectSharedStringValues is first read. RefreshCollections,
		/// FreeUnchangedLazyProperties and UpdateWithChildCollections all skip it while it is null.
		/// </summary>
		private AlnoLix.Tree.ProjectSharedStringValues m_ProjectSharedStringValues;
		
        /// <summary>
        /// A single cache holds two kinds of key: upper-case language GUID strings and culture
        /// strings. It is created on the first cache miss.
        /// </summary>
        private SortedList<string, string> m_stringvalues;
		#endregion
		#region exposed static column name
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDProject
		{
			get
			{
				return MEMBER_IDPROJECT;
			}
		}
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		public static string Property_IDCreatorLanguage
		{
			get
			{
				return MEMBER_IDCREATORLANGUAGE;
			}
		}
		public static string Property_IDProjectSharedStringType
		{
			get
			{
				return MEMBER_IDPROJECTSHAREDSTRINGTYPE;
			}
		}
		#endregion		
		#region constructors
		protected internal ProjectSharedString(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly) {}
		#endregion
		#region DataObject Abstract implementation
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection(){MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDCREATORLANGUAGE, MEMBER_IDPROJECTSHAREDSTRINGTYPE};
		}                     
        public override Guid Identification()
		{
			return m_ID;
		}
        internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
        internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		internal override bool IsSsoMember() 
		{
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType ()
		{
			return true;
		}
		public override string IdentificationName()
		{
			// Unlike ProjectRoleSetting, the identification name here is the Name field, and it is
			// read through OnAccess.
			OnAccess();
			return m_Name;
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
        protected override void RefreshCollections()
		{
			// An object without an ID has nothing to refresh. Only a values collection that
			// already exists is refreshed; none is created here.
			if(ID == Guid.Empty)
				return;
			if (m_ProjectSharedStringValues != null)
				m_ProjectSharedStringValues.ForceRefresh();
		}
			
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			base.Clear();
			
			m_IDProject = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_IDCreatorLanguage = Guid.Empty;
			m_IDProjectSharedStringType = Guid.Empty;
			m_ProjectSharedStringValues = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}		
		internal override void RefreshMember(DataRow dr)
		{                                                       
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			// Name is cast without a DBNull check, so a NULL name column throws
			// InvalidCastException. Description maps DBNull to null.
			m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
            m_IDCreatorLanguage = DWConvertion.ToGuid(dr[MEMBER_IDCREATORLANGUAGE].ToString());
            m_IDProjectSharedStringType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRINGTYPE].ToString());
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDCREATORLANGUAGE)] = m_IDCreatorLanguage;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGTYPE)] = m_IDProjectSharedStringType;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(this.IsValid)
		   {

		   }
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Child values are unloaded only on a recursive call.
			if(recursive)
			{
				if (m_ProjectSharedStringValues != null)
					m_ProjectSharedStringValues.UnloadLazyProperties(recursive);
			}
		}		
		/// <summary>
		/// The object saves itself first when it is checked out or new, then saves the existing
		/// values collection. The children are saved even when this object did not need an update.
		/// A false result from either step stops the method and returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(this.IsValid)
			{
     			if(this.IsCheckedout || this.IsNew)
					if(!this.Update(throwException))
						return false;
				if (m_ProjectSharedStringValues != null && !m_ProjectSharedStringValues.UpdateChilds(recursive, throwException))
					return false;
			}
			return true;
		}
		#endregion
		//Interface
        public Guid ID { get { return m_ID; } }
		public ProjectSharedStrings Parent
		{
			get
			{
				OnAccess();
				return (ProjectSharedStrings)m_Parent;
			}
		}
		
      	public ProjectSharedStringHistories History
		{
			get
			{
				// A new histories collection comes from the factory on each read.
				ProjectSharedStringHistories h = this.Root().Factory.CreateProjectSharedStringHistories(this.Root(), this);
				return h;
			}
		}
		
        public Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}
		
      	public Project Project
		{
			get
			{
				// This getter does not call OnAccess and returns null for an empty project ID. On
				// a cache miss it loads a collection filtered on Project.Property_ID and returns
				// the item for the ID.
				if (m_IDProject != Guid.Empty)
				{
					ITreeBase m = Root().Cache.GetObject(m_IDProject);
					if (m is Project)
					{
						return (Project) m;
					}
					else
					{
                        Projects result = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
						result.Init(WC_PREFIX + Project.Property_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
						return result[m_IDProject];
					}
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
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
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
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
        public Guid CreatorLanguageID
		{
			get
			{
				// The getter skips OnAccess. The internal setter bypasses CanChange and
				// SetChanged, so the change is not flagged for saving.
				return m_IDCreatorLanguage;
			}
			internal set
			{
				m_IDCreatorLanguage = value;
			}
		}
		
      	public ProjectLanguage CreatorLanguage
		{
			get
			{
				OnAccess();
				if (m_IDCreatorLanguage != Guid.Empty)
				{
					ITreeBase m = Root().Cache.GetObject(m_IDCreatorLanguage);
					if (m is ProjectLanguage)
					{
						return (ProjectLanguage) m;
					}
					else
					{
                        ProjectLanguages result = this.Root().Factory.CreateProjectLanguages(null, this.IsReadOnly);
						result.Init(WC_PREFIX + ProjectLanguage.Property_ID + "='" + m_IDCreatorLanguage.ToString().ToUpper() + "'");
						return result[m_IDCreatorLanguage];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "CreatorLanguage");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDCreatorLanguage = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("CreatorLanguage");
					SetChanged();
				}
			}
		}

		public EProjectSharedStringType ProjectSharedStringTypeEnum
		{
			get
			{
				OnAccess();
				// The getter scans the enum's public static fields. For each field carrying
				// EnumMetaIdentificationAttribute, it compares the attribute's ID with the
				// upper-case text of the stored GUID, so only an ID written in that exact form can
				// match. When nothing matches, the result is Unknown.
				System.Type enumType = typeof(EProjectSharedStringType);
				System.Reflection.FieldInfo[] fieldinfos = enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				foreach (System.Reflection.FieldInfo fi in fieldinfos)
				{
					object[] attributes = fi.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)
					{
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if (m_IDProjectSharedStringType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
							{
								// For a static field, FieldInfo.GetValue ignores its argument.
								return (EProjectSharedStringType) fi.GetValue(fi);
							}
						}
					}			
				}
				return EProjectSharedStringType.Unknown;
			}
			// Like the other setters this one calls CanChange, and a member without the
			// attribute leaves the type unchanged.
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				// For a number that no enum member has, ToString yields digits, GetField returns
				// null, and the stored type stays unchanged.
				System.Type enumType = value.GetType();
				System.Reflection.FieldInfo fi = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (CanChange(true) && fi != null)
				{
					object[] attributes = fi.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)
					{
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// If the attribute's ID is not a valid GUID, new Guid throws
							// FormatException. SetChanged runs once for each matching attribute
							// found.
							m_IDProjectSharedStringType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
							SetChanged();
						}
					}	
				}
			}
		}
		public Guid ProjectSharedStringTypeID
		{
			get
			{
				return m_IDProjectSharedStringType;
			}
			internal set
			{
				m_IDProjectSharedStringType = value;
			}
		}
		
      	public ProjectSharedStringType ProjectSharedStringType
		{
			get
			{
				OnAccess();
				if (m_IDProjectSharedStringType != Guid.Empty)
				{
					ITreeBase m = Root().Cache.GetObject(m_IDProjectSharedStringType);
					if (m is ProjectSharedStringType)
					{
						return (ProjectSharedStringType) m;
					}
					else
					{
						ProjectSharedStringTypes result = this.Root().Factory.CreateProjectSharedStringTypes(null, this.IsReadOnly);
						result.Init(WC_PREFIX + ProjectSharedStringType.Property_ID + "='" + m_IDProjectSharedStringType.ToString().ToUpper() + "'");
						return result[m_IDProjectSharedStringType];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectSharedStringType");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectSharedStringType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectSharedStringType");
					SetChanged();
				}
			}
		}
		
		
      	public ProjectSharedStringValues ProjectSharedStringValues
		{
			get
		  {
			// The collection is created only once the object has an ID; before that the getter
			// returns null. Init receives true only when the object is not new.
			if(m_ProjectSharedStringValues == null && Identification() != Guid.Empty)
			{
				m_ProjectSharedStringValues = this.Root().Factory.CreateProjectSharedStringValues(this, this.IsReadOnly);
				m_ProjectSharedStringValues.Init(WC_PREFIX + ProjectSharedStringValue.Property_IDProjectSharedString + "='" + Identification().ToString().ToUpper()+ "'", !this.IsNew);
			}
			return m_ProjectSharedStringValues;
			}
		}

        /// <summary>
        /// Clears the cached texts for both kinds of key, so the next lookup queries again.
        /// </summary>
        public void ClearValueCache()
        {
            m_stringvalues = null;
        }

        public string GetStringValue(ProjectLanguage language)
        {
            string result = string.Empty;
            if (language != null)
            {
                // A null language returns an empty string without touching the cache.
                result = GetStringValue(language.ID);
            } 
            return result;
        }

        public string GetStringValue(Guid languageID)
        {
            string result = string.Empty;
            string strlang = languageID.ToString().ToUpper();
            // Example: with an empty cache, the first call for a language queries the values
            // filtered on both this string's ID and that language's ID, takes the first item, and
            // caches its Content. Later calls for the same language return the cached text without
            // querying.
            if (m_stringvalues != null && m_stringvalues.ContainsKey(strlang))
            {
                result = m_stringvalues[strlang];
                return result;
            }
            else
            {
                ProjectSharedStringValues values = Root().Factory.CreateProjectSharedStringValues(null, this.IsReadOnly);
                string filter = WC_PREFIX + ProjectSharedStringValue.Property_IDProjectSharedString + "='" + m_ID.ToString().ToUpper() + "' AND " + WC_PREFIX + ProjectSharedStringValue.Property_IDProjectLanguage + "='" + strlang + "'";
                values.Init(filter);

                ProjectSharedStringValue ssv = values[0];
                // When no value exists, the empty string is cached as well, so later calls do not
                // query again.
                if (ssv != null)
                {
                    result = ssv.Content;
                }
                if (m_stringvalues == null)
                {
                    m_stringvalues = new SortedList<string, string>();
                }
                // The key was just found missing, so Add cannot hit a duplicate.
                m_stringvalues.Add(strlang, result);
                return result;
            }
        }

        public string GetStringValue(string cultureInfo)
        {
            string result = string.Empty;
            // Culture strings share the cache with the GUID keys, so a culture string that equals
            // an upper-case GUID string would return the text cached for that language ID.
            if (m_stringvalues != null && m_stringvalues.ContainsKey(cultureInfo))
            {
                result = m_stringvalues[cultureInfo];
                return result;
            }

            // The text comes from the root's data layer for this object's ID and the culture, and
            // that result is cached.
            result = Root().Data.GetStringValue(Identification().ToString().ToUpper(), cultureInfo);
            if (m_stringvalues == null)
            {
                m_stringvalues = new SortedList<string, string>();
            }
            m_stringvalues.Add(cultureInfo, result);
            return result;
        }

        public string GetStringValue()
        {
            string result = string.Empty;
            // An empty project ID, or a query that finds no project, gives an empty string without
            // any text lookup.
            if (m_IDProject != Guid.Empty)
            {
                Project project = null;
                ITreeBase cachedObj = Root().Cache.GetObject(m_IDProject);
                if (cachedObj is Project)
                {
                    project = (Project)cachedObj;
                    // For an invalid cached project the culture stays empty, but GetStringValue is
                    // still called with an empty culture string and its result is cached under
                    // that key.
                    if (project.IsValid)
                    {
                        result = project.SharedStringCulture;
                    }
                    return GetStringValue(result);
                }
                else
                {
                    Projects projs = Root().Factory.CreateProjects(null, this.IsReadOnly);
                    projs.Init(WC_PREFIX + Project.Property_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
                    if (projs.Count > 0)
                    {
                        project = projs[0];
                        // A null first project leaves the culture empty, and the lookup still runs
                        // with an empty culture string.
                        if (project != null)
                        {
                            result = project.SharedStringCulture;
                        }
                        return GetStringValue(result);
                    }
                }
            }
            return string.Empty;
        }
    }
}
