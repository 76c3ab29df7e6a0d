/*
 * Holds one role-to-setting value as a data object: a role ID, a setting ID and a nullable string
 * value, keyed by its own ID. RefreshMember fills the fields from a DataRow, and UpdateMember
 * writes them back into a row array by column name. Each public setter first calls OnAccess when
 * the root allows it, then assigns only if CanChange(true) passes, then calls SetChanged. Role and
 * Setting turn the stored IDs into objects, first from the root cache and otherwise through a
 * factory collection filtered on that ID.
 */
using System;
using System.Xml.XPath;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ReportingRoleSetting : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingRoleSetting";
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;
		#region Private Member Data
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDSetting;
		private string m_Value;
		#region MemberConstants
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		#endregion
		#endregion
		#region public Properties
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			}
		}
		public static string Property_IDSetting
		{
			get
			{
				return MEMBER_IDSETTING;
			}
		}
		public static string Property_Value
		{
			get
			{
				return MEMBER_VALUE;
			}
		}
		#endregion
		#region internal stuff
		/// <summary>
		/// Gives the same four column names that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDSETTING, MEMBER_VALUE } ;
		}
		#endregion
		#region Constructors
		protected internal ReportingRoleSetting( DataCollectionBase Parent, bool ReadOnly )
		: base( Parent, ReadOnly )
		{
		}
		#endregion
		#region Inherited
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

		protected internal override void Clear()
		{
			// m_ID is not reset here, so a cleared object keeps its identity.
			base.Clear();

			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember( DataRow dr )
		{
			// IDs are read through their string form, so the column may hold either a Guid or its
			// text.
			m_ID = dr[ MEMBER_ID ].ToString().ToGuid()  ;
			m_IDRole = dr[ MEMBER_IDROLE ].ToString().ToGuid()  ;
			m_IDSetting = dr[ MEMBER_IDSETTING ].ToString().ToGuid()  ;
			// A database NULL becomes a null Value; any other value must already be a string or
			// the cast throws.
			m_Value = dr[ MEMBER_VALUE ] is DBNull ? null : ( string ) dr[ MEMBER_VALUE ]  ;
		}
		protected override void UpdateMember( DataTable dt, ref object[] arr )
		{
			// Each value is placed at its column's index in dt, so the table's column order does
			// not matter.
			arr[ dt.Columns.IndexOf( MEMBER_ID ) ] = m_ID ;
			arr[ dt.Columns.IndexOf( MEMBER_IDROLE ) ] = m_IDRole ;
			arr[ dt.Columns.IndexOf( MEMBER_IDSETTING ) ] = m_IDSetting ;
			arr[ dt.Columns.IndexOf( MEMBER_VALUE ) ] = m_Value ;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			bool valid = IsValid ;
		}
		protected override void FreeUnchangedLazyProperties( bool recursive )
		{
		}
		/// <summary>
		/// Saves only an object that is valid and either checked out or new; in every other case it
		/// returns true without writing. It returns false only when Update fails, and no child
		/// collections are saved.
		/// </summary>
		internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
		{
			if ( IsValid ) 
				if ( IsCheckedout || IsNew ) 
					if ( ! Update( throwException ) ) 
						return false ;
			return true ;
		}
		#endregion
		#region Public Interface

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public ReportingRoleSettings Parent
		{
			get
			{
				OnAccess();
				return ( ReportingRoleSettings ) m_Parent;
			}
		}
		public ReportingRoleSettingHistories History
		{
			get
			{
				// Asks the factory for a new histories collection on every access, so callers
				// should keep the result rather than read this twice.
				ReportingRoleSettingHistories histories = Root().Factory.CreateReportingRoleSettingHistories( this.Root(), this  );
				return histories;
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
				if ( Root().AllowSetterToRefreshMember )
					OnAccess();
				if ( CanChange( true ) )
				{
					m_IDRole = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns null when no role is set. Otherwise a cached ReportingRole wins; if none is
		/// cached, it loads a collection with the condition ID='&lt;upper-case GUID&gt;' and
		/// indexes it by the same ID.
		/// </summary>
		public ReportingRole Role
		{
			get
			{
				OnAccess();
				if ( m_IDRole != Guid.Empty )
				{
					ITreeBase o = Root().Cache.GetObject( m_IDRole );
					if (o is ReportingRole)
						return (ReportingRole) o ;
					
					ReportingRoles Col = Root().Factory.CreateReportingRoles( null, IsReadOnly );
					Col.Init( WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
					return Col[ m_IDRole ] ;
				}
				else
					return null ;
			}
		}

		/// <summary>
		/// Unlike the other accessors, this neither calls OnAccess nor marks the object changed
		/// when set.
		/// </summary>
		public Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			internal set
			{
				m_IDSetting = value;
			}
		}


		/// <summary>
		/// Unlike Role, an empty setting ID throws EmptyMemberPropertyException instead of
		/// returning null.
		/// </summary>
		public Setting Setting
		{
			get
			{
				OnAccess();
				if ( m_IDSetting != Guid.Empty )
				{
					ITreeBase o = Root().Cache.GetObject( m_IDSetting );
					if (o is Setting)
						return (Setting) o ;
					
					Settings Col = Root().Factory.CreateSettings( null, IsReadOnly );
					Col.Init( WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'" );
					return Col[ m_IDSetting ] ;
				}
				else
					throw new EmptyMemberPropertyException( ObjectType(), this.Identification(), "Setting" ) ;			}
			set
			{
				if ( Root().AllowSetterToRefreshMember )
					OnAccess();
				if ( CanChange( true ) )
				{
					// A null setting, or one from another root, throws before SetChanged, and
					// m_IDSetting stays unchanged.
					if ( value != null )
					{
						if ( Root() == value.Root() )
							m_IDSetting = value.Identification() ;
						else
							throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID ) ;
					}
					else
						throw new DWCoreEmptyArgumentException("Setting" ) ;
					SetChanged();
				}
			}
		}
	

		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember )
					OnAccess();
				if ( CanChange( true ) )
				{
					m_Value = value;
					SetChanged();
				}
			}
		}

		#endregion
	}

	#region  ReportingRoleSetting Collection
	#endregion






}
