/*
 * Represents one stored link between a model role permission and a registered application, held as
 * three Guids: its own ID and the two referenced ids. RefreshMember fills the fields from a
 * DataRow, and UpdateMember writes them back into a row array by column name; DataMembers names
 * the same three columns. The object-typed properties turn an id into a live object, first from
 * the root cache and otherwise by loading a collection filtered on that id, and their setters
 * store only the target's id. Lazy loading is off and there are no child collections, so the lazy
 * and refresh hooks do nothing.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
 
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{ 
	public class ModelRegisterredRolePermission : DataObjectBase
	{
		internal const string CLASSNAME  	= "ModelRegisterredRolePermission";
		internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;


		internal const string MEMBER_ID = "ID";
		private System.Guid m_ID;
		internal const string MEMBER_IDROLEPERM = "IDRolePerm";
		private System.Guid m_IDRolePerm;
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
		private System.Guid m_IDRegisterredApplication;
		public static string Property_ID  
		{ 
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDRolePerm  
		{ 
			get
			{
				return MEMBER_IDROLEPERM;
			}
		}
		public static string Property_IDRegisterredApplication  
		{ 
			get
			{
				return MEMBER_IDREGISTERREDAPPLICATION;
			}
		}



		internal override StringCollection DataMembers()
		{



			// These names must match the columns read in RefreshMember and written in
			// UpdateMember.
			return new StringCollection () {MEMBER_ID, MEMBER_IDROLEPERM, MEMBER_IDREGISTERREDAPPLICATION};
		}

		protected internal ModelRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly) 
				: base(Parent, ReadOnly)
		{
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
			return ModelRegisterredRolePermission.MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return false;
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


		/// <summary>
		/// The own ID is kept, so the object stays identifiable after its two references are reset
		/// to Guid.Empty.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDRolePerm = System.Guid.Empty;
			m_IDRegisterredApplication = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read as text and converted with DWConvertion.ToGuid.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Positions are looked up by column name. If dt lacks a column, IndexOf gives -1 and
			// the array write throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}
		
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		public System.Guid ID  
		{ 
			get {  return m_ID; }
		}


		public ModelRegisterredRolePermissions Parent  
		{ 
			get
			{
				// OnAccess runs before the parent is returned, as with the other reads.
				this.OnAccess();
				return (ModelRegisterredRolePermissions) m_Parent;
			}
		}


		public ModelRegisterredRolePermissionHistories History
		{ 
			get
			{
                // Each read creates a new history collection through the factory, and nothing is
                // cached on this object.
                ModelRegisterredRolePermissionHistories member = Root().Factory.CreateModelRegisterredRolePermissionHistories(Root(), this);
				return member;
			}
		}


		/// <summary>
		/// Returns the raw id without loading anything. The setter is internal, so outside code
		/// changes the link through ModelRolePermission.
		/// </summary>
		public System.Guid ModelRolePermissionID 
		{ 
			get 
			{				
				return m_IDRolePerm; 
			}
			internal set 
			{
				m_IDRolePerm = value; 
			}
		}

		public ModelRolePermission ModelRolePermission 
		{ 
			get 
			{
				// An empty id throws EmptyMemberPropertyException rather than returning null.
				if (m_IDRolePerm != System.Guid.Empty)
				{
					// A cached object is used only if it is a ModelRolePermission. Otherwise a new
					// collection is loaded with a where clause of the form ID='<upper-case guid>'
					// and indexed by the same Guid, which gives null or throws, depending on
					// IndexerThrowsException, when no row matches.
					ITreeBase member = Root().Cache.GetObject(m_IDRolePerm);
					if (member is ModelRolePermission)
						return (ModelRolePermission) member;
					// Load from DB
					ModelRolePermissions members = Root().Factory.CreateModelRolePermissions(null, this.IsReadOnly);
					members.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRolePerm.ToString ().ToUpper() + "'");
					ModelRolePermission result = members[m_IDRolePerm];
					return result;
					
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelRolePermission");
 			}
			set 
			{
                // The refresh through OnAccess happens only when the root allows setters to do it.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
				// If CanChange(true) is false, nothing is stored and no change is flagged.
				if (CanChange(true))
				{
					if (value != null)
					{
						// An object from another root is refused with an exception, so an id from
						// a different tree is never stored.
						if (Root() == value.Root())
						{
							m_IDRolePerm = value.Identification();
						}
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ModelRolePermission");
 					
					// The object is marked changed only after the new id has been stored.
					SetChanged();
				}
			}
		}
		public System.Guid RegisterredApplicationID 
		{ 
			get 
			{				
				return m_IDRegisterredApplication; 
			}
			internal set 
			{
				m_IDRegisterredApplication = value; 
			}
		}

		public RegisterredApplication RegisterredApplication 
		{ 
			get 
			{
				if (m_IDRegisterredApplication != System.Guid.Empty)
				{
					// Resolves the id the same way as ModelRolePermission: cache first, then a
					// load filtered on the upper-cased id.
					ITreeBase member = Root().Cache.GetObject(m_IDRegisterredApplication);
					if (member is RegisterredApplication)
						return (RegisterredApplication) member;
					// Load from DB
					RegisterredApplications members = Root().Factory.CreateRegisterredApplications(null, this.IsReadOnly);
					members.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString ().ToUpper() + "'");
					RegisterredApplication result = members[m_IDRegisterredApplication];
					return result;
					
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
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
						if (Root() == value.Root())
						{
							m_IDRegisterredApplication = value.Identification();
						}
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
 					
					SetChanged();
				}
			}
		}

		#region Update

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Invalid objects, and valid ones that are neither checked out nor new, are left
			// untouched and still report true. False comes only from a failed Update.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
                {
					if (!Update(throwException)) 
                    {
						return false;
					}
                } 
			}
			return true;
		}
		#endregion

	}
}
