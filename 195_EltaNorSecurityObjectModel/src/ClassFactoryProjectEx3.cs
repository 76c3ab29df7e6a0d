/*
 * Supplies the project-side factory that makes project roles, reporting roles and their
 * authorization-object lists be created as the Ex subclasses. Each override hands its Parent and
 * ReadOnly arguments straight to the matching Ex constructor, so the base factory keeps deciding
 * when and with what owner these objects are built.
 */
using QuateTo.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace EltaNor.SecurityObjectModel
{
    internal class ClassFactoryProjectEx3 : ClassFactoryProjectEx2
    {
        /// <summary>
        /// Only the connection of the given subsystem is passed on; the subsystem itself is not
        /// kept.
        /// </summary>
        public ClassFactoryProjectEx3(SecuritySubSystem parent)
            : base(parent.Connection)
        {
        }

        /// <summary>
        /// Crea un objeto de seguridad para proyectos con permisos de lectura/escritura.
        /// </summary>
        /// <param name="Parent">Proyecto al que pertenecen</param>
        /// <returns>Objeto de seguridad para el proyecto</returns>
        protected override ProjectRoles CreateProjectRoles(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectRolesEx(Parent, ReadOnly);
        }

        /// <summary>
        /// Single roles receive the collection that holds them, while role lists and
        /// authorization-object lists receive the owning data object.
        /// </summary>
        protected override ProjectRole CreateProjectRole(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectRoleEx(Parent, ReadOnly);
        }

        protected override ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectRoleAuthorizationObjectsEx(Parent, ReadOnly);
        }

        protected override ReportingRoles CreateReportingRoles(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingRolesEx(Parent, ReadOnly);
        }

        protected override ReportingRole CreateReportingRole(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingRoleEx(Parent, ReadOnly);
        }

        protected override ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingRoleAuthorizationObjectsEx(Parent, ReadOnly);
        }
    }
}
