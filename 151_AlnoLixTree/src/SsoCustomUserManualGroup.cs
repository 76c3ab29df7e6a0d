/*
 * Links one custom user to one manual group, using the two Guid keys m_IDCustomUser and
 * m_IDManualGroup next to the row's own m_ID. RefreshMember copies a DataRow into those three
 * fields, and UpdateMember writes them back into an object array laid out like a DataTable. The
 * SsoCustomUser and SsoManualGroup properties turn the stored keys back into objects. They look in
 * the root cache first, then load a container filtered on the key. Their setters store only the
 * key of the object given, and only after CanChange and a same-Root check.
 */
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using System.Data;

namespace AlnoLix.Tree
{
	public class SsoCustomUserManualGroup : DataObjectBase
	{
		internal const string CLASSNAME = "SsoCustomUserManualGroup";

		internal const string OBJECT_TYPE = CLASSNAME;
		internal const bool OBJECTGROUP_SSO = true;
		
		#region Property_name definition
		internal const string MEMBER_ID = @"ID";
		public static string Property_ID {get{return MEMBER_ID;}}

		internal const string MEMBER_IDCUSTOMUSER = @"IDCustomUser";
		public static string Property_IDCustomUser {get{return MEMBER_IDCUSTOMUSER;}}

		internal const string MEMBER_IDMANUALGROUP = @"IDManualGroup";
		public static string Property_IDManualGroup {get{return MEMBER_IDMANUALGROUP;}}

		#endregion

		#region Private members definition
		private System.Guid m_ID;
		private System.Guid m_IDCustomUser; 
		private System.Guid m_IDManualGroup; 
		#endregion

		#region Constructors
		protected internal SsoCustomUserManualGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		/// These three column names are the same ones that RefreshMember reads and UpdateMember
		/// writes.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers() 
		{
			StringCollection retValue = new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDCUSTOMUSER,
				MEMBER_IDMANUALGROUP
			};
			
			return retValue;
		}

		public override System.Guid Identification()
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
			return true;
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
			return SsoCustomUserManualGroup.OBJECT_TYPE;
		}

		public static string ObjectName() 
		{
			return SsoCustomUserManualGroup.OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			bool EmptyIdentification = (this.ID == System.Guid.Empty);

		}

		protected override bool MakeNameUnique()
		{
			return false;		
		}

		/// <summary>
		/// m_ID is not reset here, so the object keeps its identification after its links are
		/// cleared.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear ();
			m_IDCustomUser = System.Guid.Empty;
			m_IDManualGroup = System.Guid.Empty;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// Each column is read through ToString and DWConvertion.ToGuid, so the row must contain
		/// all three columns.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCustomUser = DWConvertion.ToGuid(dr[MEMBER_IDCUSTOMUSER].ToString()); 
			m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString()); 
		}
		
		/// <summary>
		/// Each value goes to the slot that IndexOf finds by column name, so the order of dt's
		/// columns does not matter. All three columns must exist, because IndexOf returns -1 for a
		/// missing name and the array write would then fail.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCUSTOMUSER)] = m_IDCustomUser;
			arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
		}
		
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only a valid object that is checked out or new gets written. It returns false only when
		/// Update returns false. Any other object returns true without a write, and there are no
		/// child collections to walk even when recursive is set.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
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
		
		#region Properties

		public System.Guid ID
		{
			get { return m_ID; }
		}

		public SsoCustomUserManualGroups Parent
		{
			get
			{
				OnAccess();
				return (SsoCustomUserManualGroups)m_Parent; 
				
			}
		}

		/// <summary>
		/// A new history container is built through the factory on every read, so callers should
		/// keep the result instead of reading it repeatedly.
		/// </summary>
		public SsoCustomUserManualGroupHistories History 
		{ 
			get 
			{
				SsoCustomUserManualGroupHistories _History = this.Root().Factory.CreateSsoCustomUserManualGroupHistories(this.Root(), this);
				return _History;
			}
		}

        public System.Guid SsoCustomUserID
		{
			get
			{
				return m_IDCustomUser;
			}
			
			// Unlike the SsoCustomUser setter, this sets the key directly, with no CanChange, root
			// check or SetChanged.
			internal set
			{
				m_IDCustomUser = value;
			}
		}

        /// <summary>
        /// The getter throws EmptyMemberPropertyException when the key is Guid.Empty. Otherwise a
        /// cached SsoCustomUser is returned, and if there is none, a fresh container is loaded and
        /// indexed by the key.
        /// </summary>
        public SsoCustomUser SsoCustomUser
		{
			get
			{				
				if (m_IDCustomUser != System.Guid.Empty)
				{
					ITreeBase _Cached = Root().Cache.GetObject(m_IDCustomUser);
					if (_Cached is SsoCustomUser)
						return (SsoCustomUser)_Cached;

					SsoCustomUsers _container = this.Root().Factory.CreateSsoCustomUsers(null, this.IsReadOnly);
					// The filter matches the key in its uppercase string form, for example
					// ID='0A1B…' for a key written 0a1b….
					_container.Init(DataObjectBase.WC_PREFIX + MEMBER_ID  + "='" + m_IDCustomUser.ToString().ToUpper() + "'");
					return  _container[m_IDCustomUser];
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomUser");
			}
			
			// OnAccess runs only when AllowSetterToRefreshMember is set. If CanChange(true) is
			// false, the assignment is silently ignored. A null value or one from another Root
			// throws, and SetChanged follows only a stored key.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDCustomUser = value.Identification(); 
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoCustomUser");
					}
					SetChanged();				
				}
			}
		}
        public System.Guid SsoManualGroupID
		{
			get
			{
				return m_IDManualGroup;
			}
			
			internal set
			{
				m_IDManualGroup = value;
			}
		}

        /// <summary>
        /// Resolves and assigns the manual group in the same way as SsoCustomUser, using
        /// m_IDManualGroup as the key.
        /// </summary>
        public SsoManualGroup SsoManualGroup
		{
			get
			{				
				if (m_IDManualGroup != System.Guid.Empty)
				{
					ITreeBase _Cached = Root().Cache.GetObject(m_IDManualGroup);
					if (_Cached is SsoManualGroup)
						return (SsoManualGroup)_Cached;

					SsoManualGroups _container = this.Root().Factory.CreateSsoManualGroups(null, this.IsReadOnly);
					_container.Init(DataObjectBase.WC_PREFIX + MEMBER_ID  + "='" + m_IDManualGroup.ToString().ToUpper() + "'");
					return  _container[m_IDManualGroup];
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
			}
			
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDManualGroup = value.Identification(); 
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoManualGroup");
					}
					SetChanged();				
				}
			}
		}
		#endregion Properties
	}
}
