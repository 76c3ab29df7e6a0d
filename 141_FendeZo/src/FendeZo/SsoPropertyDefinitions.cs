/*
 * Exposes SsoPropertyDefinition members to COM clients: they are read by Guid string or by
 * position, created through Add, or turned from a data row into a member by CreateMember. Lookups
 * run CheckTimeStamp and then OnAccess before touching m_Collection, and every public failure
 * surfaces as COMTreeException. Unlike the user-role collection, Add sets no parent link on the
 * new member.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>
	/// COM-visible collection of SsoPropertyDefinition objects keyed by Guid. The main collection of the SSO property definitions.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("ed4b843c-b497-424d-b7bf-21af89706e5d"), ComVisible(true)]
	[Description("The collection object for data type SsoPropertyDefinition")]
	public class SsoPropertyDefinitions : DataCollectionBase
	{
		protected internal SsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[DispId(50000), Description("Returns a SsoPropertyDefinition object by key. the function returns an exception if the key does not exist.")]
		public SsoPropertyDefinition ItemByGuid(string key)
		{
			try
			{
				// Parsing the string can throw on a malformed Guid, and that is wrapped like any
				// other failure.
				return ItemByGuid(new Guid(key));
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		internal SsoPropertyDefinition ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object o = this.m_Collection[key];
				// A key that is not in the collection raises an exception rather than returning
				// null.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoPropertyDefinition)o;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[DispId(50001), Description("Returns a SsoPropertyDefinition object by numeric index. The function returns null if no SsoPropertyDefinition object with the given index was found.")]
		public SsoPropertyDefinition Item(int Index)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				int idx = -1;
				// Walks the values in enumeration order and counts from 0. For example, Index 2
				// returns the third member yielded, and an out-of-range Index returns null.
				foreach(SsoPropertyDefinition o in this.m_Collection.Values)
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
			return "SsoPropertyDefinition";
		}

		internal override string IdentificationColumn()
		{
			// CreateMember reads the member's Guid from this column of the row as text.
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

			SsoPropertyDefinition o = Root.Factory.CreateSsoPropertyDefinition(ID, this, IsReadOnly);
			// The row is applied only when the member is not valid or not checked out, so
			// checked-out edits survive a reload.
			if (o != null && (!o.IsValid || !o.IsCheckedout))
			{
				o.Refresh(dr);
			}
			try
			{
				// The status comes from the StampStatus column as an integer. If that conversion
				// fails or o is null, the exception is swallowed and PostInitialize is not
				// reached.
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

		[DispId(50010), Description("Create a new SsoPropertyDefinition object and add it to the collection")]
		public SsoPropertyDefinition Add()
		{
			try
			{
				OnAccess();
				if(IsReadOnly)
					throw new CollectionIsReadOnlyException(ObjectType());

				SsoPropertyDefinition o = Root.Factory.CreateSsoPropertyDefinition(Guid.NewGuid(), this, IsReadOnly);
				if (o != null)
				{
					// The new member is marked Inserted and initialized before it joins the
					// collection. A null factory result is returned without being added.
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
