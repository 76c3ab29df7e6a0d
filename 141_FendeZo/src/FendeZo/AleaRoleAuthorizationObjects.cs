/*
 * Defines the COM-exposed collection of AleaRoleAuthorizationObject members, stored by Guid in the
 * base collection. The base fills it by calling CreateMember for each DataRow, and callers then
 * fetch members by Guid or by position. Add creates a new member marked Inserted and tied to
 * whichever parent type owns the collection. Public entry points wrap every failure in a
 * COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of AleaRoleAuthorizationObject objects keyed by Guid. It can be reached from either an Alea role or an authorization object parent.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("54ba9219-45db-423e-bfd2-1a48fae6168c"), ComVisible(true)]
	[Description("The collection object for data type AleaRoleAuthorizationObject")]
	public class AleaRoleAuthorizationObjects : DataCollectionBase
	{
		protected internal AleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a AleaRoleAuthorizationObject object by key. the function returns an exception if the key does not exist.")]
		public AleaRoleAuthorizationObject ItemByGuid(string key)
		{
			try
			{
				// A malformed string makes the Guid constructor throw; errors from the inner
				// overload, already wrapped there, are wrapped once more here.
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal AleaRoleAuthorizationObject ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// A missing key yields null from m_Collection, which becomes an explicit exception
				// rather than a null result.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (AleaRoleAuthorizationObject)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a AleaRoleAuthorizationObject object by numeric index. The function returns null if no AleaRoleAuthorizationObject object with the given index was found.")]
		public AleaRoleAuthorizationObject Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// Starts at -1 so the first member matches Index 0; a negative or too large Index
				// returns null, in the enumeration order of m_Collection.Values.
				int idx = -1;
				foreach(AleaRoleAuthorizationObject o in this.m_Collection.Values)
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
			return "ModelRoleAuthorizationObject";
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
			// Parsed outside the try, so a bad ID value throws out of CreateMember.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());

			AleaRoleAuthorizationObject o = Root.Factory.CreateAleaRoleAuthorizationObject(ID, this, IsReadOnly);
			// A valid, checked-out member keeps its in-memory values; every other member takes the
			// row data.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// Any failure here, such as a missing StampStatus column, is ignored, and the
				// member is returned without its status or PostInitialize.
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

		[DispId(50010), Description("Create a new AleaRoleAuthorizationObject object and add it to the collection")]
		public AleaRoleAuthorizationObject Add()
		{
			try
			{
				OnAccess();
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				AleaRoleAuthorizationObject o = Root.Factory.CreateAleaRoleAuthorizationObject(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
					// Uses exact type tests: a parent that is an AleaRole links the role, an
					// AuthorizationObject parent links that object, and any other parent links
					// neither.
					if(m_Parent != null && m_Parent.GetType() == typeof(AleaRole)) o.AleaRole = (AleaRole)m_Parent;
					if(m_Parent != null && m_Parent.GetType() == typeof(AuthorizationObject)) o.AuthorizationObject = (AuthorizationObject)m_Parent;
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
