/*
 * Represents one stored role setting: a row with its own ID, a role id, a setting id and a string
 * value. RefreshMember copies a DataRow into the private fields, and UpdateMember writes them back
 * into a row array by column position. Both use the MEMBER_ column names that DataMembers also
 * lists. Public setters change a field only when CanChange allows it and then call SetChanged, and
 * UpdateWithChildCollections later writes the object if it is new or checked out. Role and Setting
 * resolve their ids to objects, first from the root's cache and otherwise by loading a collection
 * filtered on that id.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelRoleSetting : DataObjectBase 
	{
		internal const String CLASSNAME = "ModelRoleSetting";
		/// <summary>
		/// This object type name differs from CLASSNAME; ObjectType and ObjectName both return this
		/// one.
		/// </summary>
		internal const String OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const Boolean OBJECTGROUP_SSO = false;
		
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDROLE = "IDRole";
		internal const String MEMBER_IDSETTING = "IDSetting";
		internal const String MEMBER_VALUE = "Value";
		
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDSetting;
		private String m_Value;

		public static String Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static String Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			}
		}

		public static String Property_IDSetting
		{
			get
			{
				return MEMBER_IDSETTING;
			}
		}

		public static String Property_Value
		{
			get
			{
				return MEMBER_VALUE;
			}
		}

		/// <summary>
		/// Returns a new collection on each call, listing the four columns this object reads and
		/// writes.
		/// </summary>
		internal override StringCollection DataMembers() 
		{
			return new StringCollection() { 
				MEMBER_ID, MEMBER_IDROLE, MEMBER_IDSETTING, MEMBER_VALUE
			};

		}

		protected internal ModelRoleSetting(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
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

		internal override String IdentificationColumn() 
		{
			return MEMBER_ID;
		}

		internal override Boolean IsSsoMember() 
		{
			return OBJECTGROUP_SSO;
		}

		internal override Boolean MultipleParentType() 
		{
			return true;
		}

		/// <summary>
		/// This type has no naming column, so the name is always the empty string.
		/// </summary>
		public override String IdentificationName() 
		{
			return string.Empty ;
		}

		public override String ObjectType() 
		{
			return OBJECT_TYPE;
		}

		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections() 
		{
		}

		protected override Boolean MakeNameUnique() 
		{
			return false;
		}

		/// <summary>
		/// Clears the three data fields after base.Clear; m_ID is not reset here.
		/// </summary>
		protected internal override void Clear() 
		{
			base.Clear();
			this.m_IDRole = Guid.Empty;
			this.m_IDSetting = Guid.Empty;
			this.m_Value = null;
		}

		internal override Boolean SupportLazyLoading() 
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
    	
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
    	
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
    	
			// A DBNull value maps to null. Any other value must be a string, or the cast throws.
			if(!(dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value = (String)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Each column must exist in dt, because IndexOf returns -1 for a missing name and indexing
		/// the array with -1 throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
    	
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
    	
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
    	
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished() 
		{
			
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh) 
		{
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive) 
		{
		}

		/// <summary>
		/// Writes only a valid object that is new or checked out; in every other case the method
		/// reports success. It returns false only when Update reports failure.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) 
		{
			if(this.IsValid)
			{
				if((this.IsCheckedout) || (this.IsNew)) 
				{
					if(!Update(throwException)) return false;
				}
			}
			return true;
		}

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ModelRoleSettings Parent
		{
			get 
			{
				OnAccess();
				return (ModelRoleSettings) m_Parent;
			}
		}

		/// <summary>
		/// Each read asks the factory for a new history collection for this object; the getter
		/// keeps no reference to it.
		/// </summary>
		public ModelRoleSettingHistories History
		{
			get
			{
				ModelRoleSettingHistories dataObject = this.Root().Factory.CreateModelRoleSettingHistories(this.Root(), this);
				return dataObject;
			}
		}

		public Guid IDRole
		{
			get 
			{
				OnAccess();
				return m_IDRole;
			}
			set 
			{
				// OnAccess runs first only if the root's AllowSetterToRefreshMember is set. The
				// field changes, and is marked changed, only when CanChange(true) allows it.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDRole = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns null when no role id is set. A cached object is used only if it is a ModelRole.
		/// Otherwise a collection filtered on the upper-case id string is loaded and indexed by the
		/// id, which may yield null or throw depending on the root's IndexerThrowsException.
		/// </summary>
		public ModelRole Role
		{
			get {
				ModelRole retItem = null;
				if(m_IDRole != Guid.Empty)
				{
					object obj = this.Root().Cache.GetObject(m_IDRole);
					if(obj is ModelRole)
					{
						retItem = (ModelRole)obj;
					}
					else
					{
						ModelRoles dataCollection = this.Root().Factory.CreateModelRoles(null, IsReadOnly);
						dataCollection.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						retItem = dataCollection[m_IDRole];
					}
				}
				return retItem;
			}
		}

		/// <summary>
		/// The internal setter writes the id directly, with no CanChange check and no SetChanged.
		/// </summary>
		public Guid SettingID
		{
			internal set
			{
				m_IDSetting = value;
			}
			get 
			{
				return m_IDSetting;
			}
		}
		public Setting Setting
		{
			get 
			{
				OnAccess();
				// Unlike Role, an empty setting id throws EmptyMemberPropertyException instead of
				// returning null.
				if(m_IDSetting != Guid.Empty) 
				{
					object obj = this.Root().Cache.GetObject(m_IDSetting);
					if(obj is Setting)
					{
						return (Setting)obj;
					}
					else
					{
						Settings dataCollection = this.Root().Factory.CreateSettings(null, IsReadOnly);
						dataCollection.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						return dataCollection[m_IDSetting];
					}
				} 
				else 
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
				}
			}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true)) 
				{
					// A null value, or one from a different root, throws. Only the setting's id is
					// stored, and SetChanged runs after it is accepted.
					if(value != null) 
					{
						if(this.Root() == value.Root()) 
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else 
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}

		public String Value
		{
			get 
			{
				OnAccess();
				return m_Value;
			}
			set 
			{
				// Follows the same guarded pattern as the IDRole setter.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true)) 
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
		
	}
}
