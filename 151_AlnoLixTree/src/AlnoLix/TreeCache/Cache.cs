using System;
using System.Collections;

namespace AlnoLix.TreeCache
{
	/// <summary>
	/// The keyed store of the tree's CacheManager: a temporary entry is held weakly and lives while the object is
	/// referenced elsewhere; a permanent one stays until Clear. Compact drops the temporary entries that are gone.
	/// </summary>
	internal sealed class Cache
	{
		private readonly Hashtable m_Items = new Hashtable();

		public int Count
		{
			get { lock (m_Items) return m_Items.Count; }
		}

		public void Insert(object key, object value)
		{
			Insert(key, value, CacheItemLifetime.Temporary);
		}

		public void Insert(object key, object value, CacheItemLifetime lifetime)
		{
			lock (m_Items)
				m_Items[key] = lifetime == CacheItemLifetime.Temporary ? new WeakReference(value) : value;
		}

		public object Get(object key)
		{
			object item;
			lock (m_Items) item = m_Items[key];
			WeakReference weak = item as WeakReference;
			return weak != null ? weak.Target : item;
		}

		public void Clear()
		{
			lock (m_Items) m_Items.Clear();
		}

		public void Compact()
		{
			lock (m_Items)
			{
				ArrayList dead = new ArrayList();
				foreach (DictionaryEntry entry in m_Items)
				{
					WeakReference weak = entry.Value as WeakReference;
					if (weak != null && !weak.IsAlive)
						dead.Add(entry.Key);
				}
				foreach (object key in dead)
					m_Items.Remove(key);
			}
		}
	}
}
