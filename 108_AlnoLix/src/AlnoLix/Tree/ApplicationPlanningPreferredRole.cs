/*
 * Represents one link between an application planning, an authorization object and a role, holding
 * those three foreign keys as Guids beside its own ID. Rows are read through RefreshMember and
 * written back through UpdateMember, and DataMembers lists the same four columns. Each navigation
 * property resolves its key from the root's cache first and otherwise queries a collection
 * filtered on that ID. The setters store only the target's id and mark the object changed. There
 * are no child collections or lazy properties to load.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Collections.Specialized;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Domain Class for ApplicationPlanningPreferredRole Object
	/// </summary>
	public class ApplicationPlanningPreferredRole : DataObjectBase
	{
		#region declarations

		internal const string CLASSNAME					= "ApplicationPlanningPreferredRole";
		/// <summary>
		/// Returned by both ObjectType and the static ObjectName, so the type string is available
		/// with or without an instance.
		/// </summary>
		internal const string OBJECT_TYPE				= "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO				= false;

		// Member Names
		internal const string MEMBER_ID					= "ID";
		internal const string MEMBER_IDPROJECTORMODEL	= "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDROLE				= "IDRole";

		#endregion declarations

		#region constructor

		protected internal ApplicationPlanningPreferredRole( DataCollectionBase<ApplicationPlanningPreferredRole> Parent, bool ReadOnly )
			: base( Parent, ReadOnly )
		{
		}

		#endregion constructor

		#region public properties
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		public static string Property_IDRole
		{
			get { return MEMBER_IDROLE; }
		}
		#endregion

		//- Private variables section ------------------------------------
		private ObjectId _id;

		private Guid		m_ID;
		private Guid		m_IDProjectOrModel;
		private Guid		m_IDAuthorizationObject;
		private Guid		m_IDRole;


		#region structure Abstract Overrides


		/// <summary>
		/// Must name the same four columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection retStrings = new StringCollection();
			retStrings.Add( MEMBER_ID );
			retStrings.Add( MEMBER_IDPROJECTORMODEL );
			retStrings.Add( MEMBER_IDAUTHORIZATIONOBJECT );
			retStrings.Add( MEMBER_IDROLE );
			return retStrings;
		}

		#endregion

		#region tools

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( Guid ID )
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

		public override string IdentificationName()
		{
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

		#endregion


		#region itreeNode Members

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear() // of DataObjectBase
		{
			// The base is cleared first, then the three foreign keys are reset to Guid.Empty,
			// which the navigation getters treat as unset. This override leaves m_ID alone.
			base.Clear();
			m_IDProjectOrModel = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDRole = Guid.Empty;
		}

		#endregion itreenodefixedmembers

		#region interface IReference
		/// <summary>
		/// Returs a value indicating where or not an object supports lazy loading
		/// </summary>
		/// <returns></returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion
		#region itreenode Members


		#region db
		internal override void RefreshMember( DataRow dr )
		{
			// Each column is read as text and converted to a Guid by DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
			m_IDProjectOrModel = DWConvertion.ToGuid( dr[MEMBER_IDPROJECTORMODEL].ToString() );
			m_IDAuthorizationObject = DWConvertion.ToGuid( dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString() );
			m_IDRole = DWConvertion.ToGuid( dr[MEMBER_IDROLE].ToString() );
		}

		protected override void UpdateMember( DataTable dt, ref object[] arr )
		{
			// Each value is placed by the column index looked up by name, so the table's column
			// order does not matter. A table lacking one of these columns gives IndexOf -1, and
			// the write throws.
			arr[dt.Columns.IndexOf( MEMBER_ID )] = m_ID;
			arr[dt.Columns.IndexOf( MEMBER_IDPROJECTORMODEL )] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf( MEMBER_IDAUTHORIZATIONOBJECT )] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf( MEMBER_IDROLE )] = m_IDRole;
		}

		protected override void UpdateMemberFinished()
		{
		}
		#endregion db

		#region lazyloading
		protected override void LoadLazy( DataRow dr, bool refresh )
		{
		}
		protected override void FreeUnchangedLazyProperties( bool recursive )
		{
		}
		#endregion

		#region Update

		internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
		{
			// Only a valid object that is new or checked out is saved. Every other case reports
			// success, and false comes only from a failed Update.
			if ( IsValid )
			{
				if ( IsCheckedout || IsNew )
				{
					if ( !Update( throwException ) )
					{
						return false;
					}
				}
			}

			return true;
		}

		#endregion



		#endregion itreenode Members

		#region properties

		public Guid ID
		{
			get { return m_ID; }
		}

		public ObjectId Oid
		{
			// Created on the first read and cached, so later reads return the same instance.
			get { return _id ?? ( _id = new ObjectId( m_ID ) ); }
		}

		public ApplicationPlanningPreferredRoleHistories History
		{
			get
			{
				// Each read asks the factory for a new histories object for this role; nothing is
				// kept in a field.
				ApplicationPlanningPreferredRoleHistories histories = Root().Factory.CreateApplicationPlanningPreferredRoleHistories( Root(), this );
				return histories;
			}
		}

		public Guid ApplicationPlanningID
		{
			get { return m_IDProjectOrModel; }
			// The internal setter writes the key directly, with no CanChange check, no root check
			// and no SetChanged.
			internal set { m_IDProjectOrModel = value; }
		}

		public ApplicationPlanning ApplicationPlanning
		{
			get
			{
				// An empty key throws EmptyMemberPropertyException instead of returning null.
				if ( m_IDProjectOrModel != Guid.Empty )
				{
					// The cache is tried first. On a miss, or when the cached object is of another
					// type, a fresh collection is initialised with a where clause on the
					// upper-cased ID and then indexed by the Guid.
					ITreeBase cached = Root().Cache.GetObject( m_IDProjectOrModel );
					if ( cached is ApplicationPlanning )
					{
						return ( ApplicationPlanning ) cached;
					}
					ApplicationPlannings plannings = Root().Factory.CreateApplicationPlannings( null, IsReadOnly );
					plannings.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'" );
					return plannings[m_IDProjectOrModel];
				}
				throw new EmptyMemberPropertyException( ObjectType(), Identification(), "ApplicationPlanning" );
			}
			set
			{
				// OnAccess runs only when the root allows setters to refresh the member.
				if ( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				// When CanChange is false the assignment is silently ignored. Otherwise null and
				// an object from another root are rejected, and only the target's id is stored.
				if ( CanChange( true ) )
				{
					if ( value == null )
					{
						throw new DWCoreEmptyArgumentException( "ApplicationPlanning" );
					}
					if ( Root() != value.Root() )
					{
						throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID );
					}
					m_IDProjectOrModel = value.Identification();
					SetChanged();
				}
			}
		}

		public Guid AuthorizationObjectID
		{
			get { return m_IDAuthorizationObject; }
			internal set { m_IDAuthorizationObject = value; }
		}

		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if ( m_IDAuthorizationObject != Guid.Empty )
				{
					// Lookup order is the same as for ApplicationPlanning: cache hit first, then a
					// query filtered on the upper-cased key.
					ITreeBase cached = Root().Cache.GetObject( m_IDAuthorizationObject );
					if ( cached is AuthorizationObject )
					{
						return ( AuthorizationObject ) cached;
					}
					AuthorizationObjects authorizationObjects = Root().Factory.CreateAuthorizationObjects( null, IsReadOnly );
					authorizationObjects.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'" );
					return authorizationObjects[m_IDAuthorizationObject];
				}
				throw new EmptyMemberPropertyException( ObjectType(), Identification(), "AuthorizationObject" );
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				// The same guards as the ApplicationPlanning setter run before the key is replaced
				// and the object is marked changed.
				if ( CanChange( true ) )
				{
					if ( value == null )
					{
						throw new DWCoreEmptyArgumentException( "AuthorizationObject" );
					}
					if ( Root() != value.Root() )
					{
						throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID );
					}
					m_IDAuthorizationObject = value.Identification();
					SetChanged();
				}
			}
		}

		public Guid ApplicationPlanningRoleID
		{
			get { return m_IDRole; }
			internal set { m_IDRole = value; }
		}

		public ApplicationPlanningRole ApplicationPlanningRole
		{
			get
			{
				if ( m_IDRole != Guid.Empty )
				{
					// A cache hit of the right type returns at once; otherwise a roles collection
					// filtered by this key is indexed by it.
					ITreeBase cached = Root().Cache.GetObject( m_IDRole );
					if ( cached is ApplicationPlanningRole )
					{
						return ( ApplicationPlanningRole ) cached;
					}
					ApplicationPlanningRoles roles = Root().Factory.CreateApplicationPlanningRoles( null, IsReadOnly );
					roles.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
					return roles[m_IDRole];
				}
				throw new EmptyMemberPropertyException( ObjectType(), Identification(), "ApplicationPlanningRole" );
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange( true ) )
				{
					if ( value == null )
					{
						throw new DWCoreEmptyArgumentException( "ApplicationPlanningRole" );
					}
					if ( Root() != value.Root() )
					{
						throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID );
					}
					m_IDRole = value.Identification();
					SetChanged();
				}
			}
		}

		#endregion properties

	}
}
