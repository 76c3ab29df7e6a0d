/*
 * A mutable key/value pair hidden from COM, whose ToString shows both, for example "Key = a, Value
 * = 1".
 */
using FendeZo;

namespace FendeZo
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	internal struct CacheEntry
	{
		private object _key;
		private object _value;
		public object Key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
		public override string ToString()
		{
			return string.Format("Key = {0}, Value = {1}", Key, Value);
		}
	}
}
