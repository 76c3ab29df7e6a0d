/*
 * Holds a folder's role-setting members as a typed collection on top of DataCollectionBase, whose
 * dictionary m_diction maps each member's Guid to the member. Guid lookups, enumeration and trash
 * access first run CheckTimeStamp and OnAccess. The positional indexer reaches members either
 * through the enumerator or through the m_orderlist position map. Loaded members come from
 * database rows through CreateMember and new ones come from Add, both built by the root's Factory.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree
{
	public class ReportingFolderRoleSettings : DataCollectionBase
	{	
		protected internal ReportingFolderRoleSettings (DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{}
		public ReportingFolderRoleSetting this [System.Guid key] 
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				
				object temp = m_diction[key];
				// A missing key gives null here. It becomes
				// MemberDoesNotExistOrIsNotAccessibleException only when the root's
				// IndexerThrowsException flag is set, so otherwise callers must handle null.
				if (temp == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (ReportingFolderRoleSetting) temp;										
			}
		}


		public ReportingFolderRoleSetting this [int Index]
		{
			get
			{				
				// Counting starts at -1 so the first member yielded is position 0. An Index of 2
				// returns the third member the enumerator yields, and a negative or too large
				// Index falls through to null.
				int counter = -1;
				ReportingFolderRoleSetting r = null;				
				//No order
				if (m_orderlist == null) {
					ReportingFolderRoleSettingsEnumerator it = this.GetEnumerator ();
					while (it.MoveNext()){
						++counter;
						r = it.Current;
						if (counter == Index) return r;
					}						
				}
				else {
					//Make the order list complete
					if (Index >= m_orderlist.Count){
						// Members in m_diction but not yet in m_orderlist are appended at the next
						// free position. With two ordered entries and one unlisted member, that
						// member gets position 2.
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

		public ReportingFolderRoleSettings.ReportingFolderRoleSettingsEnumerator GetEnumerator ()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			return new ReportingFolderRoleSettings.ReportingFolderRoleSettingsEnumerator (base.GetEnumerator());
		}

		public ReportingFolderRoleSettings RummageTrashcan ()
		{
			CheckTimeStamp();
			OnAccess();
			
			ReportingFolderRoleSettings result = new ReportingFolderRoleSettings (null, true);
			result.m_isTrash = true;
			result.Root(this.Root());
			result.m_WhereClause = this.m_WhereClause;
			
			foreach (System.Collections.DictionaryEntry pair in m_trashcan)
			{	
				ReportingFolderRoleSetting r = (ReportingFolderRoleSetting)pair.Value;
				if (r != null)
					result.m_diction.Add (r.Identification(), r);
			}
			
			// The database is asked only when the trashcan held nothing. Each member found is then
			// stored in m_trashcan under its Guid, so the next call copies from memory.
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
			
			
			// An empty trash gives null, not an empty collection.
			if (result.Count == 0)
				return null;  
			
			return result;
		}

		
		#region Abstract and Virtual members
		public override string ObjectType ()
		{
			return "ReportingObjectRoleSetting";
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
		
		internal ReportingFolder Parent
		{
			get
			{
				return (ReportingFolder)m_Parent;
			}
		}
		protected internal override DataObjectBase CreateMember (DataRow dr)
		{
			System.Guid id = new System.Guid (dr[IdentificationColumn()].ToString());
			ReportingFolderRoleSetting dob = this.Root().Factory.CreateReportingFolderRoleSetting (id, this, IsReadOnly);
			// The row is copied in only for a member that is neither valid nor checked out, so a
			// loaded or edited member keeps its state.
			if (dob != null && !dob.IsValid && !dob.IsCheckedout)
				dob.Refresh(dr);
			try 
			{
				// Errors in reading StampStatus or in setting the status are swallowed, and
				// PostInitialize is then skipped for that member.
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				dob.InitStatus (status, false);							
				dob.PostInitialize();
			}
			catch (System.Exception){}
			return dob;
		}
		#endregion
		public ReportingFolderRoleSetting Add ()
		{			
			return this.Add (System.Guid.NewGuid());
		}
			
		public ReportingFolderRoleSetting Add (System.Guid id)
		{
			this.OnAccess();
			ReportingFolderRoleSetting r = null;
			if (!IsReadOnly)
			{
				ReportingFolderRoleSetting dob = this.Root().Factory.CreateReportingFolderRoleSetting (id, this, IsReadOnly);
				if (dob != null)
				{
					// The status and the parent folder's Guid are set before PostInitialize and
					// before the member joins the collection. m_Parent must not be null here.
					dob.InitStatus (EObjectStatus.Inserted, true);
					dob.IDFolderReport = m_Parent.Identification();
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

		public class ReportingFolderRoleSettingsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ReportingFolderRoleSettingsEnumerator (System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}		
			public  bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ReportingFolderRoleSetting Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (ReportingFolderRoleSetting)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
