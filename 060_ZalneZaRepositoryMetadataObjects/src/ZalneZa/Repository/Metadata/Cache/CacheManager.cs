/*
 * Holds data objects in one Cache keyed by ObjectId. A timer compacts the cache every
 * CacheExpirationInterval milliseconds, which is five minutes, and logs the count before and
 * after. Callers add, look up, remove or lazily create objects. Typed lookups check the cached
 * object's type and throw on a mismatch. The visibility lookup reports a cache hit separately from
 * whether the user may see the object. Dispose stops the timer and then clears the cache.
 */
using System;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Cache
{
	/// <summary>
	/// Quản lý các Cache trên Client/Server context.
	/// </summary>
	internal sealed class CacheManager : IDisposable
	{
		#region Singleton's constructor and disposer

		private const int CacheExpirationInterval = 300000;

		private Cache _cacheObjects;
		private Timer _cacheTimer;

		public CacheManager()
		{
			_cacheObjects = new Cache();
			// The timer gets the same due time and period, so the first compaction runs one
			// interval after construction and then repeats on a thread-pool thread.
			_cacheTimer = new Timer(delegate(object state)
			                        {
			                        	CompactCaches();
			                        }, null, CacheExpirationInterval, CacheExpirationInterval);
		}

		public void Clear()
		{
			_cacheObjects.Clear();
		}

		public void AddObject(DataObjectBase dataObject)
		{
			_cacheObjects.Insert(dataObject.Id, dataObject);
		}

		public T GetObject<T>(ObjectId id) where T : DataObjectBase
		{
			var item = _cacheObjects.Get(id);
			if (item != null)
			{
				var result = item as T;

				// Nếu ép kiểu (cast) thất bại thì báo lỗi
				if (result == null)
				{
					// An entry under this id with another type is treated as inconsistent data
					// rather than a miss, so a cached object is never returned as null.
					throw new InconsistentDataException(GetType(),
					                                    "Data object type inconsistency. Type of the object '{0}' in cache is '{1}', but required type is '{2}'.",
					                                    id,
					                                    item.GetType(),
					                                    typeof (T));
				}

				return result;
			}

			return null;
		}

		public object GetObject(ObjectId id)
		{
			return _cacheObjects.Get(id);
		}

		/// <summary>
		/// Lấy đối tượng trong Cache hiển thị được với người dùng.
		/// </summary>
		/// <typeparam name="T">Kiểu dữ liệu đối tượng</typeparam>
		/// <param name="user">Người dùng</param>
		/// <param name="id">Guid</param>
		public bool GetObjectIfVisible<T>(UserDescriptor user, ObjectId id, out T dataObject) where T : DataObjectBase
		{
			var result = GetObject<T>(id);
			if (result != null)
			{
				// Kiểm tra hiển thị person/folder
				dataObject = result.IsVisibleToMe(user) ? result : null;
				// True means the object was found in the cache, even when it is hidden from the
				// user and dataObject is null; false means the id was not cached.
				return true;
			}

			dataObject = null;
			return false;
		}

		public void RemoveObject(ObjectId id)
		{
			_cacheObjects.Remove(id);
		}

		public DataObjectBase GetOrAddObject(ObjectId id, Func<DataObjectBase> dataObjectFactory)
		{
			// The result of GetOrAdd is cast with as, so a value that is not a DataObjectBase
			// comes back as null.
			return _cacheObjects.GetOrAdd(id, dataObjectFactory, CacheItemLifetime.Temporary) as DataObjectBase;
		}

		#endregion

		#region Internal

		internal void Compact()
		{
			_cacheObjects.Compact();
		}

		#endregion

		#region Private

		private void CompactCaches()
		{
			int oldCount = _cacheObjects.Count;
			Compact();
			ApplicationContext.Log.Info(GetType(), 2723, "Object cache compacted from {0} to {1}.",
										oldCount, _cacheObjects.Count);
		}

		private class InvalidWaitHandle : WaitHandle
		{
			private InvalidWaitHandle() {}

			static InvalidWaitHandle _instance;
			public new static WaitHandle Instance
			{
				get { return _instance ?? (_instance = new InvalidWaitHandle()); }
			}

			[Obsolete]
			public override IntPtr Handle
			{
				get { return WaitHandle.InvalidHandle; }
				set { throw new InvalidOperationException(); }
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_cacheTimer != null)
			{
				// Stopping the timer first prevents new compaction callbacks. The null check and
				// reset turn a second Dispose call into a no-op, and that second call skips the
				// cache clear.
				_cacheTimer.Change(Timeout.Infinite, Timeout.Infinite);
				_cacheTimer.Dispose(InvalidWaitHandle.Instance);
				_cacheTimer = null;

				_cacheObjects.Clear();
			}
		}

		#endregion
	}
}
