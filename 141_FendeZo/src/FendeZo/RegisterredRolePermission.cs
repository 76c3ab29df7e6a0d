using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;

namespace FendeZo
{
	using AlnoLix.Tools;

	/// <summary>
	/// COM visible wrapper for class RegisterredRolePermission
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("4f3f008c-94b0-414d-9017-73bfe933dec1")]
	[System.ComponentModel.Description("Map of repository role permission to registerred application")] 
	public class RegisterredRolePermission : DataObjectBase
	{
		#region Internal constants
		internal const string OBJECT_TYPE = "RegisterredRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// RefreshMember and UpdateMember find columns by these names, so they must match the
		/// column names of the backing data table.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPOSITORYROLEPERMISSION = "IDRepositoryRolePermission";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
		#endregion
		 
		#region Private membervariables
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_IDRepositoryRolePermission = System.Guid.Empty;
		private System.Guid m_IDRegisterredApplication = System.Guid.Empty;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent"></param>
		protected internal RegisterredRolePermission(DataCollectionBase Parent, bool  ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		 
		#region Overrides
		/// <summary>
		/// Returns the identification
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override System.Guid Identification()
		{
			return m_ID;
		}
		 
		/// <summary>
		/// set identification of the repository object
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID; 
		}
		 
		/// <summary>
		/// Get identification column name
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		 
		/// <summary>
		/// Test if member is a sso rescriction otherwise a rescriction read from user table
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			// Returns false, so this object is not treated as an SSO member. SsoCustomGroupRole
			// returns true.
			return false;
		}
		 
  
		/// <summary>
		/// Test if base type has multiple colections that can contain the same direct member
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		 

		/// <summary>
		/// returns the identification name
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override string IdentificationName()
		{
			// There is no name column, and MakeNameUnique returns false to match.
			return string.Empty;
		}
		 
		/// <summary>
		/// returns the object type
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		 
		/// <summary>
		/// get the object name
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Synchronises the datarow of the collection
		/// </summary>
		protected override void RefreshCollections()
		{
			// GUID not set?
			if (this.ID == System.Guid.Empty.ToString())
			{
				// No
				return;
			} 
		}

		/// <summary>
		/// Return if make name unique.
		/// </summary>
		/// <returns></returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear data fields of collection
		/// </summary>
		protected internal override void Clear()
		{
			// The base clear runs first, then both references go back to empty. m_ID is not
			// touched, so the object keeps its identity.
			base.Clear();
			m_IDRepositoryRolePermission = System.Guid.Empty;
			m_IDRegisterredApplication = System.Guid.Empty;
		}

		/// <summary>
		/// Fill member datafields form data table
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// Values are read through their string form. Each row cell must therefore render as
			// text that DWConvertion.ToGuid accepts.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRepositoryRolePermission = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLEPERMISSION].ToString());
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}
		 
		/// <summary>
		/// update(add) a dataset
		/// </summary>
		/// <param name="dt"></param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// lazy properties loaded?
			if (!LazyLoaded())
			{
				// No; load them
				LoadLazyProperties(true);
			}
		
			// Each slot is located by column name, so arr follows the table's column order. A
			// column missing from dt makes IndexOf return -1 and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLEPERMISSION)] = m_IDRepositoryRolePermission;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}

		/// <summary>
		/// load the lazy fields if needed
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// No lazy loadings available
			if (IsValid)
			{ 
			}
		}

		/// <summary>
		/// There are no child collections, so recursive is ignored. A write happens only for
		/// checked-out or new objects. An invalid object, or an unchanged one, returns true without
		/// writing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Object alredy marked for update?
				if (this.IsCheckedout || this.IsNew)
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
		 
		#region COM visible properties and methods
		/// <summary>
		/// COM visible wrapper for readonly property ID
		/// </summary>
		[System.ComponentModel.Description("read-only ID of the data object")] 
		[System.Runtime.InteropServices.DispId(50000)]
		public string ID
		{
			get
			{
				// An unset ID reads as 00000000-0000-0000-0000-000000000000, which is the string
				// RefreshCollections tests for.
				return m_ID.ToString();
			}
		}
		 
		/// <summary>
		/// Returns the parent object.
		/// </summary>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns the parent object.")] 
		[System.Runtime.InteropServices.DispId(50001)]
		public RegisterredRolePermissions Parent
		{
			get
			{
				OnAccess();

				return (RegisterredRolePermissions) m_Parent; 
			}
		} 

		/// <summary>
		/// History, ID and Parent take DispIds 50000 to 50002. Late-bound COM callers depend on
		/// these numbers, so they must stay fixed.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50002)]
		[System.ComponentModel.Description("return the RegisterredRolePermissionHistories collection")]
		public RegisterredRolePermissionHistories History
		{
			get
			{
				try
				{
					// Each read builds a fresh history collection, so repeated reads return
					// different objects.
					RegisterredRolePermissionHistories histories = new RegisterredRolePermissionHistories(Root);
					histories.Init(this);

					return histories;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		 
		/// <summary>
		/// COM visible wrapper for direct access to referenced property RepositoryRolePermission
		/// </summary>
		[System.ComponentModel.Description("referenced id of repository role permission object")] 
		[System.Runtime.InteropServices.DispId(120)]
		public RepositoryRolePermission RepositoryRolePermission
		{
			get
			{ 
				try 
				{
					if (m_IDRepositoryRolePermission != System.Guid.Empty )
					{
						RepositoryRolePermissions RepositoryRolePermissions = Root.Factory.CreateRepositoryRolePermissions(null, this.IsReadOnly);
						// Loads a collection filtered to the single upper-cased ID, then picks the
						// member by Guid. For example, a stored id 3f2504e0-... is sent as
						// 3F2504E0-....
						RepositoryRolePermissions.Init(WC_PREFIX + "ID='" + m_IDRepositoryRolePermission.ToString().ToUpper() + "'");
						return RepositoryRolePermissions.ItemByGuid(m_IDRepositoryRolePermission); 
					}
					else 
					{
						// An unassigned reference throws instead of returning null. The catch
						// wraps it in COMTreeException.
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRolePermission");
					} 
				}
				catch (Exception e)  
				{ 
					throw new COMTreeException(e);
				}
			}
			set
			{ 
				// When CanChange returns false, the assignment is skipped and nothing is marked
				// changed.
				try  
				{ 
					// Check for changeable
					if (CanChange(true))
					{
						// Value to set valid All
						if (value != null)
						{
							// Check root
							if (Root == value.Root)
							{
								// The value must share this object's Root, because the getter
								// later resolves the stored Guid through this Root's factory.
								m_IDRepositoryRolePermission = value.Identification();
							}
							else
							{
								// error condition: Element is linked to a different Root 
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),  Root.CosID, value.Root.CosID);
							}
						}
						else
						{
							// Null is rejected, so this setter cannot unset the reference. Only
							// Clear, shown above, resets it to empty.
							throw new DWCoreEmptyArgumentException("RepositoryRolePermission");
						}

						// set object changed
						SetChanged();
					} 
				} 
				catch (Exception e) 
				{ 
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary>
		/// COM visible wrapper for direct access to referenced property RegisterredApplication
		/// </summary>
		[System.ComponentModel.Description("ID of referenced Registerred Application object")] 
		[System.Runtime.InteropServices.DispId(130)]
		public RegisterredApplication RegisterredApplication
		{
			get
			{ 
				try 
				{
					if (m_IDRegisterredApplication != System.Guid.Empty )
					{
						RegisterredApplications RegisterredApplications = Root.Factory.CreateRegisterredApplications(null, this.IsReadOnly);
						// Same filtered lookup as RepositoryRolePermission, keyed on the
						// upper-cased application ID.
						RegisterredApplications.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
						return RegisterredApplications.ItemByGuid(m_IDRegisterredApplication); 
					}
					else 
					{
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
					} 
				}
				catch (Exception e)  
				{ 
					throw new COMTreeException(e);
				}
			}
			set
			{ 
				try  
				{ 
					// Check for changeable
					if (CanChange(true))
					{
						// Value to set valid All
						if (value != null)
						{
							// Check root
							if (Root == value.Root)
							{
								m_IDRegisterredApplication = value.Identification();
							}
							else
							{
								// error condition: Element is linked to a different Root 
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),  Root.CosID, value.Root.CosID);
							}
						}
						else
						{
							throw new DWCoreEmptyArgumentException("RegisterredApplication");
						}

						// set object changed
						SetChanged();
					} 
				} 
				catch (Exception e) 
				{ 
					throw new COMTreeException(e);
				}
			}
		}

		#endregion

	}
}
