using System.Diagnostics;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	///   Represents a read-only key/value pair.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class ReadOnlyPair<TKey, TValue>
	{
		/// <summary>
		///   Storage for the <see cref="Key" />
		/// </summary>
		private readonly TKey _key;

		/// <summary>
		///   Storage for the <see cref="Value" />
		/// </summary>
		private readonly TValue _value;

		/// <summary>
		///   Initializes a new instance of the <see cref = "ReadOnlyPair{TKey, TValue}" /> class.
		/// </summary>
		/// <param name = "key">The key.</param>
		/// <param name = "value">The value.</param>
		public ReadOnlyPair(TKey key, TValue value)
		{
			// Only the key must be non-null; a null value is allowed and stored as given.
			ArgumentValidator.IsNotNull("key", key);

			_key = key;
			_value = value;
		}

		/// <summary>
		///   Gets the key.
		/// </summary>
		/// <value>The key.</value>
		public TKey Key
		{
			get { return _key; }
		}

		/// <summary>
		///   Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public TValue Value
		{
			get { return _value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay
		{
			// Relies on the key being non-null, which the constructor enforces, so ToString can be
			// called without a check.
			get { return Key.ToString(); }
		}
	}
}
