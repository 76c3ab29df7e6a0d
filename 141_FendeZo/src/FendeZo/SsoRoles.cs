/*
 * Lets COM clients read SsoRole members by Guid string or by position and create new ones. Reads
 * pass through CheckTimeStamp and OnAccess, and all errors are rethrown as COMTreeException.
 * CreateMember turns a data row into a role, reading its Guid from the ID column and its status
 * from StampStatus.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of SsoRole objects keyed by Guid. The main collection of the SSO roles.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("7a1e1193-bdf5-4224-a20f-b6604058ceda"), ComVisible(true)]
	[Description("The collection object for data type SsoRole")]
	public class SsoRoles : DataCollectionBase
	{
		protected internal SsoRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a SsoRole object by key. the function returns an exception if the key does not exist.")]
		public SsoRole ItemByGuid(string key)
		{
			try
			{
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal SsoRole ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// A null lookup result is reported as a member that does not exist or is not
				// accessible.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoRole)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a SsoRole object by numeric index. The function returns null if no SsoRole object with the given index was found.")]
		public SsoRole Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				int idx = -1;
				// Position follows the enumeration order of m_Collection.Values, and an index that
				// is never reached gives null.
				foreach(SsoRole o in this.m_Collection.Values)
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
			return "SsoRole";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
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

		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());

			SsoRole o = Root.Factory.CreateSsoRole(ID, this, IsReadOnly);
			// A valid, checked-out role is not refreshed from the row, so its current state is
			// kept.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// A missing or non-numeric StampStatus throws here and is ignored, so the role is
				// returned without InitStatus and PostInitialize.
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

		[DispId(50010), Description("Create a new SsoRole object and add it to the collection")]
		public SsoRole Add()
		{
			try
			{
				OnAccess();
				// The read-only check comes after OnAccess and before the factory call, so no role
				// is created for a read-only collection.
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				SsoRole o = Root.Factory.CreateSsoRole(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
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
