using System;
using System.Data;
using System.Collections.Specialized;
using System.Security.Principal;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents the preferences that are set by the user for a project / model.
    /// This is a user specific setting.
    /// </summary>
    public class ModelUserSetting : DataObjectBase
    {
        /// <summary>
        /// These member constants are the column names used by RefreshMember, UpdateMember and
        /// DataMembers; renaming one changes all three mappings.
        /// </summary>
        internal const string CLASSNAME = "ModelUserSetting";
        internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        #region Properties

        private ZalneZa.Common.ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDSetting;
        private string m_Value;
        
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL; }
        }

        public static string Property_IDAuthorizationObject
        {
            get { return MEMBER_IDAUTHORIZATIONOBJECT; }
        }

        public static string Property_IDSetting
        {
            get { return MEMBER_IDSETTING; }
        }

        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }

        /// <summary>
        /// A new list is built on every call, so callers may modify it freely.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection c = new StringCollection();
            c.Add(MEMBER_ID);
            c.Add(MEMBER_IDPROJECTORMODEL);
            c.Add(MEMBER_IDAUTHORIZATIONOBJECT);
            c.Add(MEMBER_IDSETTING);
            c.Add(MEMBER_VALUE);
            return c;
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Class constructor for internal use
        /// </summary>
        /// <param name="Parent">Collection Object with multiple instances</param>
        /// <param name="ReadOnly">Parameter definiing if object is read only </param>
        /// 
        protected internal ModelUserSetting(DataCollectionBase<ModelUserSetting> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion
        #region Overridden methods defined for DataObjectBase
        //The following methods bellow are overriden from base object 

        /// <summary>
        /// Gets object id.
        /// This id uniquely identifies the object for the collection it belongs to
        /// </summary>
        /// <returns> object id </returns>
        /// 
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets identification (ID) for this object.
        /// </summary>
        /// 
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Gets the column name to be used as object identification
        /// property 
        /// </summary>
        /// <returns> Returns the name of the identification column </returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Gets SSO group status for this object
        /// which tells whether this object is a SSO member
        /// </summary>
        /// <returns> returns OBJECTGROUP_SSO constant</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Gets the declaration (from the configuration) of the unique behavior of a collection of such a member.
        /// E.g. All the Master Data uses the same collection to provide the access to the data with different type.
        /// Due to this reason the Master Data collection has to be marked with MULTIPLE_PARENT_TYPE flag.
        /// </summary>
        /// <returns> Returns definition of the unique behavior of a collection of such a member. </returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        #region Member name and Object name methods
        //The following methods return a constant from the bizzconfig.xml file.( hardcoded in these methods)

        /// <summary>
        /// Returns the name or any member which best describes this business object.
        /// </summary>
        /// <returns></returns>
        public override string IdentificationName()
        {
            // An empty identification name means there is no display name to make unique, which is
            // why MakeNameUnique always reports no change.
            return "";
        }

        /// <summary>
        /// Gets member string
        /// </summary>
        /// <returns> Object type identification string</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Gets name string
        /// </summary>
        /// <returns> Object type identification string </returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion

        /// <summary>
        /// Overridden from the DataObjectBase
        /// </summary>
        /// 
        protected override void RefreshCollections()
        {

            bool objectIsnotNew = (ID != Guid.Empty);
        }

        /// <summary>
        /// Verify the state of the current object and ensure that the name is unqie on the level 
        /// of parent collection and all souroundings which achive out of the level of collection as well.
        /// This method should call 
        /// <see cref=" AlnoLix.Tools.ObjectState.EnsureNameIsUniqueOnSoursoundings"/>.
        /// </summary>
        /// <returns>Returns the value which signalizes whether the name changed or not. </returns>
        /// <seealso cref="AlnoLix.Tools.ObjectState.EnsureNameIsUniqueOnSoursoundings"/>
        /// 
        protected override bool MakeNameUnique()
        {

            return false;
        }

        /// <summary>
        /// Clears the class and bring it back into original structural state. 
        /// This the overrode method from the super class
        /// </summary>
        ///
        protected internal override void Clear()
        {
            // ID is left as it is by Clear, so the object keeps its identity while its data
            // members are reset.
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }

        /// <summary>
        /// Indicates wether this object can participate in Lazy Loading feature or not.
        /// By overriding this method and having a parameter as return false; it simply
        /// shuts down the lazy loading functionality in the entire class
        /// </summary>
        /// <returns> returns false </returns>
        /// 
        internal override bool SupportLazyLoading()
        {
            // Lazy loading is switched off, so every member is filled by RefreshMember in a single
            // pass.
            return false;
        }

        /// <summary>
        /// Refresh the members of this object fom Oracle.
        /// For each column returned by Sql a property of an object is set through a method <c>GetMember</c> which checks if property is stale and returns the
        /// new property value of the requested type
        /// </summary>
        /// <param name="dr"> this is a recorat within Head-Object cursor that represents this member</param>
        ///
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each Guid is converted from the column's string form; ID, IDProjectOrModel and
            // IDSetting are read without a DBNull check.
            m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            // A NULL authorization object is held as Guid.Empty; UpdateMember turns Guid.Empty
            // back into DBNull, so the round trip keeps the column NULL.
            if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
                m_IDAuthorizationObject = Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            else
                m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (!(dr[MEMBER_VALUE] is DBNull))
                m_Value = (string)dr[MEMBER_VALUE];
            else
                m_Value = null;
        }

        /// <summary>
        /// Gets current table structure and all members of this object
        /// and prepares array of matching values that will be written to a database.
        /// </summary>
        /// <param name="dt"> a table for an update</param>
        /// <param name="arr"> </param>
        /// 
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            if (m_IDAuthorizationObject == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = DBNull.Value; 
            else
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            // A null Value is placed in the row as a plain null, not DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        /// <summary>
        /// Resets all properties that are supposed to be reset after the successful update to a database.
        /// </summary>
        ///
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Sets the properties of this object that are participating in lazy loading feature.
        /// </summary>
        /// <param name="dr"> inpute datarecord </param>
        /// <param name="refresh"> </param>
        /// 
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool refreshMembers = false;
            if (!IsValid)
                refreshMembers = true;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        #endregion
        #region Overridden methods defined for DataObjectBase - Connection to the database operations
        //These are the methods used in a DataCollectionBase process for database update that is, 
        //a process of writing the changes of the set of own collection members to the database. 
        //There is an analogous method in the collection, generally called UpdateWithChildCollections,
        //so performs a similar procedure, which calls the individual lines for each collection. 
        //Then, the method itself collection performs additional action - enter members or delete from 
        //the UserCollectionIds table in the database, ie. collection will bind the members who are to
        //be called has been granted, and then calls the Update method in their membership.

        /// <summary>
        /// Updates this object with her children (second level collections)
        /// It uses Updatable to determine if an Update is needed
        /// Make sure this function is supported when overriden 
        ///<c>true</c>
        /// Is used to exclude some collection for the update operation
        /// junst override to have return value <c>false</c> on desired collection
        /// It uses <see cref="AlnoLix.FilterRequestClasses.SqlParameters" >an informative error message</see>
        /// to throw an exception when peroforming update
        /// </summary>
        /// <param name="recursive">For future use </param>
        /// <param name="throwException"> is something bad happens, if this parameter is true an exception will be fered</param>
        /// <returns> operation successful</returns>
        /// 
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only valid objects that are checked out or new are written; anything else reports
            // success without touching the database.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion 

        #region Members for interface

        public System.Guid ID
        {
            get
            {
                //id is never null
                return m_ID;
            }
        }

        /// <summary>
        /// Support for Release 10.0 / Mockup search results.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                // The ObjectId is created once from m_ID and cached, so a later change to the
                // identification does not refresh it.
                if (_id == null) _id = new ObjectId(m_ID);
                return _id;
            }
        }

        /// <summary>
        /// Gets the standard historical collection for this member
        /// </summary>
        public ModelUserSettingHistories History
        {
            get
            {
                // A new history collection is created on every read; hold the result to avoid
                // repeated construction.
                ModelUserSettingHistories hCollection = Root().Factory.CreateModelUserSettingHistories(Root(), this);

                return hCollection;
            }
        }

        public System.Guid IDProjectOrModel
        {
            get
            {
                OnAccess();
                return m_IDProjectOrModel;
            }
            set
            {
                // The setter refreshes from the database first only when the Root allows it;
                // otherwise an unloaded object is changed as it stands.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // Changing the project or model also moves this object under the new owner's
                    // ModelUserSettings collection, so it stays in the collection of the object it
                    // points to.
                    m_IDProjectOrModel = value;
                    // The parent has to be changed as well
                    if (ProjectOrModel != null && !Parent.Equals(ProjectOrModel.ModelUserSettings))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ModelUserSetting {0} is changing Parent to {1}", Identification(), ProjectOrModel.Identification());
                        Parent = ProjectOrModel.ModelUserSettings;
                    }
                        
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Model
        /// Returns null if the property is not initialized 
        /// </summary>
        public Model ProjectOrModel
        {
            get
            {
                // Guid.Empty means the link is unset, and null is returned; otherwise the cache is
                // checked before a one-row query by ID.
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    // Try the Cache
                    ITreeBase tb = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (tb is Model)
                        return (Model)tb;

                    // Try the Database
                    Models c = Root().Factory.CreateModels(null, this.IsReadOnly); // Use this object's editabily to construct the collection
                    // Initialize with one record only (optimize)
                    c.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    // When no row matches, the result is whatever the collection indexer returns
                    // for a missing key.
                    return c[m_IDProjectOrModel];
                }
                else
                    // Unfortunatly we have to return null
                    return null;
            }
        }

        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            // This internal setter skips CanChange and SetChanged, so the change is not marked for
            // saving.
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }

        public AuthorizationObject AuthorizationObject
        {
            get
            {
                OnAccess();
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    // Try the Cache
                    ITreeBase tb = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (tb is AuthorizationObject)
                        return ((AuthorizationObject)tb);

                    // Try the Database
                    AuthorizationObjects c = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly); // Use this object's editabily to construct the collection
                    // Initialize with one record only (optimize)
                    c.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return c[m_IDAuthorizationObject];
                }
                else
                    // Unfortunatly we have to return null
                    return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A null value, or one from a different Root, clears the link to Guid.Empty
                    // instead of throwing.
                    if (value!=null)
                    {
                        if (this.Root() == value.Root())
                            m_IDAuthorizationObject = value.Identification();
                        else
                            m_IDAuthorizationObject = Guid.Empty;
                    }
                    else
                        m_IDAuthorizationObject = Guid.Empty;
                        
                    SetChanged();
                }
            }
        }

        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }

        public Setting Setting
        {
            get
            {
                OnAccess();
                // Unlike the optional authorization link, a missing setting is an error:
                // Guid.Empty throws EmptyMemberPropertyException.
                if (m_IDSetting != Guid.Empty)
                {
                    // Try the Cache
                    ITreeBase tb = Root().Cache.GetObject(m_IDSetting);
                    if (tb is Setting)
                        return ((Setting)tb);

                    // Try the Database
                    Settings c = Root().Factory.CreateSettings(null, this.IsReadOnly); // Use this object's editabily to construct the collection
                    // Initialize with one record only (optimize)
                    c.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return c[m_IDSetting];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A Setting is required: null throws, and a Setting from another Root throws
                    // instead of being stored, which keeps cross-session references out.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDSetting = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new Tools.DWCoreEmptyArgumentException("Setting");
                    SetChanged();
                }
            }
        }

        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // CanChange(true) decides whether the assignment happens at all; a refused change
                // is dropped silently and SetChanged is not called.
                if (CanChange(true))
                {

                    m_Value = value;
                    SetChanged();
                }
            }
        }
        #endregion 
    }
}
