using System;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System.Data;
using System.Security;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a(n) ProjectVariableRoleValue object.
	/// </summary>
	public class ProjectVariableRoleValue : DataObjectBase 
	{
		internal const string CLASSNAME = "ProjectVariableRoleValue";
 
		internal const string OBJECT_TYPE = "ProjectVariableRoleValue";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTVARIABLE = "IDProjectVariable";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_CONTENT = "Content";

		private Guid		m_ID;  
		private Guid		m_IDProjectVariable;  
		private Guid		m_IDRole;  
		private string		m_Content;  
		/// <summary>
		/// m_Lazy_Content means m_Content holds a loaded or assigned value. m_Changed_Content means
		/// it was assigned and not yet written.
		/// </summary>
		private bool		m_Lazy_Content = false; 
		private bool		m_Changed_Content = false; 

		/// <summary> ID </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary> IDProjectVariable </summary>
		public static string Property_IDProjectVariable
		{
			get
			{
				return MEMBER_IDPROJECTVARIABLE;
			}
		}

		/// <summary> IDRole </summary>
		public static string Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			}
		}

		/// <summary> Content </summary>
		public static string Property_Content
		{
			get
			{
				return MEMBER_CONTENT;
			}
		}
 
		internal override StringCollection DataMembers()
		{
			return new StringCollection{
				MEMBER_ID,
				MEMBER_IDPROJECTVARIABLE,
				MEMBER_IDROLE,
				MEMBER_CONTENT};
		}

		/// <summary>
		/// The standard constructor.
		/// </summary>
		protected internal ProjectVariableRoleValue( DataCollectionBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}

		/// <summary>
		/// Returns the GUID identification of this object.
		/// </summary>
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

		/// <summary>
		/// Accesses the object identity (not identification) name. This identity name does not have to be unique, for most objects it is best not to be.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}

		/// <summary>
		///  Returns the name of the Type of this class e.g. ProjectVariableRoleValue
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the DataType of this object.
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// This function is used to refresh "collection" classes in the data object (such as arrays).
		/// </summary>
		protected override void RefreshCollections()
		{
			if( ID != System.Guid.Empty )
			{
				return;
			}
		}

		/// <summary>
		/// If any name of any object is supposed to be unique, this method enforces so.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Initializes all members.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectVariable = Guid.Empty;
			m_IDRole = Guid.Empty;
			m_Content = null;
		}

		// the following routines manage the refreshing of data from the server

		internal override bool SupportLazyLoading()
		{
			return true;
		}
  
		internal override void RefreshMember( DataRow dr )
		{
			m_ID = DWConvertion.ToGuid( dr[ MEMBER_ID ].ToString() );
			m_IDProjectVariable = DWConvertion.ToGuid( dr[ MEMBER_IDPROJECTVARIABLE ].ToString() );
			// Content is not read here but in LoadLazy. A NULL role becomes Guid.Empty, which
			// marks the default value (see IsDefault).
			if( !((dr[ MEMBER_IDROLE ]) is DBNull) )
				m_IDRole = DWConvertion.ToGuid( dr[ MEMBER_IDROLE ].ToString() );
			else
				m_IDRole = System.Guid.Empty;
		}
  
		protected override void UpdateMember( DataTable dt, ref object[] arr )
		{
			// Content is loaded before the row is written; otherwise an unloaded, null m_Content
			// would be written and clear the stored content.
			if( !LazyLoaded() )
			{
				LoadLazyProperties( true );
			}
			arr[ dt.Columns.IndexOf( MEMBER_ID ) ] = m_ID; 
			arr[ dt.Columns.IndexOf( MEMBER_IDPROJECTVARIABLE ) ] = m_IDProjectVariable; 
			// Guid.Empty is stored as NULL, the reverse of RefreshMember, so a default value
			// round-trips.
			if( m_IDRole == System.Guid.Empty )
				arr[ dt.Columns.IndexOf( MEMBER_IDROLE ) ] = DBNull.Value; 
			else
				arr[ dt.Columns.IndexOf( MEMBER_IDROLE ) ] = m_IDRole; 
			arr[ dt.Columns.IndexOf( MEMBER_CONTENT ) ] = m_Content; 
		}

		/// <summary>
		/// This routine is called when the database update has completed. The idea is that you mark variables as "unchanged" in order to
		/// spare further updates of unchanged variables.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// After a write the content counts as unchanged, so it may be freed and reloaded
			// later.
			m_Changed_Content = false;
		}
  
		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			// Invalid objects load nothing and keep their current content.
			if( IsValid == false )
			{
				return;
			}
			// Content loads when it was never loaded, or when a refresh is requested. A refresh
			// also replaces any unsaved local content and clears its changed flag.
			if( !m_Lazy_Content || (m_Lazy_Content && refresh != false ))
			{
				if( !((dr[ MEMBER_CONTENT ]) is DBNull ) )
					m_Content = (String)dr[ MEMBER_CONTENT ];
				else
					m_Content = null;
				m_Lazy_Content = true;
				m_Changed_Content = false;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only loaded, unchanged content is dropped. Edited content stays until
			// UpdateMemberFinished clears the flag after a write.
			if( m_Lazy_Content && !m_Changed_Content )
			{
				m_Lazy_Content = false;
				m_Content = null;
			}
		}


		// member functions

		/// <summary>
		/// Recursively updates any modified child collection classes. Do not call this method in a loop, 
		/// because it updates ALL child collection classes, not just one at a time.
		/// You should never have to use this method, because it is automatically invoked and is well-tested and reliable.
		/// </summary>
		internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
		{
			if( IsValid == false )
			{
				return true;
			}
			// This type has no child collections to walk. Only the object itself is written, and
			// only when checked out or new. An invalid object counts as success.
			if( IsCheckedout || IsNew )
			{
				if( !Update( throwException ) )
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Access method for the Identification property
		/// The identification must be a member variable that exists in all databases and is a GUID.
		/// Examples : in my_app_core "MyID", in my_app "MyRefID" and in my_app_ext "MyRefTypeID", all of GUID datatype.
		/// </summary>
		public System.Guid ID
		{
			get 
			{ 
				return m_ID;
			}
		}

		/// <summary>
		/// Returns a reference of the daddy collection that this object is a member of.
		/// </summary>
		public ProjectVariableRoleValues Parent
		{
			get
			{
				OnAccess();
				return (ProjectVariableRoleValues)m_Parent;
			}
		}

		/// <summary>
		/// Standard method that returns a reference to the collection of Change History.
		/// If the reference of the collection is null, the query for the collection has returned no elements.
		/// </summary>
		public ProjectVariableRoleValueHistories History
		{
			get
			{
				// A new histories collection is created on each read, so hold the reference when
				// reading it more than once.
				ProjectVariableRoleValueHistories ret = Root().Factory.CreateProjectVariableRoleValueHistories( Root(), this );
				return ret;
			}
		}

		/// <summary> Gets /Sets the IDProjectVariable property of the ProjectVariableRoleValue object. </summary>
        /// <value>The ProjectVariableID value.</value>
		public System.Guid ProjectVariableID
		{
			get 
			{
				return m_IDProjectVariable;
			}
            internal set 
			{
				m_IDProjectVariable = value;
			}
		}

		/// <summary> Gets /Sets the ProjectVariable object referenced by the property IDProjectVariable. </summary>
        /// <value>The ProjectVariable value.</value>
		public ProjectVariable ProjectVariable
		{
			get 
			{
				// A project variable is required: an empty ID throws, whereas the role properties
				// return null. The cache is tried first. Otherwise a one-row collection filtered
				// on the uppercase ID is loaded, and a missing row gives null or throws per
				// IndexerThrowsException.
				if( m_IDProjectVariable != System.Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject( m_IDProjectVariable );
					if( obj is ProjectVariable )	
					{
						return ( ProjectVariable ) obj;
					}
					else
					{
						// not in cache.
						ProjectVariables parent = Root().Factory.CreateProjectVariables( null, IsReadOnly );
						parent.Init( WC_PREFIX + "ID='" + m_IDProjectVariable.ToString().ToUpper() + "'" );
						return parent[ m_IDProjectVariable ];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException( ObjectType(), Identification(), "ProjectVariable" );
				}
			}
			set 
			{
				// The member is refreshed before the change only if the root allows setters to do
				// so.
				if( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if( CanChange( true ) )
				{
					if( value != null )
					{
						if( this.Root() == value.Root() )
						{
							m_IDProjectVariable = value.Identification();
						}
						else
						{
							// A variable from another root is rejected, whereas the role setters
							// clear the role instead.
							throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID );
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException( "ProjectVariable" );
					}
					SetChanged();
				}
			}
		}

		/// <summary> Gets /Sets the IDProjectOrModelRole property of the ProjectVariableRoleValue object. </summary>
        /// <value>The ProjectOrModelRoleID value.</value>
		public System.Guid ProjectOrModelRoleID
		{
			get 
			{
				return m_IDRole;
			}
            internal set 
			{
				m_IDRole = value;
			}
		}

		/// <summary> Gets /Sets the ProjectOrModelRole object referenced by the property IDProjectOrModelRole. </summary>
        /// <value>The ProjectOrModelRole value.</value>
		public ReportingRole ProjectOrModelRole
		{
			get 
			{
				if( m_IDRole != System.Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject( m_IDRole );
					if( obj is ReportingRole )	
					{
						return ( ReportingRole ) obj;
					}
					else
					{
						// not in cache.
						ReportingRoles parent = Root().Factory.CreateReportingRoles( null, IsReadOnly );
						parent.Init( WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
						return parent[ m_IDRole ];
					}
				}
				else
				{
					return null;
				}
			}
			set 
			{
				if( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if( CanChange( true ) )
				{
					if( value != null )
					{
						if( this.Root() == value.Root() )
						{
							m_IDRole = value.Identification();
						}
						else
						{
							// A role from another root clears the role, which makes this the
							// default value.
							m_IDRole = System.Guid.Empty;
						}
					}
					else
					{
						m_IDRole = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary> Gets /Sets the Content property of the ProjectVariableRoleValue object. </summary>
        /// <value>The Content value.</value>
		public string Content
		{
			get 
			{
				OnAccess();
				// The first read loads content, unless it is already loaded or was assigned.
				if( !m_Lazy_Content && !LazyLoaded() ) 
				{
					LoadLazyProperties( true );
				}
				return m_Content;
			}
			set 
			{
				if( Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if( CanChange( true ) )
				{
					m_Content = value;
					// The value is marked loaded so a later read does not reload over it, and
					// changed so it is not freed before it is written.
					m_Lazy_Content = true;
					m_Changed_Content = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Gets the IsDefault property of this ProjectVariableRoleValue object. This property is true is member IDRole is Guid.Empty. 
		/// </summary>
        public bool IsDefault
        {
            get
			{
				return m_IDRole == System.Guid.Empty;
			}
		}
		
		/// <summary>
		/// Gets /Sets the associated Project Role object (in case of a Project Variable).
		/// </summary>
		public ProjectRole ProjectRole
		{
			get
			{
				if( m_IDRole != System.Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject( m_IDRole );
					// ProjectOrModelRole and this property read the same m_IDRole; the cached
					// object's type decides which one returns it.
					if( obj is ProjectRole )	
					{
						return ( ProjectRole ) obj;
					}
					else
					{
						// not in cache.
						ProjectRoles parent = Root().Factory.CreateProjectRoles( null, IsReadOnly );
						parent.Init( WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
						// The role ID can belong to a role of another type. An empty result
						// returns null without reaching the indexer, so IndexerThrowsException
						// does not apply.
						if ( parent.Count > 0 )
							return parent[ m_IDRole ];
					}
				}
				return null;
			}
			set
			{
				if( CanChange( true ) )
				{
					if( value != null )
					{
						if( this.Root() == value.Root() )
						{
							m_IDRole = value.Identification();
						}
						else
						{
							m_IDRole = System.Guid.Empty;
						}
					}
					else
					{
						m_IDRole = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
	}
}
