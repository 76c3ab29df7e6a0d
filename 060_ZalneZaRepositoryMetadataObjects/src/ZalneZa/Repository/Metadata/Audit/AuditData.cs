/*
 * Holds one string slot per AuditCustomColumn value for an audit with a given id, and subclasses
 * fill those slots through named properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Audit
{
	public abstract class AuditData
	{
		private static int _size = Enum.GetValues(typeof(AuditCustomColumn)).Length;
		private List<string> _values;

		protected AuditData(int auditId)
		{
			ArgumentValidator.IsGreaterThan("auditId", auditId, 0);
			
			_values = new List<string>(_size);
			// Pre-filling with nulls makes the list as long as the enum, so Get and Set can index
			// by the column's numeric value, provided the enum values run from 0 to the member
			// count minus one.
			_values.AddRange(Enumerable.Repeat<string>(null, _size));
			
			AuditId = auditId;
		}

		public int AuditId { get; private set; }

		public void Clear()
		{
			for (var i = 0; i < _size; i++)
			{
				_values[i] = null;
			}
		}

		internal List<string> BuildData()
		{
			// Returns the live list, not a copy, so later Set or Clear calls change what the
			// caller holds.
			return _values;
		}

		protected string Get(AuditCustomColumn column)
		{
			return _values[(int) column];
		}

		protected void Set(AuditCustomColumn column, string value)
		{
			_values[(int) column] = value;
		}
	}
}
