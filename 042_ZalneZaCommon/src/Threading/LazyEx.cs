using System;
using System.Threading;

namespace ZalneZa.Common.Threading
{
	/// <summary>Maintains a reference to a shared value and provides a thread-safe mechanism for lazy initialization.</summary>
	/// <typeparam name="T">Reference type (class) contained by the lazy reference.</typeparam>
	public sealed class LazyEx<T> where T : class
	{
		private readonly object _syncRoot;
		private T _value;

		public LazyEx()
		{
			_syncRoot = new object();
		}

		/// <summary>
		/// Sharing a syncRoot with other code lets callers serialize this value with their own
		/// state, but any lock they hold also blocks readers here.
		/// </summary>
		public LazyEx(object syncRoot)
		{
			_syncRoot = syncRoot;
		}

		/// <summary>Gets the value for this lazy instance in a thread safe manner.</summary>
		/// <returns>Current value for this sharable instance.</returns>
		public T Value
		{
			get { return Get(); }
		}

		/// <summary>Gets the value for this lazy instance in a thread safe manner.</summary>
		/// <returns>Current value for this sharable instance.</returns>
		public T Get()
		{
			lock (_syncRoot)
			{
				return _value;
			}
		}

		/// <summary>
		/// Gets the value for this lazy instance in a thread safe manner.
		/// If value does not exist (i.e. is null), uses the provided function to create new instance of value and returns it.
		/// </summary>
		/// <param name="factory">'Factory' function called to create and return a new instance of a value if existing value is null.</param>
		/// <returns>Current value for this sharable instance.</returns>
		public T Get(Func<T> factory)
		{
			// Unlocked fast path: once a non-null value is published, callers skip the lock.
			T value = _value;
			if (value == null)
			{
				lock (_syncRoot)
				{
					//double checking here, to see what else transpired while that thread got the lock
					if (_value == null)
					{
						// factory runs inside the lock, so it must not block on this syncRoot from
						// another thread; a null result leaves the value empty and the factory
						// runs again on the next call.
						Volatile.Write(ref _value, factory());
					}
					value = _value;
				}
			}
			return value;
		}

		/// <summary>Sets the value for this lazy instance in a thread safe manner.</summary>
		/// <param name="value">Value to set for lazy instance.</param>
		public void Set(T value)
		{
			lock (_syncRoot)
			{
				// The volatile write pairs with the unlocked read in Get(factory) so other threads
				// see the new reference.
				Volatile.Write(ref _value, value);
			}
		}

		/// <summary>Clears any existing value from the lazy instance in a thread safe manner.</summary>
		/// <returns>The value which was previously stored in the lazy instance.</returns>
		public T Clear()
		{
			T value;
			lock (_syncRoot)
			{
				value = default(T);
				// The old value is captured before clearing, so the caller gets what was stored,
				// or null when empty.
				Volatile.Write(ref value, _value);
				Volatile.Write(ref _value, null);
				return value;
			}
		}

		/// <summary>Performs an action against the value if the value really exists.</summary>
		/// <param name="action">Action to perform against existing value (if any).</param>
		public void Perform(Action<T> action)
		{
			// The lock is released before action runs, so the value may be replaced or cleared
			// while the action uses it.
			T value = Get();
			if (value != null)
			{
				action(value);
			}
		}

		/// <summary>Performs a function against the value if the value really exists.</summary>
		/// <param name="function">Function to perform against existing value (if any).</param>
		/// <returns>Value of type TResult as a result of the function call.</returns>
		public TResult Perform<TResult>(Func<T, TResult> function)
		{
			T value = Get();
			if (value == null)
			{
				return default(TResult);
			}
			return function(value);
		}
	}
}
