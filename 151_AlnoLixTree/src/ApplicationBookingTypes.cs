using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{

	/// <summary>This class is a strongly typed collection of <see cref="ApplicationBookingType" /> data objects. Objects can be iterated and indexed using the collections enumerator class.</summary>
	/// <include file="Classes.xml" path="ApplicationBookingTypes/ApplicationBookingTypes" />
	public class ApplicationBookingTypes : DataCollectionBase
	{
		protected internal ApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>This indexer returns the data object with the supplied key, if it is part of the collection.</summary>
		public ApplicationBookingType this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object item = m_diction[key];
				// A key with no item yields null, unless the root is configured to throw for
				// missing indexer entries.
				if (item == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ApplicationBookingType)item;
			}
		}

		/// <summary>This indexer returns the data object at the supplied position of the collection.</summary>
		public ApplicationBookingType this[int Index]
		{
			get
			{
				// Without an order list, the position is counted along the enumerator, so each
				// call walks the collection from the start.
				if (m_orderlist == null)
				{
					int position = -1;
					ApplicationBookingTypesEnumerator it = GetEnumerator();
					while (it.MoveNext())
					{
						position++;
						ApplicationBookingType item = it.Current;
						if (position == Index)
							return item;
					}
				}
				else
				{
					// An index past the order list first appends, in dictionary order, every item
					// id not yet listed. For example, 3 listed ids and 5 items put the two missing
					// ids at positions 3 and 4.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase item = (DataObjectBase)de.Value;
							if (!m_orderlist.ContainsValue(item.Identification()))
								m_orderlist.Add(m_orderlist.Count, item.Identification());
						}
					}
					if (Index < m_orderlist.Count)
						return this[m_orderlist[Index]];
				}
				// A negative index, or one still beyond the item count, yields null.
				return null;
			}
		}

		/// <summary>This method returns an enumerator, that can be used to iterate through the <see cref="ApplicationBookingType" /> data objects, which are part of this collection.</summary>
		/// <include file="Classes.xml" path="ApplicationBookingTypes/GetEnumerator" />
		public ApplicationBookingTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ApplicationBookingTypesEnumerator(base.GetEnumerator());
		}

		/// <summary>This method retrieves all <see cref="ApplicationBookingType" /> data objects, which are part of this collection but have been deleted through the trash can property.</summary>
		/// <include file="Classes.xml" path="ApplicationBookingTypes/RummageTrashcan" />
		public ApplicationBookingTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view is a read-only collection without a parent, flagged as trash, sharing
			// this root and where clause.
			ApplicationBookingTypes node = new ApplicationBookingTypes(null, true);
			node.m_isTrash = true;
			node.Root(Root());
			node.m_WhereClause = m_WhereClause;
			foreach (DictionaryEntry de in m_trashcan)
			{
				ApplicationBookingType itemi = (ApplicationBookingType)de.Value;
				if (itemi != null)
					node.m_diction.Add(itemi.Identification(), itemi);
			}
			// The data layer is asked only when the trash can holds nothing. Loaded items are
			// stored in m_trashcan, so later calls reuse them.
			if (node.Count == 0)
			{
				try
				{
					node.Refresh(true);
					foreach (DataObjectBase itemi in node)
						m_trashcan[itemi.Identification()] = itemi;
				}
				catch (Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			// An empty trash, or a refresh that logged an error, gives null rather than an empty
			// collection.
			if (node.Count == 0) return null;
			return node;
		}

		/// <summary>This indexer returns the data object for the key, if an entry matching the supplied name exists, in the collection. Otherwise the method <see cref="ContainsName" /> is checked, and if false, an exception is thrown.</summary>
		/// <include file="Objects.xml" path="ApplicationBookingType/Name" />
		public ApplicationBookingType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ApplicationBookingType ret = Name(memberName);
				if (ret == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return ret;
			}
		}
		
		/// <summary>Method for finding out, if a data object exists whose Name matches the parameter passed to the method.</summary>
		/// <include file="Objects.xml" path="ApplicationBookingType/Name" />
		public bool ContainsName(string name)
		{
			return (Name(name) != null) ? true : false;
		}

		private ApplicationBookingType Name(string membername)
		{
			// A null name matches nothing.
			if (membername == null) return null;
			ApplicationBookingType retVal = null;
			AlnoLix.Tree.ApplicationBookingTypes.ApplicationBookingTypesEnumerator it = GetEnumerator();
			while (it.MoveNext())
			{
				retVal = it.Current;
				// Matching ignores case through ToUpper, skips items without a Name and returns
				// the first hit in enumeration order.
				if (retVal != null && retVal.Name != null && retVal.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return retVal;
				}
			}
			return null;
		}

		/// <summary>This property indexer returns the data object for the key that matches the supplied <see cref="EApplicationBookingType" /> value, in the collection.</summary>
		/// <include file="Objects.xml" path="ApplicationBookingType/Name" />
		public ApplicationBookingType this[EApplicationBookingType enumKey]
		{
			get
			{
				// Each enum value maps to a fixed id, so this behaves like the Guid indexer,
				// including its null-or-throw rule.
				Guid id = ApplicationBookingType.GetEnumID(enumKey);
				return this[id];
			}
		}

		public override string ObjectType()
		{
			return "ApplicationBookingType";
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
			return false;
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must hold a guid string, otherwise the Guid constructor throws
			// FormatException.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingType item = Root().Factory.CreateApplicationBookingType(id, this, IsReadOnly);
			// Row values are applied only to an item that is not yet valid and not checked out, so
			// such an item keeps its current member values.
			if (item != null && !item.IsValid && !item.IsCheckedout)
			{
				item.Refresh(dr);
			}
			try
			{
				// Booking types always start as Released, whereas the permission collections take
				// their status from the StampStatus column.
				EObjectStatus status = EObjectStatus.Normal;
				item.InitStatus(status, false);
				item.PostInitialize();
			}
			catch (Exception)
			{
			}
			return item;
		}

		/// <summary>This method adds a new <see cref="ApplicationBookingType" /> data object with a new ID to the collection.</summary>
		public ApplicationBookingType Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>This method adds a new <see cref="ApplicationBookingType" /> data object with the supplied ID to the collection.</summary>
		public ApplicationBookingType Add(Guid id)
		{
			OnAccess();
			ApplicationBookingType ret = null;
			if (!IsReadOnly)
			{
				ApplicationBookingType item = Root().Factory.CreateApplicationBookingType(id, this, IsReadOnly);
				if (item != null)
				{
					// The New status is set before PostInitialize and before the item joins the
					// collection.
					item.InitStatus(EObjectStatus.Inserted, true);
					item.PostInitialize();
					AddMemberToCollection(item);
					ret = item;
				}
			}
			else
			{
				// A read-only collection never creates items.
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return ret;
		}

		/// <summary>Strongly typed enumerator for the <see cref="ApplicationBookingType" /> data objects of the collection.</summary>
		public class ApplicationBookingTypesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingTypesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationBookingType Current
			{
				get
				{
					// The base enumerator yields DictionaryEntry pairs, and the data object is
					// their Value.
					return (ApplicationBookingType)((DictionaryEntry)baseEnumerator.Current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
