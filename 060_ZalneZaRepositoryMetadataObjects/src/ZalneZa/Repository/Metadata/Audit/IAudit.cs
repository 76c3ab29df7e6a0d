/*
 * The audit entry point has eight overloads. Each event is given as an AuditEvent or an int,
 * optionally with a project, extra AuditData, or both.
 */
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Audit
{
	public interface IAudit
	{
		void Audit(AuditEvent auditEvent);
		void Audit(int auditEvent);
		void Audit(AuditEvent auditEvent, AuditData data);
		void Audit(int auditEvent, AuditData data);
		void Audit(AuditEvent auditEvent, Project project);
		void Audit(int auditEvent, Project project);
		void Audit(AuditEvent auditEvent, Project project, AuditData data);
		void Audit(int auditEvent, Project project, AuditData data);
	}
}
