#region

using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>A collection of SsoPropertyDataType instances.</summary>
	public class SsoPropertyDataTypes : DataCollectionBase<SsoPropertyDataType>
	{
		/// <summary>Constructor for collection, not to be used.</summary>
		protected internal SsoPropertyDataTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns trashcan as a SsoPropertyDataTypes
		/// </summary>
		public SsoPropertyDataTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// create internal SsoPropertyDataTypes class for initialization from trashhash
			SsoPropertyDataTypes col = new SsoPropertyDataTypes(null, true);
			// The copy is read-only trash, scoped by the same where clause when it loads from the
			// database.
			col.IsTrash = true;
			col.Root(Root());
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid, SsoPropertyDataType> o in TrashCan)
			{
				if (o.Value != null)
					col.InnerDictionary.Add(o.Value.Identification(), o.Value);
			}

			// The database is read only when the in-memory trash is empty; after that the loaded
			// items are cached back into TrashCan.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (SsoPropertyDataType o in col)
						TrashCan[o.Identification()] = o;
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e);
				}
			}
			// An empty trash gives null.
			return col.Count == 0 ? null : col;
		}

		public SsoPropertyDataType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				SsoPropertyDataType obj = Name(memberName);
				// A missing name gives null unless the root is set to throw for indexers.
				if (obj == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return obj;
			}
		}

		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// A linear, case-insensitive scan that returns the first match; items with a null name
		/// never match, and a null key gives null.
		/// </summary>
		private SsoPropertyDataType Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (SsoPropertyDataType m in this)
			{
				if (m != null && m.Name != null && (m.Name.ToUpper().Equals(membername.ToUpper())))
					return m;
			}
			return null;
		}

		/// <summary>
		/// The enum key maps to a fixed id, then uses the id indexer.
		/// </summary>
		public SsoPropertyDataType this[ESsoPropertyDataType enumKey]
		{
			get
			{
				Guid id = SsoPropertyDataType.GetEnumID(enumKey);
				return base[id];
			}
		}

		public override string ObjectType()
		{
			return "SsoPropertyDataType";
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

		/// <summary>
		/// Checkout is off for this type, unlike the dashboard and toolbar collections.
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return false;
		}

		protected internal override SsoPropertyDataType CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			SsoPropertyDataType item = Root().Factory.CreateSsoPropertyDataType(id, this, IsReadOnly);
			if (item != null && !item.IsValid && !item.IsCheckedout)
				item.Refresh(dr);
			try
			{
				// The status is always Normal; rows here carry no StampStatus column.
				EObjectStatus status = EObjectStatus.Normal;
				item.InitStatus(status, false);
				item.PostInitialize();
			}
			catch (Exception)
			{
			}
			return item;
		}

		/// <summary>
		/// Create a new SsoPropertyDataType and it to this collection.
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <returns>A new instance of SsoPropertyDataType or null if failed.</returns>
		public SsoPropertyDataType Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Create a new SsoPropertyDataType and it to this collection
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>A new instance of SsoPropertyDataType or null if failed.</returns>
		public SsoPropertyDataType Add(Guid id)
		{
			OnAccess();
			SsoPropertyDataType newobj = null;
			if (!IsReadOnly)
			{
				SsoPropertyDataType item = Root().Factory.CreateSsoPropertyDataType(id, this, IsReadOnly);
				if (item != null)
				{
					item.InitStatus(EObjectStatus.Inserted, true);
					item.PostInitialize();
					AddMemberToCollection(item);
					newobj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newobj;
		}
	}
}
