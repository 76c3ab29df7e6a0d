/*
 * Holds VisualFrameworkToolBarItemType objects on top of DataCollectionBase, keyed by Guid in
 * m_diction, and finds members by Guid, by position, by case-insensitive name or by an enum value
 * mapped to a Guid. Rows read from data become members through the root's factory in CreateMember,
 * while Add creates new members, marks them inserted and adds them to the collection. The Guid and
 * name lookups and the enumerator call CheckTimeStamp and OnAccess before reading members.
 * RummageTrashcan builds a separate read-only collection from m_trashcan, reloading it when that
 * is empty.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Serialization;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	public class VisualFrameworkToolBarItemTypes : DataCollectionBase
	{
		protected internal VisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}

		#region index operator
		public VisualFrameworkToolBarItemType this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess(); //SSO Ready

				object obj = m_diction[key];

				// A missing key yields null; an exception is thrown only when the root's
				// IndexerThrowsException is set.
				if (obj == null)
				{
					if (this.Root().IndexerThrowsException)
					{
						throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
					}
				}

				return (VisualFrameworkToolBarItemType)obj;
			}
		}


		public VisualFrameworkToolBarItemType this[int Index]
		{
			get
			{
				// Without an order list the position is found by walking the enumerator, so index
				// 2 returns the third member enumerated; an out-of-range index ends with null.
				int PointedIndex = -1;
				VisualFrameworkToolBarItemType ret = null;

				if (m_orderlist == null)
				{
					VisualFrameworkToolBarItemTypesEnumerator Enum = GetEnumerator();
					while (Enum.MoveNext())
					{
						PointedIndex++;

						ret = Enum.Current;
						if (PointedIndex == Index)
						{
							return ret; ;
						}
					}
				}
				else
				{
					// Dictionary members not yet in m_orderlist are appended at the next free
					// position; with 3 recorded positions and 5 members, the two missing ones get
					// positions 3 and 4.
					if (Index >= m_orderlist.Count)
					{
						DataObjectBase TW;
						System.Guid innerKEY;

						foreach (DictionaryEntry de in m_diction)
						{
							TW = (DataObjectBase)de.Value;
							innerKEY = TW.Identification();

							if (!m_orderlist.ContainsValue(innerKEY))
							{
								m_orderlist.Add(m_orderlist.Count, TW.Identification());
							}
						}

					}

					if (Index < m_orderlist.Count)
					{
						// The position maps to a Guid that goes through the Guid indexer, so its
						// checks and throw rule apply here as well.
						System.Guid innerKey = m_orderlist[Index];
						return this[innerKey];
					}
				}
				return null;

			}
		}

		#endregion

		#region Enumerator
		public VisualFrameworkToolBarItemTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess(); //SSO Ready

			return new VisualFrameworkToolBarItemTypesEnumerator(base.GetEnumerator());
		}

		public VisualFrameworkToolBarItemTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess(); //SSO Ready

			// The result is a new read-only collection without parent, flagged as trash, with this
			// root and where clause copied in before the refresh below.
			VisualFrameworkToolBarItemTypes collection = new VisualFrameworkToolBarItemTypes(null, true);
			collection.m_isTrash = true;
			collection.Root(this.Root());
			collection.m_WhereClause = this.m_WhereClause;

			foreach (DictionaryEntry de in m_trashcan)
			{
				VisualFrameworkToolBarItemType ms = (VisualFrameworkToolBarItemType)de.Value;
				if (ms != null)
				{
					collection.m_diction.Add(ms.Identification(), ms);
				}
			}

			//sepcial case, we need to take care of this

			if (collection.Count == 0)
			{
				// When m_trashcan held nothing, the collection is refreshed and the loaded members
				// are stored back in m_trashcan for later calls; an exception is only logged and
				// leaves the result empty.
				try
				{
					collection.Refresh(true);
					// transfer collection into trashcan 
					foreach (DataObjectBase tw in collection)
					{
						m_trashcan[tw.Identification()] = tw;
					}

				}
				catch (Exception exp)
				{
					LOG.WriteError(exp);
				}

			}


			// An empty result is returned as null, not as an empty collection.
			if (collection.Count == 0)
			{
				return null;
			}
			return collection;


		}
		#endregion

		#region Compatability attribute
		public VisualFrameworkToolBarItemType this[string memberName]
		{
			//IdValue is String
			get
			{
				CheckTimeStamp();
				OnAccess(); //SSO Ready

				VisualFrameworkToolBarItemType dt = this.Name(memberName);

				if (dt == null)
				{
					if (this.Root().IndexerThrowsException)
					{
						throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
					}
				}
				return dt;
			}
		}

		#endregion

		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}

		/// <summary>
		/// Scans every member, upper-casing both names so "Save" matches "SAVE"; the first match
		/// wins, a null name returns null and members without a Name are skipped.
		/// </summary>
		private VisualFrameworkToolBarItemType Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}

			VisualFrameworkToolBarItemType tw = null;
			VisualFrameworkToolBarItemTypesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				tw = enumerator.Current;
				if ((tw != null) && (tw.Name != null))
				{
					if (tw.Name.ToUpper().Equals(membername.ToUpper()))
					{
						return tw;
					}
				}
			}

			return null;
		}

		public VisualFrameworkToolBarItemType this[EVisualFrameworkToolBarItemType enumKey]
		{
			get
			{
				// The enum value is turned into its Guid by GetEnumID and then looked up like any
				// other key.
				Guid guid = VisualFrameworkToolBarItemType.GetEnumID(enumKey);
				return this[guid];
			}
		}

		#region Object TypeRelatated
		public override string ObjectType()
		{
			return "VisualFrameworkToolBarItemType";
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
		#endregion

		#region CreateDataObjectBase
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The identification column must hold text the Guid constructor accepts, otherwise it
			// throws here.
			System.Guid innerID = new System.Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkToolBarItemType ret = this.Root().Factory.CreateVisualFrameworkToolBarItemType(innerID, this, this.IsReadOnly);
			if (ret != null)
			{
				// The factory object is filled from the row only when it is neither valid nor
				// checked out, so a checked-out object keeps its own values.
				if (!ret.IsValid && !ret.IsCheckedout)
				{
					ret.Refresh(dr);
				}
			}
			// the initialize function is an virtual function in inherited classes, it can not be called in constructor
			// inherited classes must call the function from outside
			try
			{
				// Any exception from these calls, including one from a null factory result, is
				// swallowed and ret is returned unchanged.
				EObjectStatus status = EObjectStatus.Normal;
				ret.InitStatus(status, false);
				ret.PostInitialize();
			}
			catch (System.Exception)
			{

			}
			return ret;
		}

		#endregion

		#region ObjectAdd Methods
		public VisualFrameworkToolBarItemType Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public VisualFrameworkToolBarItemType Add(System.Guid id)
		{
			OnAccess(); //SSO Ready

			VisualFrameworkToolBarItemType ret = null;
			// A read-only collection throws CollectionIsReadOnlyException; a null from the factory
			// returns null and adds nothing.
			if (IsReadOnly == false)
			{
				VisualFrameworkToolBarItemType mstw = null;

				mstw = this.Root().Factory.CreateVisualFrameworkToolBarItemType(id, this, this.IsReadOnly);
				if (mstw != null)
				{

					// New members are marked Inserted before PostInitialize and before they enter
					// the collection.
					mstw.InitStatus(EObjectStatus.Inserted, true);
					mstw.PostInitialize();
					this.AddMemberToCollection(mstw);

					ret = mstw;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}

			return ret;

		}
		#endregion

		public class VisualFrameworkToolBarItemTypesEnumerator
		{
			IEnumerator baseEnumerator;

			public VisualFrameworkToolBarItemTypesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public VisualFrameworkToolBarItemType Current
			{
				get
				{
					object curObj = baseEnumerator.Current;
					// Each item of the base enumerator is taken as a DictionaryEntry whose Value
					// is cast to the member type.
					return (VisualFrameworkToolBarItemType)(((DictionaryEntry)curObj).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
