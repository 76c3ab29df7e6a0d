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
	/// Summary description for ReportingBookRoleSettings.
	/// </summary>
	public class ReportingBookRoleSettings : DataCollectionBase
	{		
		/// <summary>
		/// Create the Collection
		/// </summary>
        protected internal ReportingBookRoleSettings(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}

		#region Class Properties
		/// <summary>
		/// Accesses the ReportingBookRoleSetting member of the ReportingBookRoleSettings object which
		/// is in the ReportingBookRoleSettings collection object by key.
		/// </summary>
		/// <param name="key">
		/// <para>The key of the ReportingBookRoleSetting member to access.</para>
		/// </param>
		/// <returns>
		/// <para>Notes:</para>
		/// <para>Throws exceptions if the key does not exist in the collection. </para> 
		/// </returns>        
		public ReportingBookRoleSetting this[Guid key]
		{
			// A missing key gives null, or throws when the root's IndexerThrowsException is set.
			get
			{   
				CheckTimeStamp();//check the time stamp count
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( this.ObjectType(), key );
				}
				return ((ReportingBookRoleSetting) obj);
			}
		}
		
		/// <summary>
		/// Accesses the ReportingBookRoleSetting member of the ReportingBookRoleSettings object which
		/// is in the ReportingBookRoleSettings collection object by index.
		/// </summary>
		/// <param name="Index">
		/// The index of the ReportingBookRoleSetting object to access.
		/// </param>
		/// <returns>
		/// Notes:
		/// Return Null if the index doesn't exist in  the collection.
		/// </returns>
		public ReportingBookRoleSetting this[int Index]
		{
			get
			{
				// Begins at -1 so the first MoveNext gives position 0. An Index that is negative
				// or past the end returns null after a full walk.
				int index = -1;
				ReportingBookRoleSetting t_member = null;

				// With no order list, positions are simply the base enumerator's order.
				if (m_orderlist == null)
				{
					ReportingBookRoleSettingsEnumerator enumerator = GetEnumerator();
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
						// Members that are not yet in the order list are appended at the next free
						// position, leaving existing positions unchanged. Example: 5 entries plus
						// 1 new member puts it at position 5.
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
						// Goes through the key indexer, so the same null-or-throw rule applies.
						return this[t_key];
					}
				}
				return null;
			}
		}

		
		/// <summary>
		/// Get an enumerator object instance on the ReportingBookRoleSettings object.
		/// </summary>
		public ReportingBookRoleSettingsEnumerator GetEnumerator()
		{
			CheckTimeStamp();//check the time stamp count
			OnAccess();
			return new ReportingBookRoleSettingsEnumerator(base.GetEnumerator());
		}	
		
		#endregion
		#region Class Public Methods


		/// <summary>
		/// Builds a read-only collection of deleted role settings. It uses the in-memory trashcan
		/// and loads from the database only if that is empty. Gives null when nothing is found.
		/// </summary>
		public ReportingBookRoleSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ReportingBookRoleSettings t_trash = new ReportingBookRoleSettings(null,true);
			t_trash.m_isTrash=true;
			// With no parent, the root and filter must be copied for the refresh to work against
			// the same data.
			t_trash.Root(this.Root());
			t_trash.m_WhereClause = this.m_WhereClause;

			foreach(object member in m_trashcan)
			{
				DataObjectBase obj = ((ReportingBookRoleSetting)((DictionaryEntry)member).Value);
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
					// Load errors are logged only; the result is then treated as empty and null is
					// returned.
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
			// Matches ReportingBookRoleSetting.OBJECT_TYPE and is the type name reported in this
			// collection's exceptions.
			return "ReportingObjectRoleSetting";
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
			// The ID column must parse as a Guid, or this throws.
			Guid t_id = new Guid(dr[IdentificationColumn()].ToString());
			ReportingBookRoleSetting t_member = Root().Factory.CreateReportingBookRoleSetting(t_id,this,IsReadOnly);
			if(t_member != null)
			{
				// Only a member that is not valid and not checked out is refreshed from the row,
				// so checked-out edits are kept.
				if(t_member.IsValid == false && t_member.IsCheckedout == false)
					t_member.Refresh(dr);
				try
				{
					// A missing or non-numeric StampStatus skips status setup and PostInitialize;
					// the member is still returned.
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
		/// Creates a new ReportingBookRoleSetting object and add it to the ReportingBookRoleSettings collection.
		/// </summary>
		/// <returns>The new ReportingBookRoleSetting object added.</returns>
		public ReportingBookRoleSetting Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new ReportingBookRoleSetting object and add it to the ReportingBookRoleSettings collection.
		/// </summary>
		/// <returns>The new ReportingBookRoleSetting object added.</returns>
		public ReportingBookRoleSetting Add(Guid id)
		{
			OnAccess();
			ReportingBookRoleSetting t_instance = null;
			if(!IsReadOnly)
			{
				t_instance = this.Root().Factory.CreateReportingBookRoleSetting(id, this, this.IsReadOnly);
				if(t_instance != null )
				{
					// Status becomes NEW before IDFolderReport is assigned, since that setter
					// ignores the value whenever CanChange(true) fails.
					t_instance.InitStatus(EObjectStatus.Inserted,true);
					// Trash collections have a null m_Parent, but being read-only they throw
					// before reaching this line.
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

		public class ReportingBookRoleSettingsEnumerator
		{
			private IEnumerator baseEnumerator;

			/// <summary>
			/// Create the enumerator 
			/// </summary>
			public ReportingBookRoleSettingsEnumerator(IEnumerator baseEnum)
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
			public ReportingBookRoleSetting Current
			{
				get
				{
					object t_object = baseEnumerator.Current;
					// Unwraps the DictionaryEntry from the base enumerator and returns just the
					// member.
					return (ReportingBookRoleSetting)((DictionaryEntry)t_object).Value;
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
