/*
 * Maps one project or model role to one permission. It keeps its own ID and two Guid references,
 * read from a DataRow in RefreshMember and written back into a row array in UpdateMember. The
 * ProjectRole and Permission getters turn each stored Guid into an object on every read, through a
 * filtered collection built by Root.Factory. Their setters only store the target's Guid and mark
 * the object changed. A child ProjectRegisterredRolePermissions collection is built on first read
 * and cached; RefreshCollections invalidates it, Clear drops it, and UpdateWithChildCollections
 * saves it after the object itself.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;

using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Data object representing the map Permission-ProjectRole.
	/// </summary>
	[Guid("d6f4230b-5aee-4fc6-b446-97741ad02ea8")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("Map of project/model role to permission")]
	[ComVisible(true)]
	public class ProjectRolePermission : DataObjectBase
	{
		/// <summary>
		/// ObjectType and the static ObjectName both return this value, so instance and type report
		/// the same name.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>
		/// These column names are used both when reading a row and when writing one, so they must
		/// match the table's columns.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		
		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDPermission;
		
		/// <summary>
		/// Stays null until the ProjectRegisterredRolePermissions getter first runs with a
		/// non-empty ID.
		/// </summary>
		private ProjectRegisterredRolePermissions m_RegisterredRolePermissions;
		
		protected internal ProjectRolePermission( DataCollectionBase Parent, bool ReadOnly )
			: base( Parent, ReadOnly )
		{
		}

		#region Collection Overrides

		[ComVisible( false )]
		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( System.Guid ID )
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

		[ComVisible( false )]
		public override string IdentificationName()
		{
			// The mapping has no name, so an empty string is returned and MakeNameUnique returns
			// false.
			return string.Empty;
		}

		[ComVisible( false )]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible( false )]
		public static string ObjectName()
		{
			return ProjectRolePermission.OBJECT_TYPE;
		}

		#endregion

		#region Internals

		/// <summary>
		/// Invalidate all listed child collections which will be refreshed on next access
		/// </summary>
		protected override void RefreshCollections()
		{
			// An object without an identity yet has no child collection keyed to it, so there is
			// nothing to invalidate.
			if( ID == Guid.Empty.ToString() )
				return;
			
			// A collection never built needs no refresh, because the next access builds it fresh.
			if( m_RegisterredRolePermissions != null ) m_RegisterredRolePermissions.ForceRefresh();
		}

		#endregion
		#region Overrides

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			
			// The references and cached child collection are reset here; m_ID is not touched by
			// this override.
			m_IDRole = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;
			
			m_RegisterredRolePermissions = null;
		}
		
		internal override void RefreshMember( DataRow dr )
		{
			// Each column is converted through its string form into a Guid.
			m_ID = DWConvertion.ToGuid( dr[ ProjectRolePermission.MEMBER_ID ].ToString() );
			m_IDRole = DWConvertion.ToGuid( dr[ ProjectRolePermission.MEMBER_IDROLE ].ToString() );
			m_IDPermission = DWConvertion.ToGuid( dr[ ProjectRolePermission.MEMBER_IDPERMISSION ].ToString() );
		}

		protected override void UpdateMember( DataTable dt, ref object[] arr )
		{
			// Lazy properties are loaded before the row is filled.
			if( ! LazyLoaded() )
				LoadLazyProperties( true );
			
			// Positions are found by column name, so the order of the columns in dt does not
			// matter.
			arr[ dt.Columns.IndexOf( ProjectRolePermission.MEMBER_ID ) ] = m_ID;
			arr[ dt.Columns.IndexOf( ProjectRolePermission.MEMBER_IDROLE ) ] = m_IDRole;
			arr[ dt.Columns.IndexOf( ProjectRolePermission.MEMBER_IDPERMISSION ) ] = m_IDPermission;
		}

		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			if( ! this.IsValid )
				return;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object saves nothing and still reports true.
			if( this.IsValid )
			{
				// The object itself is written only when it is checked out or new; otherwise only
				// its children are saved.
				if ( this.IsCheckedout || this.IsNew )
				{
					if ( ! this.Update( throwException ) )
						return false;
				}
				
				// The children are saved only if the collection was built, and the first failure
				// returns false at once.
				if ( m_RegisterredRolePermissions != null )
				{
					if ( ! m_RegisterredRolePermissions.UpdateChilds( recursive, throwException ) )
						return false;
				}
			}

			return true;
		}

		#endregion
		#region Properties

		// note that changing data requires the object to be checked out before
		
		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		public string ID
		{
			[DispId( 50000 )]
			[Description( "read-only ID of the data object" )]
			get
			{
				return m_ID.ToString();
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		public ProjectRolePermissions Parent
		{
			[DispId( 50001 )]
			[Description( "Returns the parent object." )]
			get
			{
				// OnAccess runs before the parent is returned, and the cast expects a
				// ProjectRolePermissions parent.
				OnAccess();
				return (ProjectRolePermissions)m_Parent;
			}
		}

		/// <summary>
		/// return the ProjectRolePermissionHistories collection
		/// </summary>
		public ProjectRolePermissionHistories History
		{
			[DispId( 50002 )]
			[Description( "return the ProjectRolePermissionHistories collection" )]
			get
			{
				try
				{
					// A new history collection is built on every read and is not cached.
					ProjectRolePermissionHistories objret = new ProjectRolePermissionHistories( Root );
					objret.Init( this );
					return objret;
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
		}

		/// <summary>
		/// Referenced ID of the application or model role
		/// </summary>
		public ProjectRole ProjectRole
		{
			[DispId( 110 )]
			[Description( "Referenced ID of the application or model role" )]
			get
			{
				try
				{
					// An unset reference throws EmptyMemberPropertyException, which the catch
					// below wraps in COMTreeException.
					if( m_IDRole != System.Guid.Empty )
					{
						ProjectRoles objParent = Root.Factory.CreateProjectRoles( null, IsReadOnly );
						// For a role Guid ab12…, the filter is WC_PREFIX followed by ID='AB12…',
						// so the Guid text is matched in upper case.
						objParent.Init( WC_PREFIX + MEMBER_ID + "='" + m_IDRole.ToString().ToUpper() + "'" );
						return objParent.ItemByGuid( m_IDRole );
					}
					else
						throw new EmptyMemberPropertyException( ObjectType(), Identification(), "ProjectRole" );
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
			set
			{
				try
				{
					// The reference is changed only when CanChange(true) returns true.
					if( CanChange( true ) )
					{
						if( value != null )
						{
							// A role from a different Root is rejected, and both CosIDs go into
							// the exception.
							if( Root == value.Root )
								m_IDRole = value.Identification();
							else
								throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID );
						}
						else
							throw new DWCoreEmptyArgumentException( "ProjectRole" );
						
						// SetChanged is reached only after a successful assignment, because the
						// other branches throw.
						SetChanged();
					}
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
		}

		/// <summary>
		/// Referenced ID of the permission
		/// </summary>
		public Permission Permission
		{
			[DispId( 120 )]
			[Description( "Referenced ID of the permission" )]
			get
			{
				try
				{
					if( m_IDPermission != System.Guid.Empty )
					{
						// The permission is resolved the same way as ProjectRole: a collection
						// filtered on its ID, then ItemByGuid.
						Permissions objParent = Root.Factory.CreatePermissions( null, IsReadOnly );
						objParent.Init( WC_PREFIX + MEMBER_ID + "='" + m_IDPermission.ToString().ToUpper() + "'" );
						return objParent.ItemByGuid( m_IDPermission );
					}
					else
						throw new EmptyMemberPropertyException( ObjectType(), Identification(), "Permission" );
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
			set
			{
				try
				{
					if( CanChange( true ) )
					{
						if( value != null )
						{
							// A permission from another Root is rejected, as in the ProjectRole
							// setter.
							if( Root == value.Root )
								m_IDPermission = value.Identification();
							else
								throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID );
						}
						else
							throw new DWCoreEmptyArgumentException( "Permission" );
						
						SetChanged();
					}
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
		}

		/// <summary>
		/// Returns the main ProjectRegisterredRolePermissions collection.
		/// </summary>
		public ProjectRegisterredRolePermissions ProjectRegisterredRolePermissions
		{
			[Description( "Returns the main ProjectRegisterredRolePermissions collection." )]
			[DispId( 118300 )]
			get
			{
				try
				{
					// The collection is built once and reused; while the ID is empty, null is
					// returned.
					if( m_RegisterredRolePermissions == null && Identification() != System.Guid.Empty )
					{
						m_RegisterredRolePermissions = Root.Factory.CreateProjectRegisterredRolePermissions( this, IsReadOnly );
						// Children are selected by their IDRolePerm column matching this object's
						// ID in upper case.
						m_RegisterredRolePermissions.Init( WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'" );
					}
					return m_RegisterredRolePermissions;
				}
				catch( Exception e )
				{
					throw new COMTreeException( e );
				}
			}
		}

		#endregion
	}
}
