/*
 * Enumerable audit events with a count and an Int32 indexer.
 */
using System;
using System.Collections.Generic;


namespace ZalneZa.Repository.Metadata.Audit
{
	public interface IAuditEvents : IEnumerable<AuditEvent>
	{
		new Int32 Count { get; }
		AuditEvent this[Int32 id] { get; }
	}
}
