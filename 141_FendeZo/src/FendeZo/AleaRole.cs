/*
 * AleaRole maps one row of the role table onto a COM-visible object. RefreshMember copies the
 * DataRow columns into private fields, and UpdateMember writes them back into a value array
 * indexed by table column. Setters change a field only when CanChange allows it, and then call
 * SetChanged. The permission and authorization-object child collections are built on first read,
 * filtered by this role's ID, and cached; RefreshCollections and UpdateWithChildCollections touch
 * only collections that already exist, and Clear drops them. The larger getters and setters wrap
 * any failure in COMTreeException.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;


namespace FendeZo
{
	/// <summary>
	/// This is the Role Object representing the Role Table
	/// </summary>
	[Guid("89956c58-e1a6-4a3c-ba1f-810b90355ab4")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("Role for project or a model")]
	public class AleaRole : DataObjectBase
	{
		#region local constants
		/// <summary>
		/// Returned by both ObjectType and ObjectName, and passed as the type argument of the
		/// exceptions thrown below.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names read by RefreshMember and looked up by UpdateMember through
		/// dt.Columns.IndexOf, so they must match the table's column names exactly.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_CHILDORDER = "ChildOrder";
		#endregion
		#region private members
		private Guid m_ID;
		/// <summary>
		/// Guid.Empty means no project or model is referenced; the Alea getter then throws
		/// EmptyMemberPropertyException.
		/// </summary>
		private Guid m_IDProjectOrModel;
		private string m_Name = string.Empty;
		private string m_Description;
        /// <summary>
        /// ChildOrder's Null flag decides whether DBNull or a number is written to the ChildOrder
        /// column.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		/// <summary>
		/// Stays null until the matching property is read while the role has a non-empty ID; Clear
		/// sets it back to null.
		/// </summary>
		private AleaRolePermissions m_RolePermissions;
		private AleaRoleAuthorizationObjects m_RoleAuthorizationObjects;
		#endregion

		#region Constructor
		protected internal AleaRole(DataCollectionBase Parent, Boolean ReadOnly):base(Parent, ReadOnly)
		{}
		#endregion

		#region external interface items
		[ComVisible(false)]
		public override Guid Identification()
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
		[ComVisible(false)]
		public override string IdentificationName()
		{
			// Name reads go through OnAccess first, while the ID property returns m_ID without it.
			OnAccess();
			return (m_Name);
		}
		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;		
		}
		#endregion

		#region external interface members
		[DispId((int)AleaRolePropertyDispId.ID)]
		[Description("read-only ID of the data object")]
		public string ID
		{
			get 
			{
				// An unset role gives "00000000-0000-0000-0000-000000000000" here, the string
				// RefreshCollections compares against.
				return(m_ID.ToString());
			}
		}
		[DispId((int)AleaRolePropertyDispId.Parent)]
		[Description("Returns the parent object.")]
		public new AleaRoles Parent
		{
			get
			{
				OnAccess();
				// The cast goes through object, so it compiles whatever m_Parent is declared as,
				// and throws InvalidCastException at run time if the parent is not an AleaRoles.
				return((AleaRoles)(object)m_Parent);
			}
		}

        [DispId((int)AleaRolePropertyDispId.History)]
        [Description("return the AleaRoleHistories collection")]
        public AleaRoleHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built and initialised on every read; nothing is
                    // cached.
                    AleaRoleHistories Histories = new AleaRoleHistories(this.Root);
                    Histories.Init(this);
                    return Histories;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

		[DispId((int)AleaRolePropertyDispId.Alea)]
		[Description("Referenced ID of either project or any model")]
		public Alea Alea
		{
			get
			{
				try
				{
					// Each read builds a fresh Aleas list limited to the single referenced ID,
					// then picks that item by Guid.
					if (m_IDProjectOrModel != System.Guid.Empty)
					{
						// create the project list
						Aleas lstProjects = this.Root.Factory.CreateAleas(null, IsReadOnly);

						// ... but init it with the project or model of interest only
						lstProjects.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						
						// ... and provide the project as a return value
						return lstProjects.ItemByGuid(m_IDProjectOrModel);
					}
					else
					{
						// Thrown inside the try, so callers receive it wrapped in
						// COMTreeException.
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Alea");
					}
				}
				catch (System.Exception e)
				{
					throw new COMTreeException(e);
				}
			}
            set
            {
                try
                {
                    // When CanChange returns false, the setter silently leaves the reference
                    // unchanged.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // Match project root (i.e. current session's CoS)?
                            if (this.Root == value.Root)
                            {
                                // Only an Alea from the same root is accepted; otherwise the
                                // exception reports both roots' CosID values.
                                m_IDProjectOrModel = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                              ObjectType(),
                                                                              this.Root.CosID,
                                                                              value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new DWCoreEmptyArgumentException("Alea");
                        }
                        // Reached only after a successful assignment, because both failure
                        // branches throw first.
                        SetChanged();
                    }
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
		}
		[DispId((int)AleaRolePropertyDispId.Name)]
		[Description("Unique name of the role within the parent")]
		public string Name
		{
			get 
			{
                OnAccess();
                return (m_Name);
			}
			set
			{
				// No check for duplicate names is made here, and MakeNameUnique returns false.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		[DispId((int)AleaRolePropertyDispId.Description)]
		[Description("Description of the role")]
		public string Description
		{
			get 
			{
                OnAccess();
				return(m_Description);
			}
			set
			{
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

        [DispId((int)AleaRolePropertyDispId.ChildOrder)]
        [Description("ChildOrder for the ranking of roles in case of preferred role")]
        public DoubleValue ChildOrder
		{
			get 
			{
                OnAccess();
                return (m_ChildOrder);
			}
			set
			{
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		[DispId((int)AleaRolePropertyDispId.AleaRolePermissions)]
		[Description("Returns the main AleaRolePermissions collection.")]
		public AleaRolePermissions AleaRolePermissions
		{
			get
			{
				AleaRolePermissions RolePermissions;
				try
				{
					// A role whose ID is still Guid.Empty gets null here, and a later read retries
					// the creation.
					if ((m_RolePermissions == null) && (Identification() != System.Guid.Empty))
					{
						m_RolePermissions = this.Root.Factory.CreateAleaRolePermissions(this, IsReadOnly);
						// The filter uses the upper-case Guid string, for example IDRole='1A2B…',
						// matching the form used by the Alea getter.
						m_RolePermissions.Init(WC_PREFIX +  "IDRole='" + Identification().ToString().ToUpper() + "'");
					}
					RolePermissions = m_RolePermissions;
				}
				catch (System.Exception e)
				{
					throw new COMTreeException(e);
				}
				return (RolePermissions);
			}
		}

        [DispId((int)AleaRolePropertyDispId.AleaRoleAuthorizationObjectsObjects)]
        [Description("Returns the main AleaRoleAuthorizationObjects collection.")]
        public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects
        {
            get
            {
                AleaRoleAuthorizationObjects RoleAuthorizationObjects;
                try
                {
                    // Same lazy, ID-guarded creation and caching as AleaRolePermissions.
                    if ((m_RoleAuthorizationObjects == null) && (Identification() != System.Guid.Empty))
                    {
                        m_RoleAuthorizationObjects = this.Root.Factory.CreateAleaRoleAuthorizationObjects(this, IsReadOnly);
                        m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'");
                    }
                    RoleAuthorizationObjects = m_RoleAuthorizationObjects;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
                return (RoleAuthorizationObjects);
            }
        }
		#endregion
		#region DataObjectBase implementation methods
		protected override void RefreshCollections()
		{
			// are we just about to create a TreeOfSystems?
			// if this is the case we cannot access any child collections
			// because we won't find any
			if (ID != System.Guid.Empty.ToString())
			{
				// Collections never read are skipped, so a refresh does not trigger any loading.
				if (m_RolePermissions != null)
					m_RolePermissions.ForceRefresh();

                if (m_RoleAuthorizationObjects != null)
                    m_RoleAuthorizationObjects.ForceRefresh();
			}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear ()
		{
			// Clear does not reset m_ID, so Identification still returns the old value afterwards.
			base.Clear();
			
			m_IDProjectOrModel = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
            // The existing DoubleValue is set to null in place, so any caller holding the object
            // from ChildOrder sees the change.
            m_ChildOrder.SetNull();
			m_RolePermissions = null;
            m_RoleAuthorizationObjects = null;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// The Name column is cast with no DBNull check, so it must hold a value or the cast
			// throws InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is System.DBNull)
			{
				m_Description = null;
			}
			else
			{
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			}
            if (dr[MEMBER_CHILDORDER] is System.DBNull)
            {
                m_ChildOrder.SetNull();
            }
            else
            {
                m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
            }
		}
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Lazy properties are loaded before the array is filled, so values not yet read are
			// still written.
			if (!LazyLoaded())
				LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // A null ChildOrder is stored as DBNull.Value rather than as a number.
            if (m_ChildOrder.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
            }
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{}
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException )
		{
			// if the base structure was updated, than also check child 
			// collections if they are dirty, and update them if we have to
			if (IsValid)
			{
				// Only checked-out or new roles write their own row; if that update fails, false
				// is returned before any child collection is saved.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
				// Authorization objects are saved before permissions, and the first failure stops
				// the sequence with false.
				if (m_RoleAuthorizationObjects != null)
                    if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
					    return false;
				if (m_RolePermissions != null)
					if (!m_RolePermissions.UpdateChilds(recursive, throwException))
						return false;
			}
			// An invalid object returns true without saving anything.
			return true;
		}
		#endregion
	}
}
