using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingBookUserSettings.
	/// </summary>
	public class ReportingBookUserSettings : DataCollectionBase
	{		
		/// <summary>
		/// Create the Collection
		/// </summary>
        protected internal ReportingBookUserSettings(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}

		#region Class Properties
		/// <summary>
		/// Accesses the ReportingBookUserSetting member of the ReportingBookUserSettings object which
		/// is in the ReportingBookUserSettings collection object by key.
		/// </summary>
		/// <param name="key">
		/// <para>The key of the ReportingBookUserSetting member to access.</para>
		/// </param>
		/// <returns>
		/// <para>Notes:</para>
		/// <para>Throws exceptions if the key does not exist in the collection. </para> 
		/// </returns>        
		public ReportingBookUserSetting this[Guid key]
		{
			// Missing keys give null unless the root's IndexerThrowsException is set, in which
			// case the lookup throws instead.
			get
			{   
				CheckTimeStamp();//check the time stamp count
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( this.ObjectType(), key );
				}
				return ((ReportingBookUserSetting) obj);
			}
		}
		
		/// <summary>
		/// Accesses the ReportingBookUserSetting member of the ReportingBookUserSettings object which
		/// is in the ReportingBookUserSettings collection object by index.
		/// </summary>
		/// <param name="Index">
		/// The index of the ReportingBookUserSetting object to access.
		/// </param>
		/// <returns>
		/// Notes:
		/// Return Null if the index doesn't exist in  the collection.
		/// </returns>
		public ReportingBookUserSetting this[int Index]
		{
			get
			{
				// Starts at -1 so the first MoveNext gives position 0. A negative or too-large
				// Index walks the whole collection and returns null.
				int index = -1;
				ReportingBookUserSetting t_member = null;

				// Without an order list, positions follow the base enumerator's order.
				if (m_orderlist == null)
				{
					ReportingBookUserSettingsEnumerator enumerator = GetEnumerator();
					while (enumerator.MoveNext())
					{
						index++;
						t_member = enumerator.Current;
						if (index == Index)
						{
							return t_member;
						}
					}
				}
				else
				{
					//if Index >= m_orderlist.Count, add new items in collection to m_orderlist;
					if(Index >= m_orderlist.Count)
					{
						// Members added after the order list was built are appended under the next
						// free position, so earlier positions stay put. Example: with 3 entries
						// and 2 new members, the new ones get positions 3 and 4.
						foreach(DictionaryEntry t_entry in m_diction)
						{
							
							DataObjectBase t_object = (DataObjectBase)t_entry.Value;
							Guid id = t_object.Identification();

							if(!m_orderlist.ContainsValue(id))
								m_orderlist.Add(m_orderlist.Count, t_object.Identification());
						}
					}

					if(Index < m_orderlist.Count)
					{
						Guid t_key = m_orderlist[Index];
						// Resolves through the key indexer, so its null-or-throw rule applies here
						// too.
						return this[t_key];
					}
				}
				return null;
			}
		}

		
		/// <summary>
		/// Get an enumerator object instance on the ReportingBookUserSettings object.
		/// </summary>
		public ReportingBookUserSettingsEnumerator GetEnumerator()
		{
			CheckTimeStamp();//check the time stamp count
			OnAccess();
			return new ReportingBookUserSettingsEnumerator(base.GetEnumerator());
		}	
		
		#endregion
		#region Class Public Methods


		/// <summary>
		/// Returns a read-only collection of deleted members. It is filled from the in-memory
		/// trashcan first and from the database only when that is empty. Returns null rather than
		/// an empty collection.
		/// </summary>
		public ReportingBookUserSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ReportingBookUserSettings t_trash = new ReportingBookUserSettings(null,true);
			t_trash.m_isTrash=true;
			// The trash collection has no parent, so its root and filter are copied over for the
			// database refresh.
			t_trash.Root(this.Root());
			t_trash.m_WhereClause = this.m_WhereClause;

			foreach(object member in m_trashcan)
			{
				DataObjectBase obj = ((ReportingBookUserSetting)((DictionaryEntry)member).Value);
				if(obj != null)
					t_trash.m_diction.Add(obj.Identification(), obj);
			}

			if(t_trash.Count == 0)
			{
				try
				{
					//Get From DB if the trashcan is empty
					t_trash.Refresh(true);
					foreach(DataObjectBase dataObject in t_trash)
						m_trashcan[dataObject.Identification()] = dataObject;
				}
				catch (Exception e)
				{
					// A failed load is logged and treated as an empty trashcan, which gives null.
					AlnoLix.Tools.Log.LOG.WriteError(e);
				}
			}

			if(t_trash.Count == 0)
				return null;
			else
				return t_trash;
		}
		#endregion
		#region Class Information Properties

		public override string ObjectType()
		{ 
			// Same value as ReportingBookUserSetting.OBJECT_TYPE. It is used in the exceptions
			// this collection throws.
			return "ReportingObjectUserSetting";
		}
		#endregion
		#region Hidden
		///<include file='class.xml' path='CLASS/metadata[@name="IdentificationColumn"]/*'/>
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		///<include file='class.xml' path='CLASS/metadata[@name="IsSsoMember"]/*'/>
		internal override bool IsSsoMember()
		{
			return false;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="MultipleParentType"]/*'/>
		internal override bool MultipleParentType()
		{
			return true;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="CheckoutEnabled"]/*'/>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal ReportingBook Parent
		{
			get
			{
				return (ReportingBook)m_Parent;
			}
		}
		#endregion
		#region Class Collection Methods
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must hold a Guid string; anything else throws here.
			Guid t_id = new Guid(dr[IdentificationColumn()].ToString());
			ReportingBookUserSetting t_member = Root().Factory.CreateReportingBookUserSetting(t_id,this,IsReadOnly);
			if(t_member != null)
			{
				// A checked-out member keeps its in-memory edits. Only a member that is not yet
				// valid is filled from the row.
				if(t_member.IsValid == false && t_member.IsCheckedout == false)
					t_member.Refresh(dr);
				try
				{
					// If StampStatus is missing or not numeric, status setup and PostInitialize
					// are skipped and the member is returned as it is.
					EObjectStatus oStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
					t_member.InitStatus(oStatus,false);
					t_member.PostInitialize();
				}
				catch(Exception)
				{
				}
			}
			return t_member;
		}

		/// <summary>
		/// Creates a new ReportingBookUserSetting object and add it to the ReportingBookUserSettings collection.
		/// </summary>
		/// <returns>The new ReportingBookUserSetting object added.</returns>
		public ReportingBookUserSetting Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new ReportingBookUserSetting object and add it to the ReportingBookUserSettings collection.
		/// </summary>
		/// <returns>The new ReportingBookUserSetting object added.</returns>
		public ReportingBookUserSetting Add(Guid id)
		{
			OnAccess();
			ReportingBookUserSetting t_instance = null;
			if(!IsReadOnly)
			{
				t_instance = this.Root().Factory.CreateReportingBookUserSetting(id, this, this.IsReadOnly);
				if(t_instance != null )
				{
					// NEW is set before IDFolderReport because that setter drops the value
					// whenever CanChange(true) is false.
					t_instance.InitStatus(EObjectStatus.Inserted,true);
					// m_Parent is null for trash collections, but those are read-only, so this
					// line is only reached with a real parent.
					t_instance.IDFolderReport = this.m_Parent.Identification();
					t_instance.PostInitialize();
					AddMemberToCollection(t_instance);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException( this.ObjectType() );
			}
			return t_instance;
		}		
		#endregion

		public class ReportingBookUserSettingsEnumerator
		{
			private IEnumerator baseEnumerator;

			/// <summary>
			/// Create the enumerator 
			/// </summary>
			public ReportingBookUserSettingsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Get if go to next step
			/// </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// Get the Current object
			/// </summary>
			public ReportingBookUserSetting Current
			{
				get
				{
					object t_object = baseEnumerator.Current;
					// The base enumeration yields DictionaryEntry pairs; only the value, which is
					// the member itself, is returned.
					return (ReportingBookUserSetting)((DictionaryEntry)t_object).Value;
				}
			}
			
			/// <summary>
			/// Reset the object pointer
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
