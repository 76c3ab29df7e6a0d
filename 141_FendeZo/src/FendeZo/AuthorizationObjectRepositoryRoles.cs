/*
 * Defines the COM-exposed collection of AuthorizationObjectRepositoryRole members, stored by Guid
 * in the base collection. The base calls CreateMember once per DataRow to build members.
 * ItemByGuid and Item read members by key or position, and Add creates a new member marked
 * Inserted and linked to the owning authorization object or repository role. Public methods wrap
 * every failure in a COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of AuthorizationObjectRepositoryRole objects keyed by Guid. It can be reached from either an authorization object or a repository role parent.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("b7951fdd-9bef-4b68-af73-1731f82c93a3"), ComVisible(true)]
	[Description("The collection object for data type AuthorizationObjectRepositoryRole")]
	public class AuthorizationObjectRepositoryRoles : DataCollectionBase
	{
		protected internal AuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a AuthorizationObjectRepositoryRole object by key. the function returns an exception if the key does not exist.")]
		public AuthorizationObjectRepositoryRole ItemByGuid(string key)
		{
			try
			{
				// Bad Guid text throws in the constructor; the already-wrapped error from the
				// inner overload is wrapped again here.
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal AuthorizationObjectRepositoryRole ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// A null lookup means the key is absent, and it is turned into an exception.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (AuthorizationObjectRepositoryRole)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a AuthorizationObjectRepositoryRole object by numeric index. The function returns null if no AuthorizationObjectRepositoryRole object with the given index was found.")]
		public AuthorizationObjectRepositoryRole Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// Counts from -1 so Index 0 returns the first member; an out-of-range Index
				// returns null.
				int idx = -1;
				foreach(AuthorizationObjectRepositoryRole o in this.m_Collection.Values)
				{
					idx++;
					if(idx == Index) return o;
				}
				return null;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		#region Internal Overrides

		[ComVisible(false)]
		public override string ObjectType()
		{
			return "AuthorizationObjectRepositoryRole";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			// Read before the try, so an unparsable ID escapes CreateMember.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());

			AuthorizationObjectRepositoryRole o = Root.Factory.CreateAuthorizationObjectRepositoryRole(ID, this, IsReadOnly);
			// Row data overwrites only members that are not both valid and checked out, so pending
			// edits stay.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// Failures in status setup are swallowed; the member is still returned, possibly
				// without its status.
				EObjectStatus stamp = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(stamp, false);
				o.PostInitialize();
			}
			catch(Exception)
			{
			}

			return o;
		}

		#endregion

		[DispId(50010), Description("Create a new AuthorizationObjectRepositoryRole object and add it to the collection")]
		public AuthorizationObjectRepositoryRole Add()
		{
			try
			{
				OnAccess();
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				AuthorizationObjectRepositoryRole o = Root.Factory.CreateAuthorizationObjectRepositoryRole(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					// The member is marked Inserted before the parent link is set, then
					// PostInitialize runs, and only then is it added to the collection.
					o.InitStatus(EObjectStatus.Inserted, true);
					// Uses GetType equality: an AuthorizationObject parent sets
					// AuthorizationObject, a RepositoryRole parent sets RepositoryRole, and any
					// other parent sets nothing.
					if(m_Parent != null && m_Parent.GetType() == typeof(AuthorizationObject)) o.AuthorizationObject = (AuthorizationObject)m_Parent;
					if(m_Parent != null && m_Parent.GetType() == typeof(RepositoryRole)) o.RepositoryRole = (RepositoryRole)m_Parent;
					o.PostInitialize();
					AddMemberToCollection(o);
				}
				return o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
	}
}
