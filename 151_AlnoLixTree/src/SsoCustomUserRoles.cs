/*
 * Holds the SsoCustomUserRole members of one parent, which is either a custom SSO user or a role,
 * keyed by Guid. CreateMember builds members from database rows through the root factory. Add
 * creates new members marked Inserted and links them to the parent. The key lookup and enumeration
 * first call CheckTimeStamp and OnAccess, and the position lookup gets the same checks by walking
 * the typed enumerator.
 */
using System;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>The collection of AlnoLix.Tree.SsoCustomUserRole: the roles of a custom SSO user, or the custom users of a role
	/// (database table "SsoRoleAuthenticationObj").</summary>
	public class SsoCustomUserRoles : AlnoLix.Tree.DataCollectionBase
	{
		protected internal SsoCustomUserRoles( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}

		public SsoCustomUserRole this[ Guid key ]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				System.Object o = m_diction[ key ];
				// A missing key returns null, unless the root is set to throw; the exception then
				// names the object type and the key.
				if( o == null && Root().IndexerThrowsException )
				  throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key );
				return ( SsoCustomUserRole ) o;
			}
		}

		public SsoCustomUserRole this[ int Index ]
		{
			get
			{
				// Walks the members in enumeration order, so Index 2 returns the third member; a
				// negative or too large index returns null.
				int i = -1;
				foreach( SsoCustomUserRole o in this )
				{
					i++;
					if( i == Index )
						return o;
				}
				return null;
			}
		}

		public SsoCustomUserRoles.SsoCustomUserRolesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomUserRoles.SsoCustomUserRolesEnumerator( base.GetEnumerator() );
		}

		public class SsoCustomUserRolesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public SsoCustomUserRolesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomUserRole Current
			{
				// The base enumerator yields DictionaryEntry pairs, so the member is the pair's
				// Value.
				get { return ( SsoCustomUserRole ) ( ( DictionaryEntry ) baseEnumerator.Current ).Value; }
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		public override string ObjectType()
		{
			return SsoCustomUserRole.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return SsoCustomUserRole.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal DataObjectBase Parent
		{
			get { return m_Parent; }
		}

		protected internal override DataObjectBase CreateMember( System.Data.DataRow dr )
		{
			Guid ID = new Guid( dr[ IdentificationColumn() ].ToString() );
			SsoCustomUserRole ret = Root().Factory.CreateSsoCustomUserRole( ID, this, IsReadOnly );
			// Row data is applied only to a member that is not yet valid and not checked out, so a
			// loaded or checked-out member keeps its current state.
			if( ret != null && !ret.IsValid && !ret.IsCheckedout )
			{
				ret.Refresh( dr );
			}
			// Any failure while reading StampStatus or initializing is ignored, and the member is
			// still returned.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = ( AlnoLix.ServerAPI.Database.EObjectStatus ) Convert.ToInt32( dr[ "StampStatus" ] );
				ret.InitStatus( status, false );
				ret.PostInitialize();
			}
			catch( Exception )
			{ }
			return ret;
		}

		public SsoCustomUserRole Add()
		{
			return Add( Guid.NewGuid() );
		}

		public SsoCustomUserRole Add( Guid id )
		{
			OnAccess();
			if( IsReadOnly )
				throw new CollectionIsReadOnlyException( ObjectType() );
			SsoCustomUserRole ret = Root().Factory.CreateSsoCustomUserRole( id, this, IsReadOnly );
			if( ret != null )
			{
				ret.InitStatus( AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true );
				// The new member is linked to whichever parent type owns this collection, which is
				// why MultipleParentType returns true.
				if( m_Parent is SsoCustomUser )
					ret.SsoCustomUser = ( SsoCustomUser ) m_Parent;
				if( m_Parent is SsoRole )
					ret.SsoRole = ( SsoRole ) m_Parent;
				ret.PostInitialize();
				AddMemberToCollection( ret );
			}
			return ret;
		}
	}
}
