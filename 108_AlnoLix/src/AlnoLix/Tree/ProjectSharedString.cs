/*
 * Holds one shared string of a project as a cached data object. RefreshMember copies a DataRow's
 * six columns into private fields, and UpdateMember writes them back into a table row array. Most
 * getters call OnAccess first, and setters check CanChange and then call SetChanged, so
 * UpdateWithChildCollections can later save this object and its loaded value collection. The
 * linked project, creator language and string type are stored as Guids and looked up when asked
 * for: first in Root().Cache, otherwise by loading a collection filtered on the uppercase ID. The
 * GetStringValue overloads return the text for a language or culture and keep each answer in one
 * sorted list until ClearValueCache is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
#region History
using AlnoLix.Remoting.History;
#endregion
#pragma warning disable 1591

namespace AlnoLix.Tree 
{
    public class ProjectSharedString : DataObjectBase
    { 
        #region Declarations
        internal const string CLASSNAME      = "ProjectSharedString";
        internal const string OBJECT_TYPE    = "ProjectSharedString";
        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO  = false;


        /// <summary>
        /// These column names are listed in DataMembers and used as keys by RefreshMember and
        /// UpdateMember, so a renamed column must be changed in all three places.
        /// </summary>
        internal const string MEMBER_ID                     = "ID";
        internal const string MEMBER_IDPROJECT              = "IDProject";
        internal const string MEMBER_NAME                   = "Name";
        internal const string MEMBER_DESCRIPTION            = "Description";
        internal const string MEMBER_IDCREATORLANGUAGE      = "IDCreatorLanguage";
        internal const string MEMBER_IDPROJECTSHAREDSTRINGTYPE= "IDProjectSharedStringType";


        #region Cached members
        /// <summary>
        /// Filled lazily by Oid from m_ID.
        /// </summary>
        private ObjectId        _id;
        private Guid            m_ID                        = Guid.Empty;
        private Guid            m_IDProject                 = Guid.Empty;
        private string          m_Name                      = "";
        /// <summary>
        /// Null stands for a database NULL, unlike m_Name, which starts as an empty string.
        /// </summary>
        private string          m_Description               = null;
        private Guid            m_IDCreatorLanguage         = Guid.Empty;
        private Guid            m_IDProjectSharedStringType = Guid.Empty;

        #endregion Cached members

        #region Collections
        /// <summary>
        /// Stays null until the ProjectSharedStringValues getter first runs for an object with a
        /// non-empty ID; RefreshCollections, FreeUnchangedLazyProperties and
        /// UpdateWithChildCollections act on it only when it is loaded.
        /// </summary>
        ProjectSharedStringValues      m_ProjectSharedStringValues   = null;

        #endregion Collections

        #endregion Declarations

        #region Constructor & destructor

        /// Public properties to get the corresponding member names

        public static string Property_ID
        {
            get {return MEMBER_ID;}
        }
        
        public static string Property_IDProject
        {
            get {return MEMBER_IDPROJECT;}
        }
        
        public static string Property_Name
        {
            get {return MEMBER_NAME;}
        }
        
        public static string Property_Description
        {
            get {return MEMBER_DESCRIPTION;}
        }

        public static string Property_IDCreatorLanguage
        {
            get {return MEMBER_IDCREATORLANGUAGE;}
        }
        
        public static string Property_IDProjectSharedStringType
        {
            get {return MEMBER_IDPROJECTSHAREDSTRINGTYPE;}
        }
        
       
        /// <summary>
        /// Lists the same six columns that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() 
            {
                        MEMBER_ID,
                        MEMBER_IDPROJECT,
                        MEMBER_NAME,
                        MEMBER_DESCRIPTION,
                        MEMBER_IDCREATORLANGUAGE,
                        MEMBER_IDPROJECTSHAREDSTRINGTYPE
            };
            
            
        } // DataMembers
        
        
        /// <summary>
        /// The parent is the collection that holds this object; the IDProject setter can later
        /// replace it with the matching project's collection.
        /// </summary>
        protected internal ProjectSharedString(DataCollectionBase< ProjectSharedString> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        } // constructor
        #endregion Constructor & destructor

        #region Identification Methods

        public override Guid Identification()
        {
            return m_ID;
        }
        
        /// <summary>
        /// Only sets the raw field. An Oid that has already been built is not rebuilt.
        /// </summary>
        internal override void Identification(Guid ID)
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

        /// <summary>
        /// Returns true; IDProject can move this object into another project's collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        #endregion Identification Methods

        #region Translation & Table Methods

        /// <summary>
        /// Unlike Identification(), this calls OnAccess first, so the name is loaded before it is
        /// returned.
        /// </summary>
        public override string IdentificationName()
        {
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

        #endregion Translation & Table Methods

        #region Treebase Methods

        /// <summary>
        /// An object with an empty ID has no stored children. When it has an ID, only a value
        /// collection that is already loaded is refreshed; an unloaded one is left for its getter
        /// to create.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
            
            if (m_ProjectSharedStringValues != null) m_ProjectSharedStringValues.ForceRefresh();
            
        }
        
        
        /// <summary>
        /// Returns false, so names are not made unique for this type.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// base.Clear runs first, then every member except m_ID is reset, and the child collection
        /// is dropped so that it is created again on next access.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDProject = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_IDCreatorLanguage = Guid.Empty;
            m_IDProjectSharedStringType = Guid.Empty;

            m_ProjectSharedStringValues = null;

        }

        /// <summary>
        /// Every column is read eagerly in RefreshMember, so LoadLazy has nothing to load.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }


        #endregion Treebase Methods

        #region Public interface
        #region Refresh
        #region Public refresh methods
        #endregion Public refresh methods

        #region Internal refresh methods
        /// <summary>
        /// The Guid columns go through their string form into DWConvertion.ToGuid. Name is cast
        /// directly, so a DBNull name would throw InvalidCastException. Description alone maps
        /// DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            
            m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = (String)dr[MEMBER_DESCRIPTION];
            else                                            m_Description = null;
            
            m_IDCreatorLanguage = DWConvertion.ToGuid(dr[MEMBER_IDCREATORLANGUAGE].ToString());
            
            m_IDProjectSharedStringType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRINGTYPE].ToString());
            
        } // Refresh

        /// <summary>
        /// Each value is placed at its column's index in dt. If a column is missing, IndexOf
        /// returns -1 and the assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDCREATORLANGUAGE)] = m_IDCreatorLanguage;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGTYPE)] = m_IDProjectSharedStringType;
            
        } // UpdateMember
        
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// No member is lazy here. The method only reads IsValid, as the comment inside it says.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // avoid gendarme warning
            bool dummy = IsValid;
        }

        /// <summary>
        /// With recursive set, the loaded value collection is told to unload its own lazy
        /// properties. This object keeps nothing lazily.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive && m_ProjectSharedStringValues != null) m_ProjectSharedStringValues.UnloadLazyProperties(true);
            

        }
        
        /// <summary>
        /// An invalid object is skipped and counts as success. A valid one saves itself only when
        /// it is checked out or new, then saves its loaded values. The first failure returns false
        /// and stops the rest.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                if (m_ProjectSharedStringValues != null && !m_ProjectSharedStringValues.UpdateChilds(recursive, throwException)) return false;

            }
            return true;
        }
        #endregion Internal refresh methods
        #endregion Refresh

        #region Access methods for simple members

        public Guid ID
        {
            get { return m_ID; }
        }
        
        /// <summary>
        /// Built from m_ID on the first read and reused after that.
        /// </summary>
        public ObjectId Oid
        {
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }
        
        /// <summary>
        /// Each read asks the factory for a new history collection; nothing is cached.
        /// </summary>
        public ProjectSharedStringHistories History
        { 
            // DW-1017
            get 
            {
                ProjectSharedStringHistories historyCollection = Root().Factory.CreateProjectSharedStringHistories(Root(), this);
                return historyCollection;
            }
        }
        public Guid IDProject
        {
            get 
            {
                OnAccess();
                return m_IDProject; 
            }
            // m_IDProject is assigned before Project is read, because Project resolves from that
            // field. Here Project is the new project. If its shared string collection is not the
            // current Parent, the object moves there, and the move is logged.
            set            
            {
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDProject = value;
                    if (Project!=null && !Parent.Equals(Project.ProjectSharedStrings))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "ProjectSharedString {0} is changing Parent to {1}", Identification(), Project.Identification());
                        Parent = Project.ProjectSharedStrings;
                    }
                    SetChanged();
                }
            }
        }



        /// <summary>
        /// Unlike the other lookups, this getter does not call OnAccess and returns null for an
        /// empty ID. A cached Project is returned directly; otherwise a parentless Projects
        /// collection is loaded with a filter such as the prefixed ID column ='3F2A…' in uppercase,
        /// then indexed by the Guid.
        /// </summary>
        public Project Project
        {
            get 
            { 
                if (m_IDProject != Guid.Empty)
                {
                	// DW-1017
                    ITreeBase o = Root().Cache.GetObject(m_IDProject);
                    if (o is Project)
                        return (Project)o;
                    else
                    {
                        Projects col = Root().Factory.CreateProjects(null, IsReadOnly);
                        col.Init(WC_PREFIX + Project.Property_ID + @"='" + m_IDProject.ToString().ToUpper() + @"'");
                        return col[m_IDProject];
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
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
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
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Raw access to the stored ID, without OnAccess or change tracking.
        /// </summary>
        public Guid CreatorLanguageID
        {
            get { return this.m_IDCreatorLanguage; }
            internal set { this.m_IDCreatorLanguage = value; }
        }

        /// <summary>
        /// The getter throws EmptyMemberPropertyException when no language is set, instead of
        /// returning null. The lookup order is cache first, then a filtered collection, the same as
        /// Project.
        /// </summary>
        public ProjectLanguage CreatorLanguage
        {
            get 
            {
                OnAccess();
                if (m_IDCreatorLanguage != Guid.Empty)
                {
                	// DW-1017
                    ITreeBase o = Root().Cache.GetObject(m_IDCreatorLanguage);
                    if (o is ProjectLanguage)
                        return (ProjectLanguage)o;
                    else
                    {
                        ProjectLanguages col = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
                        col.Init(WC_PREFIX + ProjectLanguage.Property_ID + @"='" + m_IDCreatorLanguage.ToString().ToUpper() + @"'");
                        return col[m_IDCreatorLanguage];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "CreatorLanguage");
            }
            // If CanChange is false, nothing happens, and a null value is ignored without an
            // error. Otherwise null throws DWCoreEmptyArgumentException, and a language from
            // another root throws with both roots' CosID values.
            set
            {
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDCreatorLanguage = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
                            ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new  DWCoreEmptyArgumentException("CreatorLanguage");

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Finds the public static enum field whose EnumMetaIdentificationAttribute ID equals the
        /// stored Guid in uppercase "D" form. The attribute IDs must be written in that uppercase
        /// form to match. The attribute type must match exactly, so subclasses are not checked.
        /// </summary>
        public EProjectSharedStringType ProjectSharedStringTypeEnum
        {
            get
            {
                OnAccess();
                Type t = typeof(EProjectSharedStringType);
               
                
                foreach (System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                {
                    object[] attrs = fi.GetCustomAttributes(false);
                    for (int counter = 0; counter < attrs.Length; counter++)
                    {
                        if (attrs[counter].GetType() == typeof(EnumMetaIdentificationAttribute) 
                            && m_IDProjectSharedStringType.ToString().ToUpper() ==( (EnumMetaIdentificationAttribute)attrs[counter]).ID )
                        {
                            // The field is static, so the argument passed to GetValue is ignored.
                            return (EProjectSharedStringType)fi.GetValue(fi);
                        }
                    }
                }
                // Returned when no field's attribute matches the stored Guid.
                return EProjectSharedStringType.Unknown;
            }
            // Like the other setters, this one calls CanChange before changing the type; a value
            // without the attribute is silently ignored.
            set
            {
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                Type t = typeof(EProjectSharedStringType);
                
                // Looks the field up by the enum member's name, so a numeric value that is not a
                // named member gives a null fi.
                System.Reflection.FieldInfo fi = t.GetField (value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                
                if (CanChange(true) && fi != null)
                {
                    object[] attrs = fi.GetCustomAttributes(false);
                    for (int counter = 0; counter < attrs.Length; counter++)
                    {
                        if (attrs[counter].GetType() == typeof(EnumMetaIdentificationAttribute) )
                        {
                            // new Guid throws FormatException if the attribute ID is not a valid
                            // Guid string. SetChanged runs for each matching attribute.
                            m_IDProjectSharedStringType = new Guid(((EnumMetaIdentificationAttribute)attrs[counter]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Raw access like CreatorLanguageID. The internal setter skips CanChange and SetChanged.
        /// </summary>
        public Guid ProjectSharedStringTypeID
        {
            get { return this.m_IDProjectSharedStringType; }
            internal set { this.m_IDProjectSharedStringType = value; }
        }

        /// <summary>
        /// Works like CreatorLanguage: it throws when the ID is empty, looks in the cache, then in
        /// a filtered collection.
        /// </summary>
        public ProjectSharedStringType ProjectSharedStringType
        {
            get 
            {
                OnAccess();
                if (m_IDProjectSharedStringType != Guid.Empty)
                {
                	// DW-1017
                    ITreeBase o = Root().Cache.GetObject(m_IDProjectSharedStringType);
                    if (o is ProjectSharedStringType)
                        return (ProjectSharedStringType)o;
                    else
                    {
                        ProjectSharedStringTypes col = Root().Factory.CreateProjectSharedStringTypes(null, IsReadOnly);
                        col.Init(WC_PREFIX + ProjectSharedStringType.Property_ID + @"='" + m_IDProjectSharedStringType.ToString().ToUpper() + @"'");
                        return col[m_IDProjectSharedStringType];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectSharedStringType");
            }
            // Same checks as the CreatorLanguage setter: a null value or a value from a different
            // root is handled only after CanChange succeeds.
            set
            {
                // DW-959
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectSharedStringType = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
                            ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new DWCoreEmptyArgumentException("ProjectSharedStringType");

                    SetChanged();
                }
            }
        }
        #endregion Access methods for simple members

        #region Access methods for 1:n members


        /// <summary>
        /// Returns null while the ID is empty. Otherwise the collection is made once with this
        /// object as parent and filtered on this ID. !IsNew is passed to Init, so a new, unsaved
        /// string gives false.
        /// </summary>
        public ProjectSharedStringValues ProjectSharedStringValues
        {
            get
            {
                if (m_ProjectSharedStringValues == null && Identification() != Guid.Empty)
                {
                    m_ProjectSharedStringValues = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
                    m_ProjectSharedStringValues.Init(WC_PREFIX + ProjectSharedStringValue.Property_IDProjectSharedString + @"='" + Identification().ToString().ToUpper() + @"'", !IsNew);
                }
                return m_ProjectSharedStringValues;
            }
        }
        #endregion Access methods for 1:n members

        #region Access methods for n:m members

        #region string
        /// <summary>
        /// Shared by the language-ID overload, which uses uppercase Guid strings as keys, and the
        /// culture overload, which uses culture names. It is filled on misses and emptied only by
        /// ClearValueCache.
        /// </summary>
        private SortedList<string, string> _stringvalues;

        public void ClearValueCache()
        {
            _stringvalues = null;
        }

        /// <summary>
        /// A null language returns String.Empty without a lookup and without adding to the cache.
        /// </summary>
        public string GetStringValue(ProjectLanguage language)
        {
            string strKey = String.Empty;
            if (language != null) strKey = GetStringValue(language.ID);
            return strKey;
        }

        /// <summary>
        /// On a cache miss, this queries values where both the string ID and the language ID match,
        /// and takes res[0]. If no value is found, String.Empty is cached. Text added later stays
        /// hidden until ClearValueCache. For example, a language Guid 1a2b… gives the key "1A2B…".
        /// </summary>
        public string GetStringValue(Guid languageID)
        {
            string strKey = String.Empty;
            // DW-680
            string languageIDString = languageID.ToString().ToUpper();
            if (_stringvalues!=null && _stringvalues.ContainsKey(languageIDString))
            {
                strKey = _stringvalues[languageIDString];
                return strKey;
            }

            ProjectSharedStringValues res = Root().Factory.CreateProjectSharedStringValues(null, IsReadOnly);
            string sqlWhereClause = WC_PREFIX + ProjectSharedStringValue.Property_IDProjectSharedString + @"='" + m_ID.ToString().ToUpper() + @"' AND ";
            sqlWhereClause += WC_PREFIX + ProjectSharedStringValue.Property_IDProjectLanguage + @"='" + languageIDString + @"'";
            res.Init(sqlWhereClause);
            
            ProjectSharedStringValue v = res[0];
            if (v != null)
            {
                strKey = v.Content;
            }

            // add string to cache
            if (_stringvalues == null) _stringvalues = new SortedList<string, string>();
            // Add is safe here because the key was just found to be absent. Any later read of this
            // key returns the cached text.
            _stringvalues.Add(languageIDString, strKey);

            return strKey;
        }

        /// <summary>
        /// Gets the string value for the given culture
        /// </summary>
        /// <param name="cultureInfo">name of the culture</param>
        /// <returns>the string value in that culture</returns>
        public string GetStringValue(string cultureInfo)
        {
            // if cached
            if (_stringvalues != null && _stringvalues.ContainsKey(cultureInfo))
            {
                string strValue = _stringvalues[cultureInfo];
                return strValue;
            }

            // The data layer gets this object's uppercase ID and the culture. Its result is cached
            // as it comes back, even if it is empty.
            string result = Root().Data.GetStringValue(Identification().ToString().ToUpper(), cultureInfo);

            // add string to cache
            if (_stringvalues == null) _stringvalues = new SortedList<string, string>();
            _stringvalues.Add(cultureInfo, result);

            return result;
        }

        /// <summary>
        /// Uses the project's SharedStringCulture as the culture. A cached project that is not
        /// valid gives an empty culture name, and the lookup still runs. An empty project ID, or a
        /// project that cannot be found in the database, returns String.Empty without any lookup.
        /// </summary>
        public string GetStringValue()
        {
            string cultureInfo = string.Empty;
            if (m_IDProject != System.Guid.Empty)
            {
                ITreeBase o = Root().Cache.GetObject(m_IDProject);
                if (o is Project)
                {
                    Project prj = ((Project)o);
                    if (prj.IsValid) cultureInfo = prj.SharedStringCulture;
                    return GetStringValue(cultureInfo);
                }
                else
                {
                    Projects col = Root().Factory.CreateProjects(null, IsReadOnly);
                    col.Init(WC_PREFIX + Project.Property_ID + @"='" + m_IDProject.ToString().ToUpper() + @"'");
                    // Uses the first loaded row. If the row is null, cultureInfo stays empty.
                    if (col.Count > 0)
                    {
                        Project prj = col[0];
                        if (prj != null) 
                        {
                            cultureInfo = prj.SharedStringCulture;
                        }
                        return GetStringValue(cultureInfo);
                    }
                }
            }
            return String.Empty;
        }
        #endregion string
        #endregion Access methods for n:m members
        #endregion Public interface
    } // ProjectSharedString
}
