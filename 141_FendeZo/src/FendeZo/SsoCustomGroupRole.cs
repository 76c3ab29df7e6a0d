using System;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;

namespace FendeZo
{
	using AlnoLix.Tools;

	/// <summary>
	/// Links one SSO role to one authentication object group by storing both IDs. An empty Guid in
	/// either reference means that reference has not been set yet.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("23977650-d668-4f70-b05a-d02e6f2a71c5")]
	[System.ComponentModel.Description("Map of SSO role to authentication objects")] 
	public class SsoCustomGroupRole : DataObjectBase
	{
		#region Internal constants
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		internal const bool OBJECTGROUP_SSO = true;
		/// <summary>
		/// RefreshMember and UpdateMember look up columns by these names, so they must match the
		/// column names of the backing data table.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_IDROLE = "IDRole";
		#endregion
		 
		#region Private membervariables
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_IDCombAuthObj = System.Guid.Empty;
		private System.Guid m_IDRole = System.Guid.Empty;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent"></param>
		protected internal SsoCustomGroupRole(DataCollectionBase Parent, bool  ReadOnly)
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
			// Marks this type as an SSO member. RegisterredRolePermission returns false here.
			return true;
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
			// Only the two references are reset. m_ID is left alone, so the object keeps its
			// identity after a clear.
			base.Clear();
			m_IDCombAuthObj = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		/// <summary>
		/// Fill member datafields form data table
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read through its string form, so the row value must render as text
			// that DWConvertion.ToGuid accepts.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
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
		
			// Slots are found by column name, so the array follows the table's column order, not
			// the order of the constants. If a column is missing from dt, IndexOf gives -1 and the
			// write throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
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
		/// There are no child collections, so recursive is not used. The object writes itself only
		/// when it is checked out or new. An invalid object, or one with nothing pending, reports
		/// success.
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
				// An unset ID reads as 00000000-0000-0000-0000-000000000000, which is the text
				// RefreshCollections compares against.
				return m_ID.ToString();
			}
		}
		 
		/// <summary>
		/// Returns the parent object.
		/// </summary>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns the parent object.")] 
		[System.Runtime.InteropServices.DispId(50001)]
		public SsoCustomGroupRoles Parent
		{
			get
			{
				OnAccess();

				return (SsoCustomGroupRoles) m_Parent; 
			}
		} 

		[System.Runtime.InteropServices.DispId(50002)]
		[System.ComponentModel.Description("return the SsoCustomGroupRoleHistories collection")]
		public SsoCustomGroupRoleHistories History
		{
			get
			{
				try
				{
					// A new history collection is built on every read, so two reads return two
					// separate objects.
					SsoCustomGroupRoleHistories histories = new SsoCustomGroupRoleHistories(Root);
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
		/// COM visible wrapper for direct access to referenced property SsoCustomGroup
		/// </summary>
		[System.ComponentModel.Description("Referenced ID of the authentication objects")] 
		[System.Runtime.InteropServices.DispId(110)]
		public SsoCustomGroup SsoCustomGroup
		{
			get
			{ 
				try 
				{
					if (m_IDCombAuthObj != System.Guid.Empty )
					{
						SsoCustomGroups SsoCustomGroups = Root.Factory.CreateSsoCustomGroups(null, this.IsReadOnly);
						// Loads a collection filtered to this single ID and then takes the item by
						// Guid. Guid.ToString is lower-case, so an ID such as 3f2504e0-... is sent
						// as 3F2504E0-....
						SsoCustomGroups.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
						return SsoCustomGroups.ItemByGuid(m_IDCombAuthObj); 
					}
					else 
					{
						// An unset reference is an error rather than null. The catch below wraps
						// it in COMTreeException, as it does every other failure.
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomGroup");
					} 
				}
				catch (Exception e)  
				{ 
					throw new COMTreeException(e);
				}
			}
			set
			{ 
				// If CanChange returns false, nothing is stored and SetChanged is not called.
				// SetChanged runs only after a value has been accepted.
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
								// Only objects from the same Root are accepted, because the getter
								// resolves the stored Guid through this Root's factory.
								m_IDCombAuthObj = value.Identification();
							}
							else
							{
								// error condition: Element is linked to a different Root 
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),  Root.CosID, value.Root.CosID);
							}
						}
						else
						{
							// Null is refused, so this setter cannot clear the reference. Clear is
							// the only path shown that resets it to an empty Guid.
							throw new DWCoreEmptyArgumentException("SsoCustomGroup");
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
		/// COM visible wrapper for direct access to referenced property SsoRole
		/// </summary>
		[System.ComponentModel.Description("Referenced ID of the role")] 
		[System.Runtime.InteropServices.DispId(120)]
		public SsoRole SsoRole
		{
			get
			{ 
				try 
				{
					if (m_IDRole != System.Guid.Empty )
					{
						SsoRoles SsoRoles = Root.Factory.CreateSsoRoles(null, this.IsReadOnly);
						// Same filtered lookup as SsoCustomGroup, using the upper-case role ID.
						SsoRoles.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						return SsoRoles.ItemByGuid(m_IDRole); 
					}
					else 
					{
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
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
								m_IDRole = value.Identification();
							}
							else
							{
								// error condition: Element is linked to a different Root 
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),  Root.CosID, value.Root.CosID);
							}
						}
						else
						{
							throw new DWCoreEmptyArgumentException("SsoRole");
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
