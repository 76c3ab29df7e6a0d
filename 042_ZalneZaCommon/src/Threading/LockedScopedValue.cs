using System;
using System.Threading;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Threading
{
	/// <summary>Acquires lock on a reference type when instantiated or when calling Scope() and releases
	/// the lock when disposed or when calling Descope().</summary>
	/// <typeparam name="T">Reference type (class) to hold lock on.</typeparam>
	public sealed class LockedScopedValue<T> : IScopedValue<T>, IDisposable where T : class
	{
		/// <summary>
		/// value must not be null, because Monitor.Enter on null throws.
		/// </summary>
		public LockedScopedValue(T value, bool scopeImmediately = true)
		{
			ArgumentValidator.IsNotNull("value", value);

			Value = value;

			if (scopeImmediately)
			{
				Scope();
			}
		}

		#region IScopedValue<T> Members

		public T Value { get; private set; }

		public void Scope()
		{
			// Monitor is re-entrant; each Scope call needs a matching Descope from the same
			// thread.
			Monitor.Enter(Value);
		}

		public void Descope()
		{
			// Throws SynchronizationLockException if this thread does not hold the lock, so
			// Dispose after Descope fails.
			Monitor.Exit(Value);
			GC.SuppressFinalize(this);
		}

		public void Dispose()
		{
			Descope();
		}

		#endregion
	}
}
