/*
 * Defines the shared pieces of the object cache: a lifetime flag for entries, a key and value pair
 * whose ToString prints both parts, and an enumerator contract that exposes the current entry
 * along with its key and value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Cache
{
	internal enum CacheItemLifetime
	{
		/// <summary>
		/// Tồn tại 1 khoảng thời gian nào đó
		/// </summary>
		Temporary = 0,

		/// <summary>
		/// Tồn tại mãi mãi
		/// </summary>
		Permanent = 1
	}

	internal struct CacheEntry
	{
		/// <summary>
		/// Lấy/Set khóa của từ điển
		/// </summary>
		public object Key { get; set; }

		/// <summary>
		/// Lấy/Set giá trị của từ điển
		/// </summary>
		public object Value { get; set; }

		public override string ToString()
		{
			return string.Format("Key = {0}, Value = {1}", Key, Value);
		}
	}

	internal interface ICacheEnumerator : IEnumerator, IDisposable
	{
		CacheEntry Entry { get; }

		object Key { get; }

		object Value { get; }
	}
}
