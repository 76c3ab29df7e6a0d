/*
 * Collects ReportingJoinedUser members in a typed collection over DataCollectionBase, keyed by
 * Guid in m_diction. Lookups by Guid or by position, typed enumeration over the base enumerator's
 * DictionaryEntry items, and trash access share that dictionary. RummageTrashcan builds a
 * read-only copy from the shared m_trashcan and refreshes from the database only when it is empty.
 * Members are built by the root Factory, either from rows in CreateMember or as new inserted
 * objects in Add.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree
{
	public class ReportingJoinedUsers : DataCollectionBase
	{	
		protected internal ReportingJoinedUsers (DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{}
		public ReportingJoinedUser this [System.Guid key] 
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				
				// An absent Guid returns null unless the root's IndexerThrowsException flag turns
				// it into an exception.
				object temp = m_diction[key];
				if (temp == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (ReportingJoinedUser) temp;										
			}
		}


		public ReportingJoinedUser this [int Index]
		{
			get
			{				
				// The enumerator walk starts the counter at -1 so Index 0 matches the first
				// member. An out-of-range Index returns null.
				int counter = -1;
				ReportingJoinedUser r = null;				
				//No order
				if (m_orderlist == null) {
					ReportingJoinedUsersEnumerator it = this.GetEnumerator ();
					while (it.MoveNext()){
						++counter;
						r = it.Current;
						if (counter == Index) return r;
					}						
				}
				else {
					//Make the order list complete
					if (Index >= m_orderlist.Count){
						// Unlisted members are appended to m_orderlist under keys equal to the
						// current count, so a list of three entries gains its next member at
						// position 3.
						foreach (System.Collections.DictionaryEntry pair in m_diction)
						{
							DataObjectBase dob = (DataObjectBase)pair.Value;						
							System.Guid id = dob.Identification();
							if (!m_orderlist.ContainsValue(id))
								m_orderlist.Add (m_orderlist.Count, dob.Identification());
						}
					}
					if (Index < m_orderlist.Count)
					{
						System.Guid id = m_orderlist[Index];
						return this[id];
					}
				}
				return null;
			}
		}

		public ReportingJoinedUsers.ReportingJoinedUsersEnumerator GetEnumerator ()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			return new ReportingJoinedUsers.ReportingJoinedUsersEnumerator (base.GetEnumerator());
		}

		public ReportingJoinedUsers RummageTrashcan ()
		{
			CheckTimeStamp();
			OnAccess();
			
			ReportingJoinedUsers result = new ReportingJoinedUsers (null, true);
			result.m_isTrash = true;
			result.Root(this.Root());
			result.m_WhereClause = this.m_WhereClause;
			
			foreach (System.Collections.DictionaryEntry pair in m_trashcan)
			{	
				ReportingJoinedUser r = (ReportingJoinedUser)pair.Value;
				if (r != null)
					result.m_diction.Add (r.Identification(), r);
			}
			
			// A database refresh happens only for an empty trashcan, and what it loads is cached
			// in m_trashcan by Guid for later calls.
			if (result.Count == 0) 
			{
				try 
				{
					result.Refresh (true); 
					foreach (DataObjectBase dob in result)
						//Fill trashcan
						m_trashcan[dob.Identification()] = dob;
				}
				catch (System.Exception e)
				{
					AlnoLix.Tools.Log.LOG.WriteError (e);
				}								
			}
			
			
			// No trash means null, not an empty collection. Load errors above are logged and end
			// up here too.
			if (result.Count == 0)
				return null;  
			
			return result;
		}

		
		#region Abstract and Virtual members
		public override string ObjectType ()
		{
			return "ReportingJoinedUser";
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
		
		protected internal override DataObjectBase CreateMember (DataRow dr)
		{
			System.Guid id = new System.Guid (dr[IdentificationColumn()].ToString());
			ReportingJoinedUser dob = this.Root().Factory.CreateReportingJoinedUser (id, this, IsReadOnly);
			// The row fills only a member that is not yet valid and not checked out.
			if (dob != null && !dob.IsValid && !dob.IsCheckedout)
				dob.Refresh(dr);
			try 
			{
				// Status-reading failures are swallowed, which also skips PostInitialize for that
				// member.
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				dob.InitStatus (status, false);							
				dob.PostInitialize();
			}
			catch (System.Exception){}
			return dob;
		}
		#endregion
		public ReportingJoinedUser Add ()
		{			
			return this.Add (System.Guid.NewGuid());
		}
			
		public ReportingJoinedUser Add (System.Guid id)
		{
			this.OnAccess();
			ReportingJoinedUser r = null;
			// A read-only collection throws instead of adding. A factory result of null is
			// returned as null.
			if (!IsReadOnly)
			{
				ReportingJoinedUser dob = this.Root().Factory.CreateReportingJoinedUser (id, this, IsReadOnly);
				if (dob != null)
				{
					dob.InitStatus (EObjectStatus.Inserted, true);
					// The new member is tied to its Reporting only when the parent is a Reporting.
					// Under any other parent this link stays unset.
					if (m_Parent is Reporting) 
						dob.Reporting = (Reporting) m_Parent;				
					dob.PostInitialize();
					AddMemberToCollection(dob);
					r = dob;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return r;
		}

		/// <summary>
		/// Current casts DictionaryEntry.Value, so the wrapped enumerator must yield
		/// DictionaryEntry items holding ReportingJoinedUser values.
		/// </summary>
		public class ReportingJoinedUsersEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ReportingJoinedUsersEnumerator (System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}		
			public  bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ReportingJoinedUser Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (ReportingJoinedUser)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
