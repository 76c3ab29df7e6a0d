/*
 * Gives COM clients access to the SsoManualUserRole members held in the base collection. Members
 * can be looked up by Guid string or by position, created with Add, or built from data rows by
 * CreateMember. Lookups call CheckTimeStamp and then OnAccess before reading m_Collection, and
 * every public failure is rethrown as COMTreeException. Add links each new member to whichever
 * parent owns this collection, either a SsoManualUser or a SsoRole.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of SsoManualUserRole objects keyed by Guid. It can be reached from either a user or a role parent.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("4db4522d-cf2e-41ba-9eb8-4a2575659292"), ComVisible(true)]
	[Description("The collection object for data type SsoManualUserRole")]
	public class SsoManualUserRoles : DataCollectionBase
	{
		protected internal SsoManualUserRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a SsoManualUserRole object by key. the function returns an exception if the key does not exist.")]
		public SsoManualUserRole ItemByGuid(string key)
		{
			try
			{
				// A malformed key makes the Guid constructor throw, and that failure also leaves
				// this method as COMTreeException.
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal SsoManualUserRole ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// A missing key is never returned as null; it becomes an exception that names
				// ObjectType() and the key.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoManualUserRole)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a SsoManualUserRole object by numeric index. The function returns null if no SsoManualUserRole object with the given index was found.")]
		public SsoManualUserRole Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				int idx = -1;
				// Positions are counted in the enumeration order of m_Collection.Values, so Index
				// 0 is the first member yielded. A negative or too large Index runs past the loop
				// and returns null.
				foreach(SsoManualUserRole o in this.m_Collection.Values)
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
			// This string names the member type in the exceptions this collection throws, and it
			// is hidden from COM.
			return "SsoRoleAuthenticationObj";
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

			SsoManualUserRole o = Root.Factory.CreateSsoManualUserRole(ID, this, IsReadOnly);
			// A member that is both valid and checked out keeps its current values, so the row
			// does not overwrite them.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// Any failure in this step is swallowed, such as a missing or non-numeric
				// StampStatus or a null o. In that case InitStatus or PostInitialize may be
				// skipped, and o is still returned.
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

		[DispId(50010), Description("Create a new SsoManualUserRole object and add it to the collection")]
		public SsoManualUserRole Add()
		{
			try
			{
				OnAccess();
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				SsoManualUserRole o = Root.Factory.CreateSsoManualUserRole(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
					// Parents are matched by exact runtime type, so a parent of any other type
					// leaves both links unset. Linking happens before PostInitialize and before
					// the member joins the collection.
					if(m_Parent != null && m_Parent.GetType() == typeof(SsoManualUser)) o.SsoManualUser = (SsoManualUser)m_Parent;
					if(m_Parent != null && m_Parent.GetType() == typeof(SsoRole)) o.SsoRole = (SsoRole)m_Parent;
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
