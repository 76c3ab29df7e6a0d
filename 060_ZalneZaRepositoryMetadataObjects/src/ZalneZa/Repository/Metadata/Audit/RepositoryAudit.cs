/*
 * Implements IAudit by validating the arguments of each Audit overload and funnelling it into the
 * private DoAudit, which forwards the event id, an optional project and optional audit data to the
 * repository's AuditNonSoa. Overloads taking an AuditEvent use its Id, while the int overloads
 * take the id directly and have no event object to null-check. Overloads that receive AuditData
 * require the event id to equal data.AuditId, and otherwise throw AuditException before the
 * repository is called.
 */
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using Project = ZalneZa.Repository.Metadata.Objects.Project;

namespace ZalneZa.Repository.Metadata.Audit
{
    internal class RepositoryAudit : IAudit
    {
        private Repository _repository;

        public RepositoryAudit(Repository repository)
        {
            // Rejecting a null repository here lets DoAudit call it without any further check.
            ArgumentValidator.IsNotNull("repository", repository);
            _repository = repository;
        }

        //Audit event.
        public void Audit(AuditEvent auditEvent)
        {
            ArgumentValidator.IsNotNull("auditEvent", auditEvent);
            // Passing null for both project and data means only the event id reaches the
            // repository.
            DoAudit(auditEvent.Id, null, null);
        }

        //Audit event.
        public void Audit(int auditEvent)
        {
            DoAudit(auditEvent, null, null);
        }

        //Audit event + audit data.
        public void Audit(AuditEvent auditEvent, AuditData data)
        {
            ArgumentValidator.IsNotNull("auditEvent", auditEvent);
            ArgumentValidator.IsNotNull("data", data);

            // Each AuditData subclass hands its event to the base constructor, so pairing an event
            // with data built for an event with a different id throws here.
            if (auditEvent.Id != data.AuditId)
                throw new AuditException(GetType(), "Audit ID does not correspond to audit data provided.");

            DoAudit(auditEvent.Id, null, data);
        }
        
        //Audit event + audit data.
        public void Audit(int auditEvent, AuditData data)
        {
            // With an int id there is no event object to validate, so only the data is checked.
            ArgumentValidator.IsNotNull("data", data);

            if (auditEvent != data.AuditId)
                throw new AuditException(GetType(), "Audit ID does not correspond to audit data provided.");

            DoAudit(auditEvent, null, data);
        }

        //Audit event + project.
        public void Audit(AuditEvent auditEvent, Project project)
        {
            ArgumentValidator.IsNotNull("auditEvent", auditEvent);
            ArgumentValidator.IsNotNull("project", project);

            DoAudit(auditEvent.Id, project, null);
        }

        //Audit event + project.
        public void Audit(int auditEvent, Project project)
        {
            ArgumentValidator.IsNotNull("project", project);

            DoAudit(auditEvent, project, null);
        }

        //Audit event + project + audit data.
        public void Audit(AuditEvent auditEvent, Project project, AuditData data)
        {
            ArgumentValidator.IsNotNull("auditEvent", auditEvent);
            ArgumentValidator.IsNotNull("project", project);
            ArgumentValidator.IsNotNull("data", data);

            if (auditEvent.Id != data.AuditId)
                throw new AuditException(GetType(), "Audit ID does not correspond to audit data provided.");

            DoAudit(auditEvent.Id, project, data);
        }

        //Audit event + project + audit data.
        public void Audit(int auditEvent, Project project, AuditData data)
        {
            ArgumentValidator.IsNotNull("project", project);
            ArgumentValidator.IsNotNull("data", data);

            if (auditEvent != data.AuditId)
                throw new AuditException(GetType(), "Audit ID does not correspond to audit data provided.");

            DoAudit(auditEvent, project, data);
        }

        /// <summary>
        /// This is the single exit point, so project or data is null only when the calling overload
        /// omits it.
        /// </summary>
        private void DoAudit(int auditEvent, Project project, AuditData data)
        {
            _repository.AuditNonSoa(auditEvent, project, data);
        }
    }
}
