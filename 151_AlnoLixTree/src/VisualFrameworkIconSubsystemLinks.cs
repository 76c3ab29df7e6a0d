using System;
using System.Collections;
using System.Data;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using Database = AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	///This data object class is automatically generated and customization
	///for the database objects should be done in this sub class.
	/// </summary>

	public class VisualFrameworkIconSubsystemLinks : DataCollectionBase
    {
		#region Constructor

		protected internal VisualFrameworkIconSubsystemLinks(DataObjectBase Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{
		}



		#endregion

		#region Public Methods


		/// <summary>
		/// Access to the collection members by adressing the given key.
		/// </summary>
		public VisualFrameworkIconSubsystemLink this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				Object obj = m_diction[key];

				if (obj == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return ((VisualFrameworkIconSubsystemLink)obj);
			}
		}

		/// <summary>
		/// Access to the collection members by adressing the given key.
		/// </summary>
		public VisualFrameworkIconSubsystemLink this[int Index]
		{
			get
			{
				//adapt to the new dictionary
				int i = -1;
				VisualFrameworkIconSubsystemLink member = null;
				if (m_orderlist == null)
				{
					VisualFrameworkIconSubsystemLinksEnumerator enumerator = this.GetEnumerator();
					while (enumerator.MoveNext())
					{
						i = i + 1;
						member = enumerator.Current;
						if (i == Index) return member;
					}					
				}
				else
				{
					if(Index >= m_orderlist.Count)
					{
						DataObjectBase parent;
						Guid id;
						foreach (DictionaryEntry entry in m_diction)
						{
							parent = (DataObjectBase)entry.Value;
							id = parent.Identification();
							// ContainsValue scans the whole list, so catching up costs about n*n
							// for n members.
							if(! m_orderlist.ContainsValue(id)) m_orderlist.Add(m_orderlist.Count, parent.Identification());
						}						
					}
					if (Index < m_orderlist.Count)
					{
						Guid entry;
						entry = m_orderlist[Index];
						return this[entry];
					}
				}
				
				return null;
			}
		}

		/// <summary>
		/// An enumerator for the collecion VisualFrameworkIconSubsystemLinks.
		/// </summary>

		public VisualFrameworkIconSubsystemLinksEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new VisualFrameworkIconSubsystemLinksEnumerator(base.GetEnumerator());
		}


		public class VisualFrameworkIconSubsystemLinksEnumerator
		{
			private IEnumerator baseEnumerator;

			public VisualFrameworkIconSubsystemLinksEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public VisualFrameworkIconSubsystemLink Current
			{
				get
				{
					Object obj = baseEnumerator.Current;
					return (VisualFrameworkIconSubsystemLink)((DictionaryEntry)obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

		#region Trashcan


		/// <summary>
		/// Free trashcan and return new collection with objects from the trashcan.
		/// Returns null if nothing in the trashcan.
		/// </summary>
		public VisualFrameworkIconSubsystemLinks RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The result is a separate read-only collection marked as trash. It shares this Root
			// and where clause, so the database fallback below runs the same filter.
			VisualFrameworkIconSubsystemLinks delmembers = new VisualFrameworkIconSubsystemLinks(null, true);
			delmembers.m_isTrash = true;
			delmembers.Root(this.Root());

			delmembers.m_WhereClause = m_WhereClause;

			//copy the boxed references
			foreach (Object obj in m_trashcan)
			{
				VisualFrameworkIconSubsystemLink o = (VisualFrameworkIconSubsystemLink)((DictionaryEntry)obj).Value;

				if (o != null)
					delmembers.m_diction.Add(o.Identification(), o);
			}

			if (delmembers.Count == 0)
			{
				//hmm, maybe the object cashe was freed.
				//So try to read the content from the database

				try
				{
					// This runs only when the trashcan gave nothing. Reloaded members are put back
					// into m_trashcan by id, overwriting any entry already there. A failure is
					// logged and the method returns null.
					delmembers.Refresh(true);

					//now, if data is here, create the references and add to the collection
					foreach (DataObjectBase o in delmembers)
					{
						m_trashcan[o.Identification()] = o;
					}
				}
				catch (Exception doEx)
				{
					AlnoLix.Tools.Log.LOG.WriteError(doEx);
				}
			}

			if (delmembers.Count == 0)
			{
				return null;
			}
			else
			{
				return delmembers;
			}
		}

		#endregion

		#region DataObjectBase overridden Methods

		public override string ObjectType()
		{
			return "VisualFrameworkIconSubsystemLink";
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

		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}

		#endregion

		#region Factory and CreateMembers

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// A value that is not a GUID string throws FormatException.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());

			VisualFrameworkIconSubsystemLink member = this.Root().Factory.CreateVisualFrameworkIconSubsystemLink(ID, this, IsReadOnly);

			if (member != null)
			{
				// A member that is already valid or checked out is not overwritten by the row.
				if (!member.IsValid && !member.IsCheckedout)
				{
					member.Refresh(dr);
				}

				try
				{
					// Any failure here, such as a missing StampStatus column, is swallowed.
					// PostInitialize is then skipped as well.
					Database.EObjectStatus status = (Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					member.InitStatus(status, false);
					member.PostInitialize();
				}
				catch (Exception)
				{
				}
			}

			return member;
		}



		/// <summary>
		/// Creates a new object and if the collection is at least readable it will return
		/// just the object.
		/// </summary>
		public VisualFrameworkIconSubsystemLink Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new object for a given key and if the collection is at least readable it will return
		/// just the object.
		/// </summary>
		public VisualFrameworkIconSubsystemLink Add(Guid id)
		{
			OnAccess();

			VisualFrameworkIconSubsystemLink line = null;

			// A read-only collection throws. A null from the factory makes this return null and
			// adds nothing.
			if (!this.IsReadOnly)
			{
				VisualFrameworkIconSubsystemLink member = this.Root().Factory.CreateVisualFrameworkIconSubsystemLink(id, this, IsReadOnly);

				if (member != null)
				{
					member.InitStatus(Database.EObjectStatus.Inserted, true);

					//set the parent                    
					if (m_Parent is VisualFrameworkSubSystem)
						member.VisualFrameworkSubSystem = (VisualFrameworkSubSystem)m_Parent;
					if (m_Parent is VisualFrameworkAction)
						member.VisualFrameworkAction = (VisualFrameworkAction)m_Parent;

					// Runs after the status is set to New and the parent link is set, and before
					// the member is added to the collection.
					member.PostInitialize();

					AddMemberToCollection(member);

					line = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return line;
		}
		#endregion
	}
}
