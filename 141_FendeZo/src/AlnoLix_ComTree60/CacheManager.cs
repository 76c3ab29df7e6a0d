using System;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60 {
	/// <summary>The Cache Manager manages loaded objects for the client. It avoids that for the same object more than one object is created. </summary>
	[ComVisible(false)]
	internal sealed class CacheManager {

		[System.ComponentModel.Browsable(false)]
		private Cache m_ObjectCache;
		private Cache m_TypeCache;
		
		/// <summary>
		/// The Constructor creates the object cache and the type cache.
		/// </summary>
		public CacheManager()
		{
			m_ObjectCache = new Cache();
			m_TypeCache = new Cache();
		}

		/// <summary>
		/// The method removes all loaded ojects from the cache.
		/// </summary>
		public void Clear()
		{
			m_ObjectCache.Clear();
			m_TypeCache.Clear();
		}

		/// <summary>
		/// The method inserts the object in the hashtable which has been loaded from the database.
		/// </summary>
		/// <param name="Object">DWCore Object instance to be added to the collection.</param>
		public void AddObject(ITreeBase Object)
		{
			// Inserting under the object's Guid keeps one instance per ID for later GetObject
			// lookups.
			m_ObjectCache.Insert(Object.Identification(), Object);
		}

		/// <summary>
		/// Get the object with the given ID from the cache.
		/// </summary>
		/// <param name="ID">Guid of the object.</param>
		/// <returns>Instance if the object exists in the hashtable. Otherwise null.</returns>
		public ITreeBase GetObject(Guid ID)
		{
			// A Guid not in the cache returns null.
			return (ITreeBase)m_ObjectCache.Get(ID);
		}

		/// <summary>
		/// Set the timestamp for an objecttype to the current datetime
		/// </summary>
		/// <param name="ObjectType">The type of the object</param>
		public void ObjectTypeSetTime(string ObjectType)
		{
			// Entries are permanent, so a type timestamp stays until Clear is called, and each
			// call replaces the previous time.
			this.m_TypeCache.Insert(ObjectType, DateTime.Now, CacheItemLifetime.Permanent);
		}
	
		/// <summary>
		/// Returns whether the cached timestamp is newer than the given time
		/// </summary>
		/// <param name="ObjectType">Objecttype for that an timestamp is saved.</param>
		/// <param name="time">Timestamp which be compared.</param>
		public bool ObjectTypeIsTimeNewer(string ObjectType,DateTime time)
		{	
			// A type never stamped returns false, so the caller treats its data as not newer.
			object dt =  this.m_TypeCache.Get(ObjectType);
			if (dt != null)
			{
				DateTime TimeStampCache = (DateTime) dt;
				// The comparison is strict: a cached time equal to the given time returns false.
				return TimeStampCache > time;
			}
			else
			{
				return false;
			}				
		}		
	}
}
