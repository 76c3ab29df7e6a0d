/*
 * Stores one row that ties a project or model and an optional authorization object to a setting,
 * with a string value. RefreshMember reads the fields from a DataRow, and UpdateMember writes them
 * back into an object array by column name. A Guid.Empty authorization id and a database null map
 * to each other in both directions. Public setters follow one pattern: they may refresh the
 * object, are dropped if CanChange refuses, and otherwise mark the object changed. Reference
 * properties look the id up in the root cache first, then load a one-item collection filtered by
 * that ID.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Auto-generated Class: ModelUserSetting. 
    /// </summary>
	public class ModelUserSetting : DataObjectBase
    {
        #region MemberVariables

        internal const string CLASSNAME = "ModelUserSetting";
        /// <summary>
        /// ObjectType and ObjectName return this value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These names are used as DataRow and DataTable column names, and are exposed through the
        /// Property_* accessors and DataMembers.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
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
        /// A new collection is built on each call, so a caller that changes it does not affect
        /// later calls.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new StringCollection() {MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT,
                MEMBER_IDSETTING, MEMBER_VALUE};
        }

        #endregion

        #region Constructor

        protected internal ModelUserSetting(
            DataCollectionBase Parent,
            bool ReadOnly) : base (Parent, ReadOnly)
            {
            }

        #endregion
        #region Compare and Clone Functions
        #endregion	
        #region PropertyOverrideds

        /// <summary>
        /// The identity is the ID column value, held in m_ID.
        /// </summary>
        public override  Guid Identification()
        {
            return m_ID;
        }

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


        internal override bool MultipleParentType()
        {
            return true;
        }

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

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }
        #endregion

        #region Abstract Member Functions
        /// <summary>
        /// Resets the four data fields to empty or null; this method leaves m_ID as it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// A database null in the authorization column becomes Guid.Empty, and a null Value becomes
        /// a null string. The other id columns are converted without a null check.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = dr[MEMBER_ID].ToString().ToGuid();
            m_IDProjectOrModel = dr[MEMBER_IDPROJECTORMODEL].ToString().ToGuid();
            if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
                m_IDAuthorizationObject = dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString().ToGuid();
            else m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = dr[MEMBER_IDSETTING].ToString().ToGuid();
            m_Value = dr.IsNull(MEMBER_VALUE)? null : (string)dr[MEMBER_VALUE];
        }

        /// <summary>
        /// Each column position comes from IndexOf, so the table must contain all five columns; a
        /// missing one gives -1, and indexing arr with -1 throws. An empty authorization id is
        /// written as DBNull.Value.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            if (m_IDAuthorizationObject == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// This type has no lazy members (SupportLazyLoading returns false), so there is nothing to
        /// load.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// There are no child collections; recursive is ignored. The object saves itself only when
        /// it is valid and either checked out or new. The result is false only when that Update
        /// fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid &&  (IsCheckedout || IsNew))
                if (!Update(throwException))
                    return false;
            return true;
        }

        #endregion
        #region Public Properties

        public Guid ID
        {
            get { 
                return m_ID; 
            }
        }

        /// <summary>
        /// Calls OnAccess before returning the owner cast to ModelUserSettings.
        /// </summary>
        public new ModelUserSettings Parent
        {
            get
            {
                OnAccess();
                return (ModelUserSettings)m_Parent;
            }           
        }

        /// <summary>
        /// Each read asks the factory for a new history collection for this object; nothing is
        /// cached here.
        /// </summary>
        public ModelUserSettingHistories History
        {
			get
			{

                ModelUserSettingHistories c 
                    = Root().Factory.CreateModelUserSettingHistories(Root(), this);

				return c;
			}
        }

        public Guid IDProjectOrModel
        {
            get
            {
                OnAccess();
                return m_IDProjectOrModel;
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh. If CanChange(true)
                // refuses, the new value is dropped silently and nothing is marked changed.
                if (Root().AllowSetterToRefreshMember) OnAccess();
          
                if (!CanChange(true) )
                    return;                

                m_IDProjectOrModel = value; 
                SetChanged();
            }
        }

        /// <summary>
        /// Unlike the other reference getters, this one does not call OnAccess before reading
        /// m_IDProjectOrModel.
        /// </summary>
        public Model ProjectOrModel
        {
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (obj is Model)
                        return (Model)obj;

                    Models c = Root().Factory.CreateModels(null, IsReadOnly);
                    // The filter is WC_PREFIX followed by ID='<GUID>', with the guid in upper
                    // case. For example, a guid 0a1b… becomes ID='0A1B…'. The indexer then returns
                    // the loaded item, or null or an exception depending on the root's
                    // IndexerThrowsException.
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return c[m_IDProjectOrModel];
                }
                
                return null;
            }
        }


        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            // Writes the field directly, without CanChange or SetChanged, so the object is not
            // marked changed.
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
                    ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AuthorizationObject)
                        return (AuthorizationObject)obj;

                    AuthorizationObjects c = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return c[m_IDAuthorizationObject];
                }
               
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
          
                if (!CanChange(true) )
                    return;                

                // A null object, or one from a different root, clears the link to Guid.Empty
                // instead of throwing. The object is marked changed in every case that gets past
                // CanChange.
                if (value != null)
                {
                    if (Root() == value.Root())
                        m_IDAuthorizationObject = value.Identification();
                    else
                        m_IDAuthorizationObject = Guid.Empty;
                }
                else
                    m_IDAuthorizationObject = Guid.Empty;
                SetChanged();
            }
        }

        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            // Like AuthorizationObjectID, this setter bypasses CanChange and SetChanged.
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

                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDSetting);
                    if (obj is Setting)
                        return (Setting)obj;

                    Settings c = Root().Factory.CreateSettings(null, IsReadOnly);
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return c[m_IDSetting];
                }
                
                // A setting is mandatory: with an empty id this getter throws, where the other
                // reference getters return null.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), 
                    "Setting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
          
                if (!CanChange(true) )
                    return;                

                // Unlike AuthorizationObject, a null value or one from another root throws,
                // reporting both roots' CosID. SetChanged is reached only when the id was stored.
                if (value != null)
                {
                    if (Root() == value.Root())
                        m_IDSetting = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(
                            InconsistentMemberPropertyException.Property.Root,
                            ObjectType(), Root().CosID, value.Root().CosID);
                }
                else
                    throw new DWCoreEmptyArgumentException("Setting");
                SetChanged();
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
                if (Root().AllowSetterToRefreshMember) OnAccess();
          
                if (!CanChange(true) )
                    return;                

                // Null is accepted here, and UpdateMember passes it through unchanged.
                m_Value = value; 
                SetChanged();
            }
        }

		#endregion
	}
}
