using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of child objects for loaded <see cref="Reporting"/>.
	/// </summary>
	public class ReportingPOVLayouts : DataCollectionBase
	{
		/// <summary>
		/// This constructor is used internally by the application framework and should not be used directly.
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
		protected internal ReportingPOVLayouts(DataObjectBase Parent, bool ReadOnly): base(Parent , ReadOnly) {}

		#region Indexing

		/// <summary>
		/// Access member <see cref="ReportingPOVLayout"/> by its unique key
		/// </summary>
		/// <param name="key"><see cref="Guid"/> key of the member </param>
		public ReportingPOVLayout this[Guid key]
		{
			get
			{
				// Both the timestamp check and the access hook run before the dictionary is read.
				// A key that is not present yields null, unless the root's IndexerThrowsException
				// is set, in which case it throws.
				CheckTimeStamp();
				OnAccess();
				object R = m_diction[key];
				if (R == null && Root().IndexerThrowsException) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType() , key);
				}
				return (ReportingPOVLayout)R;
			}
		}

		/// <summary>
		/// Access member <see cref="ReportingPOVLayout"/> by its index
		/// </summary>
		/// <param name="Index">An index of the member (from 0)</param>
		public ReportingPOVLayout this[int Index]
		{
			get
			{		
				int i = -1;
				ReportingPOVLayout R = null;
				// With no order list, positions follow the enumeration order, counted from 0. A
				// negative or too-large Index ends the loop and returns null.
				if (m_orderlist == null) 
				{
					ReportingPOVLayoutsEnumerator E = GetEnumerator();
					while (E.MoveNext())
					{
						i++;
						R = E.Current;
						if (i == Index)
						{
							return R;
						}
					}
				}
				else
				{
					// If Index is at or past the end of the order list, members in m_diction that
					// are not yet listed are appended under the next free position, so earlier
					// positions never move. Example: the list holds 0→A and 1→B, and the
					// dictionary holds A, B and C; asking for index 2 appends 2→C and returns C.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry o in m_diction)
						{
							DataObjectBase a = (DataObjectBase)o.Value;
							Guid g = a.Identification();
							if (!m_orderlist.ContainsValue(g))
							{
								m_orderlist.Add(m_orderlist.Count, a.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid g = m_orderlist[Index];
						// This goes through the key indexer, so the same missing-member rule
						// applies.
						return this[g];
					}
				}
				return null;
			}
		}

		#endregion

		#region Enumerating

		/// <summary>
		/// Returns an enumerator over the <see cref="ReportingPOVLayout"/> members
		/// </summary>
		public ReportingPOVLayoutsEnumerator GetEnumerator() 
		{
			CheckTimeStamp();
			OnAccess();
			return new ReportingPOVLayoutsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Instance type.
		/// </summary>
		public class ReportingPOVLayoutsEnumerator 
		{
			IEnumerator baseEnumerator;
			/// <summary>
			/// Create new.
			/// </summary>
			/// <param name="baseEnum"></param>
			public ReportingPOVLayoutsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			/// <summary>
			/// Returns <see langword="true"/> if the next member exists.
			/// </summary>
			public bool MoveNext() 
				=> baseEnumerator.MoveNext();
			/// <summary>
			/// Returns current member.
			/// </summary>
			public ReportingPOVLayout Current 
			{
				get 
				{
					object o = baseEnumerator.Current;
					// Entries of the base enumerator are DictionaryEntry pairs whose value is the
					// member. Anything else fails the cast.
					return (ReportingPOVLayout)((DictionaryEntry)o).Value;
				}
			}
			/// <summary>
			/// Resets the enumerator
			/// </summary>
			public void Reset() 
				=> baseEnumerator.Reset();
		}

		#endregion

		#region Trashcan

		/// <summary>
		/// Returns a <see cref="ReportingPOVLayouts"/>, which consists 
		/// of all deleted objects not reincarnated yet. 
		/// <see cref="ReportingPOVLayouts"/> belonging to the object itself
		/// </summary>
		public ReportingPOVLayouts RummageTrashcan() 
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only. It takes this collection's root and
			// where clause.
			ReportingPOVLayouts ret = new ReportingPOVLayouts(null, true);
			ret.m_isTrash = true;
			ret.Root(Root());
			ret.m_WhereClause = m_WhereClause;
			// Null entries in the trash are skipped.
			foreach (DictionaryEntry de in m_trashcan)
			{
				ReportingPOVLayout o = (ReportingPOVLayout)de.Value;
				if (o != null) 
				{
					ret.m_diction.Add(o.Identification(), o);
				}
			}
			// The store is queried only when the local trash is empty. What it returns is copied
			// into m_trashcan, so later calls are answered from memory. A failure is logged and
			// treated like an empty result.
			if (ret.Count == 0) 
			{
				try 
				{
					ret.Refresh(true);
					foreach (DataObjectBase o in ret)
					{
						m_trashcan[o.Identification()] = o;
					}
				}
				catch(Exception e) 
				{
					LOG.WriteError(e);
				}
			}
			// Callers get null, never an empty collection.
			if (ret.Count == 0) 
			{
				return null;
			}
			return ret;
		}

		#endregion

		#region Indexing

		/// <summary>
		/// Access member <see cref="ReportingPOVLayout"/> by its name (throws <see cref="MemberDoesNotExistException"/>)
		/// </summary>
		/// <param name="memberName"><see cref="ReportingPOVLayout.Name"/> of the collection member</param>
		/// <exception cref="MemberDoesNotExistException">Thrown if member with name <c>memberName</c> does not exist in collection.</exception>
		/// <remarks>Returns <see langword="null" /> if member does not exists and <see cref="DataObjectBase.AllowReturnNullFromMemberByName"/> is <see langword="true"/>.</remarks>
		public ReportingPOVLayout this[string memberName] 
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();
				ReportingPOVLayout ret = Name(memberName);
				if (ret == null && Root().IndexerThrowsException) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType() , memberName);
				}
				return ret;
			}
		}


		/// <summary>
		/// Check if the member name exists in collection.
		/// </summary>
		/// <param name="name">A name of the member.</param>
		public bool ContainsName(string name) 
			=> Name(name) != null;
		private ReportingPOVLayout Name(string membername) 
		{
			if (membername == null) 
			{
				return null;
			}
			ReportingPOVLayout o = null;
			ReportingPOVLayoutsEnumerator en = GetEnumerator();
			while(en.MoveNext()) 
			{
				o = en.Current;
				// Names match case-insensitively because both sides are upper-cased. A member with
				// a null Name never matches. With duplicate names, the first one in enumeration
				// order wins.
				if (o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return o;
				}
			}
			return null;
		}
		#endregion


		#region Identification methods

		/// <summary>
		/// Return instance name.
		/// </summary>
		public override string ObjectType() 
			=> "ReportingPOVLayout";

		/// <summary>
		/// Return the id member name.
		/// </summary>
		internal override string IdentificationColumn() 
			=> "ID";
		/// <summary>
		/// Return dependency on SSO implementation.
		/// </summary>
		internal override bool IsSsoMember() 
			=> false;
		#endregion

		#region Private methods


		/// <summary>Multiple parent type ID</summary>
		internal override bool MultipleParentType() 
			=> true;

		/// <summary>Checkout enabled</summary>
		internal override bool CheckoutEnabled() 
			=> true;

		/// <summary>
		/// The cast throws if the parent is not a Reporting.
		/// </summary>
		internal Reporting Parent 
			=> (Reporting)m_Parent;

		#endregion



		#region Factory methods

		/// <summary>
		/// Creates a new member for the collection using a row from the database.
		/// </summary>
		/// <param name="dr">The row from the database with initialization values.</param>
		/// <returns>A new instance of member object.</returns>
		/// <remarks>This method is factory method for the member creation and used internally by the framework.</remarks>
		protected internal override DataObjectBase CreateMember(DataRow dr) 
		{
			// The ID column must hold text that parses as a Guid, or the Guid constructor throws.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingPOVLayout m = Root().Factory.CreateReportingPOVLayout(id , this , IsReadOnly);
			// Row values are applied only to a member that is neither valid nor checked out. A
			// checked-out member keeps its local state.
			if (m != null && ! m.IsValid && ! m.IsCheckedout) 
			{
				m.Refresh(dr);
			}
			try 
			{
				// StampStatus is read as an integer and cast to EObjectStatus. Any failure here is
				// swallowed, and the member is returned without InitStatus or PostInitialize.
				EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				m.InitStatus(stampStatus , false);
				m.PostInitialize();
			}
			catch (Exception) 
			{				
			}			
			return m;
		}


		/// <summary>
		/// Add a new member to the collection and set it a new unique identification.
		/// </summary>
		/// <returns>A new member object.</returns>
		public ReportingPOVLayout Add() 
			=> Add(Guid.NewGuid());
		/// <summary>
		/// Add a new member to the collection and set it a defined identification.
		/// </summary>
		/// <returns>A new member object.</returns>
		/// <param name="id">Guid to assign to the new created member.</param>
		public ReportingPOVLayout Add(Guid id) 
		{
			OnAccess();
			ReportingPOVLayout m = null;
			if (! IsReadOnly) 
			{
				m = Root().Factory.CreateReportingPOVLayout(id , this , IsReadOnly);
				if (m != null) 
				{
					// The member is marked New and tied to the owning report's identification
					// before PostInitialize runs. It joins the collection only after that.
					m.InitStatus(EObjectStatus.Inserted , true);
					m.IDReporting = m_Parent.Identification();
					m.PostInitialize();
					AddMemberToCollection(m);
				}
			}
			else 
			{
				// Adding to a read-only collection always throws. Otherwise null is returned when
				// the factory yields no member.
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return m;
		}

		#endregion
	}
}
