using System;
using System.Collections;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ReportingPOVSetting objects.
	/// </summary>
	public class ReportingPOVSettings : DataCollectionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected internal ReportingPOVSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#region IReportingPOVSettings Members

		/// <summary>
		/// Override for Enumerator
		/// </summary>
		/// <returns></returns>
		public ReportingPOVSettings.ReportingPOVSettingsEnumerator GetEnumerator()
		{
			// The timestamp is checked and the collection accessed before enumeration starts, so
			// callers enumerate current members.
			CheckTimeStamp();
			OnAccess();
			return new ReportingPOVSettings.ReportingPOVSettingsEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Create a collection from the trashcan based on current WC.
		/// </summary>
		/// <returns></returns>
		public ReportingPOVSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// Trash results go into a separate read-only collection with no parent, sharing this
			// root and where clause.
			ReportingPOVSettings bin = new ReportingPOVSettings(null, true);
			bin.m_isTrash = true;
			bin.Root(this.Root());
			bin.m_WhereClause = this.m_WhereClause;

			foreach (DictionaryEntry trash in m_trashcan)
			{
				ReportingPOVSetting newObj = (ReportingPOVSetting)trash.Value;
				// Null cache entries are skipped.
				if (newObj != null)
				{
					bin.m_diction.Add(newObj.Identification(), newObj);
				}

			}

			// The server is asked only when the cached trash yields nothing. Results are stored in
			// m_trashcan so the next call can use the cache.
			if (bin.Count == 0)
			{
				// Get from server...
				try
				{
					bin.Refresh(true);
					foreach (ReportingPOVSetting member in bin)
					{
						m_trashcan[member.Identification()] = member;
					}
				}
				catch (Exception ex)
				{
					// Server errors are logged and swallowed. The caller then gets null, just as
					// for an empty trashcan.
					LOG.WriteError(ex);
				}

			}
			if (bin.Count == 0)
			{
				// Returns null rather than an empty collection.
				return null;
			}
			return bin;
		}

		/// <summary>
		/// Get object based on a ID
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public ReportingPOVSetting this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ReportingPOVSetting o = (ReportingPOVSetting)this.m_diction[key];
				// A missing id gives null, unless the root's IndexerThrowsException is set, in
				// which case it throws.
				if (o == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}

				return o;
			}
		}
		/// <summary>
		/// Get object depending on index in the reader
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public ReportingPOVSetting this[int Index]
		{
			get
			{
				int pos = -1;
				ReportingPOVSetting dataObj = null;
				// Without an order list, the collection is walked in enumeration order. The index
				// counts from 0, and an index past the end or below 0 gives null.
				if (this.m_orderlist == null)
				{
					// Prepare orderlist
					ReportingPOVSettings.ReportingPOVSettingsEnumerator iter = this.GetEnumerator();
					while (iter.MoveNext())
					{
						pos++;
						dataObj = iter.Current;
						if (pos == Index)
						{
							return dataObj;
						}
					}

				}
				else
				{
					// Lets start by adding members that does not exists in the
					// ordered list...
					if (Index >= this.m_orderlist.Count)
					{
						// we have to check the collection...
						DataObjectBase member;
						Guid key;
						foreach (DictionaryEntry dict in this.m_diction)
						{
							member = (DataObjectBase)dict.Value;
							key = member.Identification();
							if (!this.m_orderlist.ContainsValue(key))
							{
								// This one is not in the ordered list so add...
								this.m_orderlist.Add(this.m_orderlist.Count, member.Identification());
							}
						}
					}
					if (Index < this.m_orderlist.Count)
					{
						Guid theKey = this.m_orderlist[Index];
						// Resolved through the id indexer, so a missing member may throw when
						// IndexerThrowsException is set.
						return this[theKey];
					}
				}


				return null;
			}
		}

		/// <summary>
		/// Get object based on Name
		/// </summary>
		/// <param name="memberName"></param>
		/// <returns></returns>
		public ReportingPOVSetting this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ReportingPOVSetting o = this.Name(memberName);
				if (o == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return o;
			}
		}
		/// <summary>
		/// Search a collection for name
		/// </summary>
		/// <param name="name">name to search for</param>
		/// <returns>True or False</returns>
		public bool ContainsName(string name)
		{
			// Calls Name directly, so it never throws for a missing name, whatever
			// IndexerThrowsException says.
			return (this.Name(name) != null);
		}
		/// <summary>
		/// Returns object with specified name
		/// </summary>
		/// <param name="membername"></param>
		/// <returns></returns>
		private ReportingPOVSetting Name(string membername)
		{
            // A null name never matches.
            if (membername == null)
                return null;

            ReportingPOVSetting ret = null;
            ReportingPOVSettings.ReportingPOVSettingsEnumerator iter = this.GetEnumerator();
            while (iter.MoveNext())
            {
                ret = iter.Current;
                // The match is case-insensitive using the current culture's upper case. The first
                // match in enumeration order wins, and members without a name are skipped.
                if (ret != null && ret.Name != null && ret.Name.ToUpper().Equals(membername.ToUpper()))
                    return ret;
            }
            return null;

 		}
		#endregion

		#region Internal properties
		/// <summary>
		/// Defines the Type of this object
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return "ReportingPOVSetting";
		}

		/// <summary>
		/// Returns the columns name for the identification column.
		/// These names are used in SQL command texts, for example:
		/// select id from myTable;
		/// where Identification column = id
		/// </summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

        /// <summary>
        /// When object belongs to one of the groups CLASSIC_AIS, SSO_READONLY, SSO_CAN_CHECKOUT, SSO_CAN_CHANGE
        /// return OBJECTGROUP_SSO value.
        /// </summary>
        /// <returns></returns>
        internal override bool IsSsoMember()
        {
            return false;
        }
		/// <summary>
		/// Can this type have more than one type as parent database.
		/// For example: OBJECTS and TRASHCAN
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// Can be Checkedout or not
		/// </summary>
		/// <returns></returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		#endregion

		#region Class specific properties
		/// <summary>
		/// Return the parent object
		/// </summary>
		internal ReportingPOV Parent
		{
			get
			{
				return (ReportingPOV)m_Parent;
			}
		}
		#endregion

		#region Class specific methods
		/// <summary>
		/// Create a new object based on a DataRow returned from SQL server.
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{

			// The ID column must hold a Guid string, or the constructor throws FormatException.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingPOVSetting o = Root().Factory.CreateReportingPOVSetting(id, this, this.IsReadOnly);
			// The row is copied only into objects that are not yet valid and not checked out, so
			// local checked-out edits are not overwritten.
			if (o != null && !o.IsValid && !o.IsCheckedout)
			{
				o.Refresh(dr);
			}
			#region Object Status
			// Is it deleted, changed...
			try
			{
				// Any failure here, such as a missing or non-numeric StampStatus, is swallowed.
				// PostInitialize is then skipped as well.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status, false);
                // Extra initializtiona after setting up an object.
                o.PostInitialize();
			}
			catch (Exception)
			{
			}
			#endregion

			return o;
		}
		/// <summary>
		/// Createan new objects int the collection
		/// </summary>
		public ReportingPOVSetting Add()
		{
			// Uses a new random id.
			return Add(Guid.NewGuid());

		}
		/// <summary>
		/// Create a new object with a given id.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ReportingPOVSetting Add(Guid id)
		{
			OnAccess();
			ReportingPOVSetting o = null;
			// A read-only collection throws instead of creating an object. A null result from the
			// factory returns null without adding anything.
			if (!this.IsReadOnly)
			{
				ReportingPOVSetting newObj = Root().Factory.CreateReportingPOVSetting(id, this, this.IsReadOnly);
				if (newObj != null)
				{
					// The new object is marked new and linked to the parent's id before
					// PostInitialize runs and before it joins the collection.
					newObj.InitStatus(EObjectStatus.Inserted, true);
					newObj.IDReportingPOV = m_Parent.Identification();

					// Extra initializtiona after setting up an object.
					newObj.PostInitialize();
					// Add the member to the collection...
					AddMemberToCollection(newObj);
					o = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return o;
		}
		#endregion

		#region Internal classes
		/// <summary>
		/// Enumerator class for this collection
		/// </summary>
		public class ReportingPOVSettingsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			/// <summary>
			/// Constructor for the Enumerator
			/// </summary>
			/// <param name="baseEnum"></param>
			public ReportingPOVSettingsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;

			}
			/// <summary>
			/// Check that we have more objects
			/// </summary>
			/// <returns></returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();

			}
			/// <summary>
			/// Get object at current index in the DictionaryEntry
			/// </summary>
			public ReportingPOVSetting Current
			{
				get
				{
					Object o = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items. The setting is their
					// Value.
					return (ReportingPOVSetting)((DictionaryEntry)o).Value;
				}
			}
			/// <summary>
			/// Reset the enumerator
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
