using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// How long the cache holds an entry: a temporary entry is held weakly and lives only while
	/// the client still references the object; a permanent one stays until Clear.
	/// </summary>
	[ComVisible(false)]
	internal enum CacheItemLifetime
	{
		Temporary = 0,
		Permanent = 1,
	}

	/// <summary>
	/// The keyed store of the CacheManager.
	/// </summary>
	[ComVisible(false)]
	internal sealed class Cache
	{
		private readonly Hashtable m_Items = new Hashtable();

		public void Insert(object key, object value)
		{
			Insert(key, value, CacheItemLifetime.Temporary);
		}

		public void Insert(object key, object value, CacheItemLifetime lifetime)
		{
			m_Items[key] = lifetime == CacheItemLifetime.Permanent ? value : new WeakReference(value);
		}

		public object Get(object key)
		{
			object item = m_Items[key];
			WeakReference weak = item as WeakReference;
			if (weak == null)
				return item;
			object value = weak.Target;
			if (value == null)
				m_Items.Remove(key);
			return value;
		}

		public void Clear()
		{
			m_Items.Clear();
		}
	}
}
