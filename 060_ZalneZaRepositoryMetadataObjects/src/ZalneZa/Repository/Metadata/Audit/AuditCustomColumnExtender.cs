/*
 * Maps each audit custom column to the longest string it may hold, and trims strings to that
 * length.
 */
using System;

namespace ZalneZa.Repository.Metadata.Audit
{
	public static class AuditCustomColumnExtender
	{
		private const int _s2000 = 2000;
		private const int _s500 = 500;
		private const int _s200 = 200;
		private const int _s72 = 72;

		public static int MaximumLength(this AuditCustomColumn value)
		{
			switch (value)
			{
				case AuditCustomColumn.Cust1S72:
				case AuditCustomColumn.Cust2S72:
				case AuditCustomColumn.Cust3S72:
					return _s72;
				case AuditCustomColumn.Cust1S200:
				case AuditCustomColumn.Cust2S200:
				case AuditCustomColumn.Cust3S200:
					return _s200;
				case AuditCustomColumn.Cust1S500:
				case AuditCustomColumn.Cust2S500:
				case AuditCustomColumn.Cust3S500:
					return _s500;
				case AuditCustomColumn.Cust1S2000:
				case AuditCustomColumn.Cust2S2000:
				case AuditCustomColumn.Cust3S2000:
					return _s2000;
				case AuditCustomColumn.CustText1:
				case AuditCustomColumn.CustText2:
					// Free-text columns report Int32.MaxValue, so EnsureLength never shortens
					// them.
					return Int32.MaxValue;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Null or empty strings pass through unchanged. Otherwise the string is cut to the
		/// column's limit, so a 100-character value for Cust2S72 becomes its first 72 characters.
		/// The ref parameter replaces the caller's variable.
		/// </summary>
		public static void EnsureLength(this AuditCustomColumn value, ref string data)
		{
			if (String.IsNullOrEmpty(data))
				return;

			var length = MaximumLength(value);
			if (data.Length > length)
				data = data.Substring(0, length);
		}
	}
}
