/*
 * Defines the COM-exposed top-level collection of RepositoryRole members keyed by Guid. The base
 * fills it through CreateMember for each DataRow, ItemByGuid and Item read it, and Add creates a
 * new role marked Inserted. Unlike the link collections, Add ties the new member to no parent.
 * Every public failure is wrapped in a COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of RepositoryRole objects keyed by Guid. The main collection of the repository roles.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("3fcfb700-ca9b-47bf-aba2-dd000827a815"), ComVisible(true)]
	[Description("The collection object for data type RepositoryRole")]
	public class RepositoryRoles : DataCollectionBase
	{
		protected internal RepositoryRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a RepositoryRole object by key. the function returns an exception if the key does not exist.")]
		public RepositoryRole ItemByGuid(string key)
		{
			try
			{
				// Text is parsed to a Guid first; a bad format or a missing key surfaces as a
				// COMTreeException wrapping another one.
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal RepositoryRole ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// An absent key gives null, which is turned into an exception instead of a null
				// return.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (RepositoryRole)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a RepositoryRole object by numeric index. The function returns null if no RepositoryRole object with the given index was found.")]
		public RepositoryRole Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// Index 0 is the first member in the enumeration order of m_Collection.Values;
				// out-of-range values return null.
				int idx = -1;
				foreach(RepositoryRole o in this.m_Collection.Values)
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
			return "RepositoryRole";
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
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());

			RepositoryRole o = Root.Factory.CreateRepositoryRole(ID, this, IsReadOnly);
			// Refreshes from the row unless the member is both valid and checked out, which keeps
			// local edits.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// Errors in reading StampStatus or in status setup are swallowed, and the member
				// is returned as it is.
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

		[DispId(50010), Description("Create a new RepositoryRole object and add it to the collection")]
		public RepositoryRole Add()
		{
			try
			{
				OnAccess();
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				RepositoryRole o = Root.Factory.CreateRepositoryRole(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					// Status is set before PostInitialize and before the member joins the
					// collection.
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
