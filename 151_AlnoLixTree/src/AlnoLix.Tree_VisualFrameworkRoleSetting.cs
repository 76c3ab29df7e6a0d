using System;
using System.Data;
using System.Collections.Specialized;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	/// <summary>
	/// One row linking a role to a setting with a string value. The MEMBER_ constants are the
	/// database column names.
	/// </summary>
	public class VisualFrameworkRoleSetting : DataObjectBase
	{		
		internal const string CLASSNAME = "VisualFrameworkRoleSetting";
		/// <summary>
		/// OBJECT_TYPE differs from CLASSNAME, and both ObjectType and ObjectName report
		/// OBJECT_TYPE.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
        //------------------------------------------------------------                           
		internal const bool OBJECTGROUP_SSO = false;
		//-------Call this static to get direct column name---------
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		//------------------------------------------------------------		
		/// <summary>
		/// Obtain the name of the DB column that contains the key of VisualFrameworkRoleSetting objects 
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		//------------------------------------------------------------		
		/// <summary>
		/// Obtain the name of the DB column that contains the value of VisualFrameworkRoleSetting.IDRole
		/// </summary>
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		//------------------------------------------------------------		
		/// <summary>
		/// Obtain the name of the DB column that contains the value of VisualFrameworkRoleSetting.IDSetting
		/// </summary>
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		//------------------------------------------------------------		
		/// <summary>
		/// Obtain the name of the DB column that contains the value of VisualFrameworkRoleSetting.Value
		/// </summary>
		public static string Property_Value { get { return MEMBER_VALUE; } }
		//------------------------------------------------------------		
		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDSetting;
		private string m_Value;
		//------------------------------------------------------------
		internal override StringCollection DataMembers()
		{
			// These four columns must stay in step with RefreshMember and UpdateMember when a
			// column is added.
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDROLE);
			members.Add(MEMBER_IDSETTING);
			members.Add(MEMBER_VALUE);
			return members; 
		}		
		//------------------------------------------------------------
		protected internal VisualFrameworkRoleSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		public override System.Guid Identification() 
		{ 
			return this.m_ID; 
		}
		//------------------------------------------------------------
		internal override void Identification(System.Guid ID) 
		{ 
			this.m_ID = ID; 
		}
		//------------------------------------------------------------
		internal override string IdentificationColumn() { return MEMBER_ID; }
		//------------------------------------------------------------
		internal override bool IsSsoMember() { return VisualFrameworkRoleSetting.OBJECTGROUP_SSO; }
		//------------------------------------------------------------
		internal override bool MultipleParentType() { return true; }
		//------------------------------------------------------------
		public override string IdentificationName()
		{
			// This object has no name, so IdentificationName is always empty.
			return string.Empty;
		}
		//------------------------------------------------------------
		public override string ObjectType() 
		{ 
			return VisualFrameworkRoleSetting.OBJECT_TYPE; 
		}
		//------------------------------------------------------------
		public static string ObjectName() 
		{ 
			return VisualFrameworkRoleSetting.OBJECT_TYPE; 
		}
		//------------------------------------------------------------
		protected override void RefreshCollections()
		{		
			if (this.ID == Guid.Empty) { return; }
		}
		//------------------------------------------------------------
		protected override bool MakeNameUnique() { return false; }
		//------------------------------------------------------------
		protected internal override void Clear()
		{
			base.Clear();
			// m_ID is not reset here, so the identity survives a Clear.
			m_IDRole = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}
		//------------------------------------------------------------
		internal override bool SupportLazyLoading() { return false; }
		//------------------------------------------------------------
		internal override void RefreshMember(DataRow dr)
		{
			// All three ids are parsed from their string form.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			// A DBNull value maps to null. Any other value must be a string, or the cast throws.
			if (! (dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value = (string)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}
		//------------------------------------------------------------
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// All primary keys has been changed to the current value of the member
			//---------------NEW---------------
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			// Columns are found by name, so a table without one of them gives index -1 and throws.
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
		}
		//------------------------------------------------------------
		protected override void UpdateMemberFinished() { }
		//------------------------------------------------------------
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (! this.IsValid) { return; }
		}
		//------------------------------------------------------------        
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		//------------------------------------------------------------
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are checked out or new are written. Others report success
			// without touching the database.
			if (this.IsValid && (this.IsCheckedout || this.IsNew))
			{
				if (! this.Update(throwException))
				{
					return false;
				}				
			}			
			return true;
		}
		//------------------------------------------------------------

		//--------------PUBLIC METHODS AND PROPERTIES-----------------
		//------------------------------------------------------------
		/// <summary>
		/// Gets ID of VisualFrameworkRoleSetting
		/// </summary>
		public System.Guid ID 
		{ 
			get { return this.m_ID; } 
		}
		//------------------------------------------------------------    
		/// <summary>
		/// Gets the parent collection of type VisualFrameworkRoleSettings
		/// </summary>
		public VisualFrameworkRoleSettings Parent 
		{ 
			get 
			{
				this.OnAccess();
				return (VisualFrameworkRoleSettings)this.m_Parent; 
			}
		}
		//------------------------------------------------------------    
		/// <summary>
		/// Gets the collection of VisualFrameworkRoleSettingHistory history that relates to this object
		/// </summary>
		public VisualFrameworkRoleSettingHistories History
		{
			get 
			{
				// Each get builds a new history collection. Nothing is cached on this object.
				VisualFrameworkRoleSettingHistories collection = this.Root().Factory.CreateVisualFrameworkRoleSettingHistories(this.Root(), this); return collection; 
			}
		}

		/// <summary>
		/// Sets or gets IDRole for VisualFrameworkRoleSetting
		/// </summary>
		public System.Guid IDRole
		{ 
			get 
			{ 
                this.OnAccess();
				return this.m_IDRole; 
			} 
			set 
			{ 
				// The setter reloads state first only when the root allows it. CanChange(true)
				// gates the write, and SetChanged marks the object dirty. The role id is not
				// checked for existence.
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
                if (CanChange(true))
                {
                    m_IDRole = value;
                    SetChanged();
                }
			}
		}
		//------------------------------------------------------------    
		/// <summary>
		/// Gets the associated object VisualFrameworkRole
		/// </summary>
		//------------------------------------------------------------
		public VisualFrameworkRole Role 
		{             
			get 
			{
				// Unlike Setting, this getter does not call OnAccess first, and an empty id
				// returns null instead of throwing.
				if (this.m_IDRole != System.Guid.Empty)
				{
					// The root cache is checked first. Otherwise a one-row collection is loaded
					// with a filter on the upper-case Guid string, and the read goes through the
					// key indexer. A missing role is therefore either null or an exception,
					// depending on IndexerThrowsException.
					ITreeBase cachedVisualFrameworkRole = this.Root().Cache.GetObject(this.m_IDRole);
					if (cachedVisualFrameworkRole is VisualFrameworkRole) { return (VisualFrameworkRole)cachedVisualFrameworkRole; }
					VisualFrameworkRoles collection = this.Root().Factory.CreateVisualFrameworkRoles(null, this.IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return collection[m_IDRole];		
				}
				else
				{
					return null;
				}
			}
		} 	
        //------------------------------------------------------------

		/// <summary>
		/// Sets or gets IDSetting of VisualFrameworkRoleSetting (used internally)
		/// </summary>
		public System.Guid SettingID
		{ 
			get 
			{ 
				// Reads and internal writes bypass OnAccess and CanChange, and assigning does not
				// mark the object changed.
				return this.m_IDSetting; 
			} 
			internal set 
			{ 
				m_IDSetting = value; 
			}
		}
		//------------------------------------------------------------    
		/// <summary>
		/// Sets or gets the associated object Setting
		/// </summary>
		//------------------------------------------------------------
		public Setting Setting 
		{ 
			get 
			{ 
                this.OnAccess();
				// Setting is mandatory: an empty IDSetting throws EmptyMemberPropertyException
				// instead of returning null.
				if (this.m_IDSetting != System.Guid.Empty)
				{
					// The lookup order matches Role: first the cache, then a filtered load by
					// upper-case id.
					ITreeBase cachedSetting = this.Root().Cache.GetObject(this.m_IDSetting);
					if (cachedSetting is Setting) { return (Setting)cachedSetting; }
					Settings collection = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return collection[m_IDSetting];		
				}
				else
				{
					// If this is a mandatory property of the object and you want to prevent this error, either
					// assure the property is initialized in the constructor method Init() or 
					// before setting m_Root, or overload public virtual bool Empty(), indicating that the object
					// is considered empty until the mandatory member is set
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");	
				}
			} 
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
                if (CanChange(true))
                {
                    // Null is rejected. A setting from another root is also rejected, because only
                    // its id is stored and it has meaning only within this root.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    // The object is marked changed only after the id was stored; either exception
                    // leaves it unmarked.
                    SetChanged();
                }
			}
		} 
        //------------------------------------------------------------

		/// <summary>
		/// Sets or gets Value for VisualFrameworkRoleSetting
		/// </summary>
		public string Value
		{ 
			get 
			{ 
                this.OnAccess();
				return this.m_Value; 
			} 
			set 
			{ 
				// Null is accepted and stored as is.
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
			}
		}
		//------------------------------------------------------------    
	}
}
