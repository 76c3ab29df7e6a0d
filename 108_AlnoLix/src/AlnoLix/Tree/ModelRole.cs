/*
 * Maps one role row of a project or model onto a tree object with three child collections:
 * settings, permissions and authorization objects. RefreshMember and UpdateMember move the five
 * columns between a DataRow and the fields, with ChildOrder held in a DoubleValue whose null flag
 * stands for DBNull. Each child collection is created on the first read of its property, filtered
 * on IDRole, and stays null until then. RefreshCollections, FreeUnchangedLazyProperties and
 * UpdateWithChildCollections therefore act only on collections already built. Clear drops all
 * three, so later reads rebuild them.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.SqlTypes;
using ZalneZa.Common.Data;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A role object that owns child collections and saves them after its own row.
	/// </summary>
	public class ModelRole : DataObjectBase
	{
		internal const string CLASSNAME = "ModelRole";
		/// <summary>
		/// The object type text "ProjectOrModelRole" differs from CLASSNAME; ObjectType, ObjectName
		/// and the collection report this text, not the class name.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		private ZalneZa.Common.ObjectId _id;
		#region Enums

		#endregion                      

		#region Members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";

		private Guid         m_ID;
		private Guid         m_IDProjectOrModel;
		/// <summary>
		/// Starts as the empty string rather than null, and Clear resets it to the empty string
		/// again.
		/// </summary>
		private string       m_Name = "";
		private string       m_Description;
		/// <summary>
		/// The DoubleValue's null flag drives both directions: SetNull on a DBNull column, and
		/// DBNull.Value written back when Null is set.
		/// </summary>
		private DoubleValue  m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		/// <summary>
		/// These three collection fields are null until their properties are first read while the
		/// ID is non-empty.
		/// </summary>
		private ModelRoleSettings m_ModelRoleSettings;
		private ModelRolePermissions m_RolePermissions;
		private ModelRoleAuthorizationObjects m_RoleAuthorizationObjects;
		#endregion 
		#region Property Names
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_ChildOrder
        {
            get { return MEMBER_CHILDORDER; }
        }

		#endregion
		#region Data member collections
		/// <summary>
		/// Builds a fresh StringCollection on every call, listing the five columns in declaration
		/// order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECTORMODEL);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_CHILDORDER);

			return members;
		}
		#endregion		
		#region Constructors
        protected internal ModelRole(DataCollectionBase<ModelRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion 
        #region Generic object methods
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Resetting _id makes the next Oid read build an ObjectId for the new ID instead of
        /// returning one built for the old ID.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
            _id = null;
        }

        internal override string IdentificationColumn()
        {
            return ModelRole.MEMBER_ID;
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
        /// Calls OnAccess before returning the name, so the stored fields are current.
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

        /// <summary>
        /// Skips everything for an empty ID. Otherwise only collections that have been built get
        /// ForceRefresh, and unread ones stay null.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty) return;
            if (m_ModelRoleSettings != null) m_ModelRoleSettings.ForceRefresh();
            if (m_RolePermissions != null) m_RolePermissions.ForceRefresh();
            if (m_RoleAuthorizationObjects != null) m_RoleAuthorizationObjects.ForceRefresh();
		}


        
        
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Dropping the three child collections means the next property read recreates each one
        /// with a filter on the current ID.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_ChildOrder.SetNull();
            m_ModelRoleSettings = null;
            m_RolePermissions = null;
            m_RoleAuthorizationObjects = null;
            _id = null;
        }


        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description  = null;
            if (!(dr[MEMBER_CHILDORDER] is System.DBNull)) m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]); else m_ChildOrder.SetNull();
        }

        /// <summary>
        /// Fields are placed by column index, so arr must match dt's layout; a null ChildOrder is
        /// written as DBNull.Value.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            if (m_ChildOrder.Null) arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool valid = this.IsValid;
        }
 


        /// <summary>
        /// Only a recursive call reaches the child collections, and only those that have been
        /// built.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_ModelRoleSettings != null) m_ModelRoleSettings.UnloadLazyProperties(recursive);
                if (m_RolePermissions != null) m_RolePermissions.UnloadLazyProperties(recursive);
                if (m_RoleAuthorizationObjects != null) m_RoleAuthorizationObjects.UnloadLazyProperties(recursive);
            }
        }

        /// <summary>
        /// The order is: the role's own row (when checked out or new), then authorization objects,
        /// then settings (only when recursive is true), then permissions. The first failure returns
        /// false and skips the rest. Collections never read are skipped, and an invalid role
        /// returns true without saving anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

                if (m_RoleAuthorizationObjects != null)
                {
                    if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }

                if (recursive)
                {
                    if (m_ModelRoleSettings != null)
                    {
                        if (!m_ModelRoleSettings.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }

                if (m_RolePermissions != null)
                {
                    if (!m_RolePermissions.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

		
		#endregion 
		#region Generic properties

		public Guid ID
		{
            get 
            {
                return m_ID;
            }
		}

        /// <summary>
        /// Built from the current ID and reused until Identification(Guid) or Clear resets it.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ZalneZa.Common.ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// A new history collection is requested from the factory on every read.
        /// </summary>
        public ModelRoleHistories History
        {
            get
            {
                ModelRoleHistories result = this.Root().Factory.CreateModelRoleHistories(this.Root(), this);
                return result;
            }
        }

		#endregion
		#region Public Properties
	
		/// <summary>
		/// Exposes m_IDProjectOrModel under the name ModelID. The internal setter skips CanChange
		/// and SetChanged.
		/// </summary>
		public Guid ModelID
		{
			get
			{
				return m_IDProjectOrModel;
			}
			internal set
			{

				m_IDProjectOrModel = value;
			}
	
		}

		/// <summary>
		/// An empty ID throws EmptyMemberPropertyException. Otherwise the cache is checked, and if
		/// it does not hold a Model, a parentless Models collection is loaded with the filter
		/// ID='&lt;upper-case Guid&gt;' and indexed by that ID.
		/// </summary>
		public Model Model
		{
			get
			{
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase member = this.Root().Cache.GetObject(m_IDProjectOrModel);

                    if (member is Model)
                    {
                        return (Model)member;
                    }
                    else
                    {
                        Models coll = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return coll[m_IDProjectOrModel];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Model");
			}
			// OnAccess runs first when AllowSetterToRefreshMember is set. Inside CanChange, null
			// throws DWCoreEmptyArgumentException and a Model from another root throws
			// InconsistentMemberPropertyException; only the model's Identification is stored.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			    if ( this.CanChange(true) )
			    {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectOrModel = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Model");
                    }
                    
				    this.SetChanged();
			    }
			}

		}

        public string Name
        {
            get
            {
                OnAccess();

                return m_Name;
            }
            // The field changes and SetChanged runs only when CanChange(true) allows it; otherwise
            // the new name is dropped.
            set
            {

                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if ( this.CanChange(true) )
                {
                    m_Name = value;
                    this.SetChanged();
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

                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if ( this.CanChange(true) )
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }

        }

        public DoubleValue ChildOrder
        {
            get
            {
                OnAccess();

                return m_ChildOrder;
            }
            // Replaces the stored DoubleValue with the given one when CanChange allows it, then
            // calls SetChanged.
            set
            {

                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if ( this.CanChange(true) )
                {
                    m_ChildOrder = value;
                    this.SetChanged();
                }
            }

        }

		/// <summary>
		/// Built on first read when the ID is non-empty, with the filter IDRole='&lt;upper-case
		/// ID&gt;' and !IsNew as the second Init argument. For an empty ID it returns null. Once
		/// built, it is reused until Clear.
		/// </summary>
		public ModelRoleSettings ModelRoleSettings
		{
			get
			{
                if ((m_ModelRoleSettings == null) && (this.Identification() != Guid.Empty))
                {
                    m_ModelRoleSettings = this.Root().Factory.CreateModelRoleSettings(this, this.IsReadOnly);
                    m_ModelRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ModelRoleSettings;
			}
		}

		/// <summary>
		/// Same lazy build and IDRole filter as ModelRoleSettings, stored in the field
		/// m_RolePermissions.
		/// </summary>
		public ModelRolePermissions ModelRolePermissions
		{
			get
			{
                if ((m_RolePermissions == null) && (this.Identification() != Guid.Empty))
                {
                    m_RolePermissions = this.Root().Factory.CreateModelRolePermissions(this, this.IsReadOnly);
                    m_RolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RolePermissions;
			}
		}

		/// <summary>
		/// Same lazy build and IDRole filter, stored in m_RoleAuthorizationObjects;
		/// UpdateWithChildCollections saves this collection before the other two.
		/// </summary>
		public ModelRoleAuthorizationObjects ModelRoleAuthorizationObjects
		{
			get
			{
                if ((m_RoleAuthorizationObjects == null) && (this.Identification() != Guid.Empty))
                {
                    m_RoleAuthorizationObjects = this.Root().Factory.CreateModelRoleAuthorizationObjects(this, this.IsReadOnly);
                    m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RoleAuthorizationObjects;
			}
		}
		#endregion 
	}
}
