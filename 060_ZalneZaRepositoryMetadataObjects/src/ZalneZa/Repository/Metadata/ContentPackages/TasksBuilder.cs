/*
 * Builds the role-assignment tasks for a project's content package. Both public methods produce
 * the same kind of task and differ only in where the role names come from: the project's static or
 * initial roles, or the configuration's application roles.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Content.Tasks;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    internal class TasksBuilder
    {
        private Project _project;

        public TasksBuilder(Project project)
        {
            _project = project;
        }

        public AddToRoleTask CreateAddToBuiltInRolesTask()
        {
            var rolesNames = GetBuiltInRoles(_project).Select(role => role.Name);

            return CreateAddToRoleTask("AddToBuiltInRoles", rolesNames);
        }

        public AddToRoleTask CreateAddToApplicationRolesTask(ProjectPackageConfiguration configuration)
        {
            var rolesNames = configuration.ApplicationRoles.Select(role => role.Name);

            return CreateAddToRoleTask("AddToApplicationRoles", rolesNames);
        }

        private AddToRoleTask CreateAddToRoleTask(string taskName, IEnumerable<string> rolesNames)
        {
            var result = new AddToRoleTask(taskName, ConfigurationTaskKind.BeforeConnect);
            result.UserMode = SelectionMode.Specified;
            result.RoleMode = SelectionMode.SpecifiedAndSubtype;

            // An empty source yields a task with no roles; names are passed on in source order,
            // and duplicates are not removed.
            foreach (var roleName in rolesNames)
                result.AddRole(roleName);

            return result;
        }

        private IEnumerable<ProjectRole> GetBuiltInRoles(Project project)
        {
            // The two flags are joined with "or", so a role that is both static and initial is
            // still returned once.
            return project.ProjectRoles.Where(role => role.IsStatic || role.IsInitial);
        }
    }
}
