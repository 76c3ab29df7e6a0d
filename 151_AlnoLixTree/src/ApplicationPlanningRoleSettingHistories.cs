using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Stored versions of the parent object are held by version number and can be read by position,
	/// stamp time or version.
	/// </summary>
	public class ApplicationPlanningRoleSettingHistories : System.Collections.DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		#region Constructor and Methods.
		internal ApplicationPlanningRoleSettingHistories():base()
		{
			m_diction = this;
		}
		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key);
		}
		/// <summary>
		/// Redefinition of the 'Clear' method of the base class.
		/// </summary>
		public new void Clear()
		{

		}
		#endregion
		#region Initialization
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		/// <summary>
		/// Here we check whether the Metadata Collection is already initialized. 
		/// If it is not so we load it calling to GetMembers() method.
		/// </summary>
		/// <returns>true if the Metadata Collection is initialized. false if it was not necesary.</returns>
		protected virtual bool InitializeCollection()
		{
			// Loading runs only on an empty collection; a second Init on a filled collection keeps
			// the existing entries and returns false.
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		/// <summary>
		/// This method reads the ApplicationPlanningRoleSetting from the database and builds the pertinent objects of the
		/// Metadata Structure that depend on this ApplicationPlanningRoleSettingHistories.
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// The parent's Guid is passed upper-cased, so the stored IDs are matched in that
				// form.
				DataTable myTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),
					m_Parent.Identification().ToString().ToUpper());
				
				foreach(DataRow dr in myTable.Rows)
				{
					ApplicationPlanningRoleSettingHistory __ApplicationPlanningRoleSettingHistory = CreateMember(dr);
					// Rows for which the factory returns no object are skipped rather than stored
					// as null.
					if (__ApplicationPlanningRoleSettingHistory != null)
					{
						this.AddMemberToCollection(__ApplicationPlanningRoleSettingHistory);
					}
				}
			}
			catch(Exception ex)
			{
				// Rethrowing with throw(ex) resets the stack trace to this method.
				throw(ex);
			}
		}
		
		internal void AddMemberToCollection(ApplicationPlanningRoleSettingHistory Obj)
		{
			// Entries are keyed by StampVersion, so two stored rows with the same version make Add
			// throw and abort the load.
			this.m_diction.Add(Obj.StampVersion,Obj);
		}
		#endregion
		#region Search methods

		/// <summary>
		/// Gets an ApplicationPlanningRoleSettingHistories using an Index.
		/// To get it, the method moves the Enumerator until the required Metadata is found.
		/// For Integer
		/// </summary>
		public ApplicationPlanningRoleSettingHistory this[int index]
		{
			get
			{
				// Position follows the dictionary's enumeration order, not version or time order;
				// an index below zero or past the end gives null. Each lookup walks from the
				// start, so scanning all positions costs quadratic time.
				int icont = -1;
				ApplicationPlanningRoleSettingHistory TimeStamp=null;

				ApplicationPlanningRoleSettingHistoriesEnumerator myEnumerator = this.GetEnumerator();
				while (myEnumerator.MoveNext())
				{
					icont++;
					TimeStamp = myEnumerator.Current;
					if (icont == index)
					{
						return TimeStamp;
					}
				}
				return null;
			}
		}



		/// <summary>
		/// Gets an ApplicationPlanningRoleSettingHistories using an Index.
		/// To get it, the method moves the Enumerator until the required Metadata is found.
		/// For DateTime
		/// </summary>
		public ApplicationPlanningRoleSettingHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ApplicationPlanningRoleSettingHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationPlanningRoleSettingHistory __ApplicationPlanningRoleSettingHistory=null;
			ApplicationPlanningRoleSettingHistoriesEnumerator myEnumerator = this.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				__ApplicationPlanningRoleSettingHistory = myEnumerator.Current;
				if (__ApplicationPlanningRoleSettingHistory != null)
				{
					// Equals on DateTime needs an exact tick match, so a time read back with less
					// precision finds nothing and returns null.
					if (__ApplicationPlanningRoleSettingHistory.StampTime.Equals(TimeStamp))
					{
						return __ApplicationPlanningRoleSettingHistory;
					}
				}
			}
			return null;
		}



		/// <summary>
		/// Gets an ApplicationPlanningRoleSettingHistories using an Index.
		/// To get it, the method moves the Enumerator until the required Metadata is found.
		/// For An Index of VersionType
		/// </summary>
		public ApplicationPlanningRoleSettingHistory GetHistoryByVersion(int Version)
		{
			ApplicationPlanningRoleSettingHistory __ApplicationPlanningRoleSettingHistory=null;
			ApplicationPlanningRoleSettingHistoriesEnumerator myEnumerator = this.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				__ApplicationPlanningRoleSettingHistory = myEnumerator.Current;
				// This walks every entry although the dictionary is keyed by StampVersion; the
				// first match is the only one, since keys are unique.
				if (__ApplicationPlanningRoleSettingHistory.StampVersion == Version)
				{
					return __ApplicationPlanningRoleSettingHistory;
				}
			}
			return null;
		}
		#endregion

		#region Operational methods, On TimeManagement

		/// <summary>
		/// This method create a MetadataCassette base on a System.Data.DataRow
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal ApplicationPlanningRoleSettingHistory CreateMember(DataRow dr)
		{
			ApplicationPlanningRoleSettingHistory __ApplicationPlanningRoleSettingHistory = m_Root.Factory.CreateApplicationPlanningRoleSettingHistory(m_Root, m_Parent);
			
			if (__ApplicationPlanningRoleSettingHistory != null)
			{
				__ApplicationPlanningRoleSettingHistory.RefreshStamp(dr);
			}
			return __ApplicationPlanningRoleSettingHistory;
		}
		#endregion

		#region Enumerator
		private ApplicationPlanningRoleSettingHistoriesEnumerator GetEnumerator()
		{
		    return new ApplicationPlanningRoleSettingHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		///   This class is a wrapper to the Enumerator because we need to
		///   return the <code>ApplicationPlanningRoleSettingHistory</code> object.
		/// </summary>
		///
		public class ApplicationPlanningRoleSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationPlanningRoleSettingHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationPlanningRoleSettingHistory Current
			{
				get
				{
					object x = baseEnumerator.Current;
					// Each base entry is a DictionaryEntry whose Value is the history object,
					// which is why the cast goes through Value.
					return (ApplicationPlanningRoleSettingHistory)((DictionaryEntry)x).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
}
