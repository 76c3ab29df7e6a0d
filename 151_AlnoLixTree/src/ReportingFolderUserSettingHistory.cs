/*
 * Holds two history classes. ReportingFolderUserSettingHistory copies one DataRow into fields
 * through RefreshMember, and its properties call the inherited GetMembers when Loaded is false.
 * RegisterredRolePermissionHistories is a DictionaryBase collection. Init stores the Root and
 * parent, then fills the collection only if it is empty: it asks Root.Data.SelectHistoryIDs for
 * the parent's rows, builds each entry through Root.Factory, stamps it from its row and stores it
 * keyed by StampVersion. Lookups by position, time stamp or version walk the dictionary through a
 * typed enumerator.
 */
using System;
using System.Collections ;
using System.Data ;
using AlnoLix.ServerAPI ;
using AlnoLix.Tools ;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingFolderUserSettingHistory.
	/// </summary>
	public class ReportingFolderUserSettingHistory : HistoryBase
	{
		private System.Guid				m_ID;

		private System.Guid				m_IDFolderReport;

		private System.Guid				m_IDAuthorizationUser;

		private System.Guid				m_IDSetting;

		private string				m_Value;

		internal ReportingFolderUserSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// When the row holds DBNull, IDAuthorizationUser becomes Guid.Empty and Value becomes
		/// null. ID, IDFolderReport and IDSetting are converted without a DBNull check.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			m_ID  = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport  = DWConvertion.ToGuid(dr["IDFolderReport"]);
			if (!(dr["IDAuthorizationUser"] is DBNull))
			{
				m_IDAuthorizationUser  = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
			}
			else
				m_IDAuthorizationUser = System.Guid.Empty;
			m_IDSetting  = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is DBNull))
			{
				m_Value  = (string)dr["Value"];
			}
			else
				m_Value = null;
		}

		/// <summary>
		/// Loads through GetMembers on first access when Loaded is false, as do the other
		/// properties.
		/// </summary>
		public System.Guid ID
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_ID;
			}
		}

		public System.Guid IDFolderReport
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDFolderReport;
			}
		}

		public System.Guid IDAuthorizationUser
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDAuthorizationUser;
			}
		}

		public System.Guid IDSetting
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDSetting;
			}
		}

		public string Value
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_Value;
			}
		}
	}
	/// <summary>
	///	Internal collection
	/// </summary>
	public class RegisterredRolePermissionHistories : DictionaryBase
	{
		/// <summary>
		/// Points at base.Dictionary, so additions go through DictionaryBase's IDictionary view and
		/// its OnInsert and OnValidate hooks.
		/// </summary>
		private IDictionary m_diction;

		private Root m_Root;

		private DataObjectBase m_Parent;

		internal RegisterredRolePermissionHistories() : base()
		{	
			m_diction = base.Dictionary;
		}

		#region Public Functions
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}
		#endregion


		/// <summary>
		/// Must run before any lookup, because GetMembers uses m_Root and m_Parent. A null Parent
		/// leaves any previously stored parent in place.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{  
				m_Parent = Parent;
			}
			this.InitializeCollection();
		}

		 
		/// <summary>
		/// Returns true when it loaded into an empty collection and false when entries were already
		/// present, so a second Init adds no duplicates. If the first load returned no rows, the
		/// next call loads again.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			//try to make the list if it has not been loaded.
			if (this.Count == 0)
			{
				this.GetMembers();
				//we changed the list.
				return true;
			}
			else
			{
				return false;
			}
		}

		private void GetMembers()
		{
			//make the list of DataRow
			try
			{
				// The identification is upper-cased as a string before the query, so a Guid's
				// lowercase hex text is passed in uppercase.
				DataTable _dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				RegisterredRolePermissionHistory _h;
				foreach (DataRow x in _dt.Rows)
				{
					_h = CreateMember(x);
					// Rows for which the factory returns null are skipped rather than stored.
					if (_h != null) 
					{
						AddMemberToCollection(_h);
					}
				}
			}
			catch (Exception ex) 
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(RegisterredRolePermissionHistory Obj)
		{
			// StampVersion is the key, so two rows with the same version make Add throw an
			// ArgumentException, which ends the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Counts entries in the dictionary's enumeration order, which for the underlying Hashtable
		/// is not insertion order. Index 0 returns the first entry enumerated. A negative index, or
		/// one at or beyond Count, returns null.
		/// </summary>
		public RegisterredRolePermissionHistory this[int index]
		{
			get 
			{
				//Loop through to find the target
				int n = -1;
				RegisterredRolePermissionHistory current = null;
				RegisterredRolePermissionHistoriesEnumerator it = GetEnumerator();
				while (it.MoveNext()) 
				{
					n++;
					current = it.Current;
					if (n == index) 
					{
						return current;
					}
				}
				return null;
			}
		}

		private RegisterredRolePermissionHistoriesEnumerator GetEnumerator() 
		{
			return new RegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		public RegisterredRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}

		/// <summary>
		/// A linear scan that returns the first entry whose StampTime equals the argument exactly,
		/// or null when none matches. DateTime.Equals compares ticks.
		/// </summary>
		private RegisterredRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
		{
			RegisterredRolePermissionHistory current = null;
			RegisterredRolePermissionHistoriesEnumerator it = GetEnumerator();
			while (it.MoveNext()) 
			{
				current = it.Current;
				if (current != null) 
				{
					if (current.StampTime.Equals(TimeStamp))
					{
						return current;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Also a linear scan over the values. It returns null when no entry has this StampVersion.
		/// </summary>
		public RegisterredRolePermissionHistory GetHistoryByVersion(int Version)
		{
			RegisterredRolePermissionHistory current = null;
			RegisterredRolePermissionHistoriesEnumerator it = GetEnumerator();
			while (it.MoveNext()) 
			{
				current = it.Current;
				if (current.StampVersion == Version)
				{
					return current;
				}
			}
			return null;
		}

		protected internal RegisterredRolePermissionHistory CreateMember(DataRow dr)
		{
			// Only the stamp is read from the row here. RefreshStamp runs on the new object before
			// the caller adds it.
			RegisterredRolePermissionHistory _h = m_Root.Factory.CreateRegisterredRolePermissionHistory(m_Root, m_Parent);
			if(_h != null)
			{
				_h.RefreshStamp(dr);
			}
			return _h;
		}

		public class RegisterredRolePermissionHistoriesEnumerator 
		{
			private IEnumerator baseEnumerator;

			public RegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext () 
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Each item from the base enumerator is a DictionaryEntry. The value is returned, not
			/// the StampVersion key.
			/// </summary>
			public RegisterredRolePermissionHistory Current 
			{
				get 
				{
					object baseObject = baseEnumerator.Current;
					DictionaryEntry baseEntry = (DictionaryEntry) baseObject;
					return (RegisterredRolePermissionHistory) baseEntry.Value;
				}
			}

			public void Reset () 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
