/*
 * Represents one link between a role permission and a registered application, stored as a row with
 * ID, IDRolePerm and IDRegisterredApplication. RefreshMember copies a DataRow into the Guid
 * fields, and UpdateMember writes them back into a row array by column name. The two object-valued
 * properties resolve their Guid through the root's cache and fall back to a collection loaded with
 * a where clause on ID. Their setters accept only objects from the same root and mark the object
 * changed. It has no child collections and no lazy members, so the lazy-loading overrides do
 * nothing.
 */
using System;
using System.Collections.Specialized;
using System.Data;


#region Using from FWAdapter

using ZalneZa.Common;
using ZalneZa.Common.Instrumentation;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.VisualObjects;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkRegisterredRolePermission : DataObjectBase
	{
		#region Variables/Identifiers
		
		internal const string CLASSNAME = "VisualFrameworkRegisterredRolePermission";
		/// <summary>
		/// ObjectType and ObjectName both report this value, not CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLEPERM = "IDRolePerm";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

		#endregion


		#region Properties

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDRolePerm { get { return MEMBER_IDROLEPERM; } }
		public static string Property_IDRegisterredApplication { get { return MEMBER_IDREGISTERREDAPPLICATION; } }

		#endregion

		/// <summary>
		/// Lists the three column names that RefreshMember and UpdateMember read and write.
		/// </summary>
		internal override StringCollection DataMembers(){return new StringCollection {MEMBER_ID, MEMBER_IDROLEPERM, MEMBER_IDREGISTERREDAPPLICATION};}
		
		

		#region member variables
		
		/// <summary>
		/// Backs Oid. It is built from m_ID on first read and reused afterwards.
		/// </summary>
		private ObjectId _id;
		private Guid m_ID;
		
		private Guid m_IDRolePerm;
		private Guid m_IDRegisterredApplication;
		
		#endregion

		#region constructors and related methods
		
		protected internal VisualFrameworkRegisterredRolePermission(DataCollectionBase<VisualFrameworkRegisterredRolePermission> Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{
		}
		
		#endregion

		#region data object common methods
		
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
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		public override string IdentificationName()
		{
			// This type has no name column, so it reports an empty identification name.
			return "";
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
			if (ID != Guid.Empty)
			{
				
			}
		}
		protected override bool MakeNameUnique()
		{

			return false;
		}
		
		#endregion
		
		#region member level business methods
		
		/// <summary>
		/// Resets only the two foreign keys here; m_ID is left as it is.
		/// </summary>
		protected internal override void Clear()
		{
			
			base.Clear();
            
			m_IDRolePerm = Guid.Empty;
			m_IDRegisterredApplication = Guid.Empty;
		}
		internal override bool SupportLazyLoading() { return false; }

		/// <summary>
		/// Each value is turned into a string before DWConvertion.ToGuid, so the row may hold
		/// either Guid or string values.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
			
		}
		
		/// <summary>
		/// Positions come from the table's column indexes, so column order in the table does not
		/// matter. If a column is absent, IndexOf returns -1 and the assignment throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}
		
		protected override void UpdateMemberFinished(){}
	
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			
			if (IsValid)
			{
				
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		
		}

		/// <summary>
		/// Writes only when the object is valid and is either checked out or new. An unchanged or
		/// invalid object returns true without writing, and a failed Update returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
				
			}
			return true;
		}

		#endregion

		#region searching methods
		
		#endregion
		#region business properties. if the property cannot be read, empty value is returned
		
		#region ID
		public Guid ID
		{
			get { return m_ID; }
		}
		#endregion
		public ObjectId  Oid
		{
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}
		#region VisualFrameworkRegisterredRolePermissionHistories
		
		public VisualFrameworkRegisterredRolePermissionHistories History
		{
			get 
			{
				// Builds a new history collection through the factory on every read.
				VisualFrameworkRegisterredRolePermissionHistories result = Root().Factory.CreateVisualFrameworkRegisterredRolePermissionHistories(Root(), this);
				return result;
			}
		}
		#endregion

		#region IDRolePerm
		public Guid VisualFrameworkRolePermissionID
		{
			get { return m_IDRolePerm; }
			internal set{ m_IDRolePerm = value; }
		}
		
		/// <summary>
		/// Tries the root's cache first. On a miss it loads a collection filtered by the
		/// upper-cased Guid text (for example ID='1A2B…') and returns the member under that key.
		/// With an empty ID it throws instead of returning null.
		/// </summary>
		public VisualFrameworkRolePermission VisualFrameworkRolePermission
		{
			get
			{
				if (m_IDRolePerm != Guid.Empty) 
				{
					ITreeBase result = Root().Cache.GetObject(m_IDRolePerm);
					if (result is VisualFrameworkRolePermission) return (VisualFrameworkRolePermission)result;
					VisualFrameworkRolePermissions result0 = Root().Factory.CreateVisualFrameworkRolePermissions(null, IsReadOnly);
					result0.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
					return result0[m_IDRolePerm];
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkRolePermission");
			}
			set
			{
				// The order matters. An optional refresh comes first, then the change check. A
				// null value throws DWCoreEmptyArgumentException, and a value from another root
				// throws InconsistentMemberPropertyException. SetChanged runs only after a
				// successful assignment.
				if(Root().AllowSetterToRefreshMember)OnAccess();
				if (CanChange(true))
				{
					if (value != null) 
					{
						if ((object)Root() == (object)value.Root()) m_IDRolePerm = value.Identification();
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("VisualFrameworkRolePermission");
					SetChanged();
				}
			}
		}
		#endregion

		#region IDRegisterredApplication
		public Guid RegisterredApplicationID
		{
			get { return m_IDRegisterredApplication; }
			internal set{ m_IDRegisterredApplication = value; }
		}
		
		/// <summary>
		/// Resolves the application exactly like VisualFrameworkRolePermission: cache, then a
		/// filtered load, or a throw when the ID is empty.
		/// </summary>
		public RegisterredApplication RegisterredApplication
		{
			get
			{
				if (m_IDRegisterredApplication != Guid.Empty) 
				{
					ITreeBase result = Root().Cache.GetObject(m_IDRegisterredApplication);
					if (result is RegisterredApplication) return (RegisterredApplication)result;
					RegisterredApplications result0 = Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
					result0.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
					return result0[m_IDRegisterredApplication];
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
			}
			// Follows the same rules as the role permission setter: same root, no null, and
			// changed only after the assignment.
			set
			{
				if(Root().AllowSetterToRefreshMember)OnAccess();
				if (CanChange(true))
				{
					if (value != null) 
					{
						if ((object)Root() == (object)value.Root()) m_IDRegisterredApplication = value.Identification();
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("RegisterredApplication");
					SetChanged();
				}
			}
		}
		#endregion


		#endregion
	}
}
