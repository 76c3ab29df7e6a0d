using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class ModelRole
	/// </summary>
    public class ModelRole : DataObjectBase
	{
		#region Class constructors

		/// <summary>
		/// Constructor of ModelRole
		/// </summary>
		/// <param name="Parent">Parent object containing this object</param>
		/// <param name="ReadOnly">Flag indicating whether the object is read only</param>
		protected internal ModelRole(DataCollectionBase Parent, bool ReadOnly)
		: base(Parent, ReadOnly)
		{
            
		}
		#endregion


		#region Class overrides

		/// <summary>
		/// When overriden, returns the ID of the object.
		/// </summary>
		/// <returns>ID of the object</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// When overridden, sets the ID of the object.
		/// </summary>
		/// <param name="ID">ID of the object</param>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		/// <summary>
		/// When overriden, returns the name of the ID column in the underlying 
		/// database table.
		/// </summary>
		/// <returns>Name of the ID column</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		///	When overriden, returns a boolean value indicating whether
		///	the object belongs to the Single-Sign-On microservice group.
		/// </summary>
		/// <returns>Boolean value indicating whether the object 
		///	belongs to the Single-Sign-On microservice group.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// When overridden in derived class, returns a boolean value
		/// indicating whether multiple parents of the object are allowed.
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// When overriden, returns the name of the object.
		/// </summary>
		/// <returns>Name of the object</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// When overriden, returns the type of the object.
		/// </summary>
		/// <returns>Type of the object</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

        /// <summary>
        /// Class static method to returns the type of the object.
        /// </summary>
        /// <returns>Type of the object</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

		/// <summary>
		/// When overridden in a derived class, forces all collections in the object to refresh from the data source.
		/// </summary>
		protected override void RefreshCollections()
		{
			// An unsaved role has no children in the database to refresh.
			if(ID == Guid.Empty)
				return;
			// Only collections that have already been created are refreshed. The others load fresh
			// on first use.
			if(m_ModelRoleSettings != null)
				m_ModelRoleSettings.ForceRefresh();
			if(m_RoleAuthorizationObjects != null)
				m_RoleAuthorizationObjects.ForceRefresh();
			if(m_RolePermissions != null)
				m_RolePermissions.ForceRefresh();
		}

		/// <summary>
		/// When overridden in a derived class, this function makes the object name unique by appending a number to the end of the object name. 
		/// </summary>
		/// <returns>Boolean value indicating whether the name of the object was changed.</returns>
		protected override bool MakeNameUnique()
		{
			// Duplicate role names are accepted as they are. The name is never renamed.
			return false;
		}

		/// <summary>
		/// When overriden, it clears all class members.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear ();
			m_IDProjectOrModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			// ChildOrder is set to null rather than to a number, so it is written as DBNull unless
			// it is assigned a value.
			m_ChildOrder.SetNull();
			m_ModelRoleSettings = null;
			m_RoleAuthorizationObjects = null;
			m_RolePermissions = null;
		}

		/// <summary>
		/// When overriden, returns boolean value set to false, indicating
		/// whether this class supports lazy loading.
		/// </summary>
		/// <returns>Boolean value indicating whether the class 
		/// supports lazy loading.</returns>
		internal override bool SupportLazyLoading()

		{
            // All members of the object are directly available, had been read during the object read process
            // class does not contain lazy members
			return false;

		}

		/// <summary>
		///	When overriden, it reads values from a records into the object members.
		/// </summary>
		/// <param name="dr">Row of a table containing the object data</param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// Name is cast directly and throws on DBNull. Description and ChildOrder are nullable.
			m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if(!(dr[MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();
		}
	
		/// <summary>
		/// When overriden, it updates values in the row returned to the caller by the 
        ///	object member values. The values will be then later used to save the object changes in the database.
		/// </summary>
		/// <param name="dt">Table returned by the database server for an AQL query</param>
		/// <param name="arr">The row of data to be modified</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// A null ChildOrder is written as DBNull.Value so the column stays NULL in the
			// database, rather than storing a default number.
			if(m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}
		/// <summary>
		/// When overriden, this function is called after the object members
		/// were updated and the object data was saved to the database.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// When overriden in the derived class, this method is called to load lazy loaded member properties. 
		/// </summary>
		/// <param name="dr">A Row of returned database data containing the data of a lazy loaded object member</param>
        /// <param name="refresh">If true, will refresh Lazy loaded property.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// There are no lazy members, so a valid object has nothing to load.
			if(IsValid)
			{
			}
		}
		
		/// <summary>
		/// When overridden in a derived class, frees the lazy loaded properties if not changed.
		/// </summary>
		/// <param name="recursive">Specifies whether the child collections should also unload their lazy properties.</param>
		protected override void FreeUnchangedLazyProperties (bool recursive)
		{
			// The role itself holds nothing lazy. Only the children are asked to release theirs.
			if(recursive)
			{
				if(m_ModelRoleSettings != null)
					m_ModelRoleSettings.UnloadLazyProperties (recursive);
				if(m_RoleAuthorizationObjects != null)
					m_RoleAuthorizationObjects.UnloadLazyProperties (recursive);
				if(m_RolePermissions != null)
					m_RolePermissions.UnloadLazyProperties (recursive);
			}
		}

		/// <summary>
		/// When overriden, processes only first level of child collections and updates the object including child collections.
		/// </summary>
		/// <param name="recursive">Boolean flag indicating whether the update process should walk the entire collection and object hierarchy.</param>
		/// <param name="throwException">Boolean flag, if true, the method will throw an exception otherwise it will only return false.</param>
		/// <returns>Boolean value indicating whether the operation was successful.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				// The role's own row is written first, before its children, and only when it is
				// checked out or new.
				if (IsCheckedout || IsNew)
					if (!Update(throwException)) 
						return false;
				// Authorization objects and permissions are updated even when recursive is false.
				// Settings are updated only on a recursive walk. The first failure stops the rest.
				if(m_RoleAuthorizationObjects != null)
					if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException)) 
						return false;
				if (recursive)
				{
					if(m_ModelRoleSettings != null)
						if(!m_ModelRoleSettings.UpdateChilds(recursive, throwException))
							return false;
				}
				if(m_RolePermissions != null)
					if(!m_RolePermissions.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}
		#endregion

		#region Class members
		internal const string CLASSNAME = "ModelRole";
		/// <summary>
		/// The type name reported here differs from the class name, which is kept in CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		internal const string MEMBER_NAME = "Name";
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		internal const string MEMBER_DESCRIPTION = "Description";
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		public static string Property_ChildOrder
		{
			get { return MEMBER_CHILDORDER; }
		}

		internal override StringCollection DataMembers()
		{
			StringCollection collection = new StringCollection();
			collection.Add(MEMBER_ID);
			collection.Add(MEMBER_IDPROJECTORMODEL);
			collection.Add(MEMBER_NAME);
			collection.Add(MEMBER_DESCRIPTION);
			collection.Add(MEMBER_CHILDORDER);
			return collection;
		}
		Guid m_ID;
		Guid m_IDProjectOrModel;
		private string m_Name = String.Empty;
		private string m_Description;
		/// <summary>
		/// The field starts as a non-null default value, while Clear sets it to null.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private ModelRoleSettings m_ModelRoleSettings;
		private ModelRoleAuthorizationObjects m_RoleAuthorizationObjects;
		private ModelRolePermissions m_RolePermissions;
		#endregion

		#region Class properties

		/// <summary>
		/// Returns the ID of the current object (ReadOnly property).
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Returns the parent collection object (ReadOnly property).
		/// </summary>
		public ModelRoles Parent 
		{
			get
			{
				OnAccess();
				return (ModelRoles)m_Parent;
			}
		}
		/// <summary>
		/// Returns history collection for the current object (ReadOnly property).
		/// </summary>
		public ModelRoleHistories History 
		{
			get
			{
				// A new history collection is created on every access.
				ModelRoleHistories retVal = this.Root().Factory.CreateModelRoleHistories (this.Root(), this);
				return retVal;
			}
		}

        /// <summary>
        /// Returns or sets hidden member of the object - ModelID. 
        /// This hidden property can be directly set or retrieved by accessing 
        /// its readable name "ModelID", however the access to this property is not recommended. It is intended for technical use.
        /// </summary>
        public Guid ModelID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            // The setter is internal and skips CanChange and SetChanged. It marks nothing for
            // saving and ignores checkout.
            internal set
            {
                m_IDProjectOrModel = value;
            }
        }

        /// <summary>
        /// Returns a logical reference to the object directly related to the property ModelID (via object reference).
        /// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown if the object instance does not belong to the tree of objects used by the calling cConnection object instance.</exception>
        /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">Thrown if assignment of empty reference to an mandatory object property is attempted.</exception>
        public Model Model
        {
            get
            {
                // Model is a required reference, so an empty ID throws instead of returning null.
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase retVal = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (retVal is Model)
                        return (Model)retVal;
                    else
                    {
                        Models tmp = Root().Factory.CreateModels(null, IsReadOnly);
                        tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return tmp[m_IDProjectOrModel];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Model");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A null value is rejected, because the reference is mandatory.
                    if (value != null)
                    {
                        // The assigned model must come from the same object tree. A model from
                        // another root is rejected with its CosID.
                        if (Root() == value.Root())
                            m_IDProjectOrModel = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Model");
                    // This is reached only after a valid model from the same root has been
                    // assigned, because every other path throws first.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of Name.
        /// </summary>
        public string Name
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

        /// <summary>
        /// Returns or sets the value of Description.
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
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of ChildOrder.
        /// </summary>
        public DoubleValue ChildOrder
        {
            get
            {
                OnAccess();
                return m_ChildOrder;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // The DoubleValue is stored as given, so later changes made through the same
                    // instance also change this role.
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns child collection ModelRoleSettings (ReadOnly property).
        /// </summary>
        public ModelRoleSettings ModelRoleSettings
        {
            get
            {
                if (m_ModelRoleSettings == null && Identification() != Guid.Empty)
                {
                    m_ModelRoleSettings = this.Root().Factory.CreateModelRoleSettings(this, IsReadOnly);
                    // All three role child collections filter on the IDRole column of this role.
                    // They are not created until the role has an ID.
                    m_ModelRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return m_ModelRoleSettings;
            }
        }
        /// <summary>
        /// Returns child collection ModelRoleAuthorizationObjects (ReadOnly property).
        /// </summary>
        public ModelRoleAuthorizationObjects ModelRoleAuthorizationObjects
        {
            get
            {
                if (m_RoleAuthorizationObjects == null && Identification() != Guid.Empty)
                {
                    m_RoleAuthorizationObjects = this.Root().Factory.CreateModelRoleAuthorizationObjects(this, IsReadOnly);
                    m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return m_RoleAuthorizationObjects;
            }
        }
        /// <summary>
        /// Returns child collection ModelRolePermissions (ReadOnly property).
        /// </summary>
        public ModelRolePermissions ModelRolePermissions
        {
            get
            {
                if (m_RolePermissions == null && Identification() != Guid.Empty)
                {
                    m_RolePermissions = this.Root().Factory.CreateModelRolePermissions(this, IsReadOnly);
                    m_RolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return m_RolePermissions;
            }
        }
		#endregion
	}
}
