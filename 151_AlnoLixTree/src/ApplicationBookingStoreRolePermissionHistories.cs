#region Header

using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only collection of history versions for one parent, keyed by StampVersion. It is filled
	/// from the database when Init is called.
	/// </summary>
	public class  ApplicationBookingStoreRolePermissionHistories:DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		/// <summary>
		/// Default contructor.
		/// </summary>
		internal ApplicationBookingStoreRolePermissionHistories ()
		{
			m_diction = this;
		}

		/// <summary>
		/// Gets a value indicating whether the Dictionary object 
		/// contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the Dictionary object</param>
		/// <returns>True if the Collection object 
		/// contains an element with the specified key; otherwise, false.</returns>
		public bool Contains(long key)
		{
			// Keys are added as the StampVersion value itself. A long only matches if the stored
			// key is boxed as a long too, because boxed values of different types never compare
			// equal.
			return m_diction.Contains(key);
		}
		#endregion

		/// <summary>
		/// Inherited member to handle cache related stuff. Dummy for ApplicationBookingStoreRolePermissionHistories.
		/// </summary>
		public void Clear()
		{
		}

		/// <summary>
		/// Init is used to take information from the enclosing root object and its parent object to 
		/// create collection that are needed for initialization of the objects of ApplicationBookingStoreRolePermissionHistories collection.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;

			// A null Parent keeps any parent that was set before. With no parent at all,
			// GetMembers fails when it reads the parent's type and id.
			if (Parent != null)
				this.m_Parent = Parent;

			this.InitializeCollection();
		}

		/// <summary>
		/// Initialize the collection ApplicationBookingStoreRolePermissionHistories of the parent.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// The database is only queried while the collection is empty, so calling Init again
			// does not reload or duplicate entries.
			if (this.Count == 0)
			{
				this.GetMembers();
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Get the ApplicationBookingStoreRolePermissionHistories collecton of objects
		/// </summary>
		private void GetMembers()
		{
			try
			{
				DataTable dt;
				
				// History rows are selected by the parent's object type together with its
				// upper-cased id.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
				{
					ApplicationBookingStoreRolePermissionHistory Member;
					
					Member = CreateMember(dr);
					if (Member != null)
						AddMemberToCollection(Member);
				}
			}
			catch(Exception ex)
			{
				// Rethrowing with throw ex resets the exception's stack trace to this line.
				throw ex;
			}
		}

		/// <summary>
		/// Method to add a ApplicationBookingStoreRolePermissionHistory to the ApplicationBookingStoreRolePermissionHistories collection.
		/// </summary>
		/// <param name="Obj">Object that is being added to the ApplicationBookingStoreRolePermissionHistories collection</param>
		internal void AddMemberToCollection (ApplicationBookingStoreRolePermissionHistory Obj)
		{
			// Add the item to the Dictionary object.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		#region Indexers

		/// <summary>
		/// Default indexer of the ApplicationBookingStoreRolePermissionHistories collection.
		/// </summary>
		public ApplicationBookingStoreRolePermissionHistory this[int index] {
			
			get {
				int 										count;
				ApplicationBookingStoreRolePermissionHistory 					retVal;
				
				count = -1;
				retVal = null;
				ApplicationBookingStoreRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
				{
					// Position-based access walks the hashtable from the start on every call, so
					// each lookup costs O(n). The order follows the hash table, not the versions.
					// An index that is out of range returns null.
					while( myEnumerator.MoveNext() )
					{
						count ++;
						retVal = myEnumerator.Current;
						if (count == index)
							return retVal;
					}
					return null;
				}
			}
		}

		private ApplicationBookingStoreRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingStoreRolePermissionHistoriesEnumerator (base.GetEnumerator());
		}

		/// <summary>
		/// Returns a ApplicationBookingStoreRolePermissionHistory object by its StampTime. Use this if you want to 
		/// use an exact timestamp of a History object. This method maily is 
		/// used internally by the history class.
		/// </summary>
		public ApplicationBookingStoreRolePermissionHistory this[DateTime Index] {
			get{
				
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// This method fetches a ApplicationBookingStoreRolePermissionHistory object by its StampTime
		/// </summary>
		/// <param name="TimeStamp">DateTime StampTime</param>
		/// <returns>A ApplicationBookingStoreRolePermissionHistory object on success; otherwise an null value.</returns>
		private ApplicationBookingStoreRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationBookingStoreRolePermissionHistory retVal;
			
			retVal = null;
			ApplicationBookingStoreRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
			{
				while( myEnumerator.MoveNext() )
				{
					retVal = myEnumerator.Current;
					
					if (retVal != null)
					{
						// Only an exact DateTime match is found. A time that differs by a single
						// tick returns null.
						if (retVal.StampTime.Equals(TimeStamp))
							return retVal;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the ApplicationBookingStoreRolePermissionHistory object with the exact Version 
		/// provided as search parameter. Returns NULL if no ApplicationBookingStoreRolePermissionHistory object 
		/// could be found.
		/// 
		/// </summary>
		/// <returns>A ApplicationBookingStoreRolePermissionHistory object on success; otherwise an null value.</returns>
		public ApplicationBookingStoreRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ApplicationBookingStoreRolePermissionHistory retVal;
			
			retVal = null;
			ApplicationBookingStoreRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
			{
				while( myEnumerator.MoveNext() )
				{
					retVal = myEnumerator.Current;
					
					// This is a linear scan rather than a key lookup, so it does not depend on the
					// boxed type of the key.
					if (retVal.StampVersion == Version)
						return retVal;
				}
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Create a new ApplicationBookingStoreRolePermissionHistory object and refresh it with values from the 
		/// DataRow provided as parameter.
		/// </summary>
		/// <param name="dr">A DataRow that contains information to refresh the ApplicationBookingStoreRolePermissionHistory object.</param>
		protected internal ApplicationBookingStoreRolePermissionHistory CreateMember(DataRow dr)
		{
			ApplicationBookingStoreRolePermissionHistory retVal;
			
			retVal = m_Root.Factory.CreateApplicationBookingStoreRolePermissionHistory(m_Root, m_Parent);
			if (retVal != null)
				retVal.RefreshStamp(dr);
			return retVal;
		}
		public class ApplicationBookingStoreRolePermissionHistoriesEnumerator
		{
				private System.Collections.IEnumerator baseEnumerator;
				
				public ApplicationBookingStoreRolePermissionHistoriesEnumerator (System.Collections.IEnumerator baseEnum)
				{
					baseEnumerator = baseEnum;
				}

				public bool MoveNext()
				{
					return baseEnumerator.MoveNext();
				}

				public ApplicationBookingStoreRolePermissionHistory Current {
					get {
						object 									o;
						
						o = baseEnumerator.Current;
						// Each base item is a DictionaryEntry, and its Value holds the history
						// object.
						return (ApplicationBookingStoreRolePermissionHistory)((DictionaryEntry)o).Value;
					}
				}

				public void Reset()
				{
					baseEnumerator.Reset();
				}
		}
	}
}
