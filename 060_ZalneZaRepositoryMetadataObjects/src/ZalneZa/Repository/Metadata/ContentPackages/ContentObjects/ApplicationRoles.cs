/*
 * Handles the ApplicationRoles collection of a content package. Export writes one ApplicationRole
 * child per configured role, and writes nothing at all when the configuration has no role list.
 * Import and GetImportConflicts select the optional ApplicationRoles element and build an
 * ApplicationRole from each child. They then either import that role's contents or only gather
 * conflicts.
 */
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    internal class ApplicationRoles
    {
        private ProjectContentPackage _package;
        private Project _project;

        public ApplicationRoles(Project project, ProjectContentPackage package)
        {
            _project = project;
            _package = package;
        }

        public void Export(ProjectContentPackageBuilder xmlBuilder)
        {
            // A null list skips the element entirely, while an empty list still writes an empty
            // ApplicationRoles element.
            if (_package.Configuration.ApplicationRoles == null)
            {
                return;
            }
            xmlBuilder.BeginElement("ApplicationRoles");
            {
                foreach (var role in _package.Configuration.ApplicationRoles)
                {
                    ApplicationRole applicationRole = new ApplicationRole(role, _package);
                    applicationRole.Export(xmlBuilder);
                }
            }
            xmlBuilder.EndElement();
        }

        public void Import(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts, ResolveConflictDelegate resolveConflict)
        {
            bool applicationRolesSelected;
            // The element is optional: when it is absent, applicationRolesSelected is false and
            // nothing is imported.
            using (xmlLoader.SelectElement("ApplicationRoles", out applicationRolesSelected))
            {
                if (applicationRolesSelected)
                {
                    // Each child is read through the same loader, so the ApplicationRole
                    // constructor and its Import see the current child element.
                    xmlLoader.ForEachChildElement(() =>
                        {
                            ApplicationRole applicationRole = new ApplicationRole(xmlLoader, _project, _package);
                            applicationRole.Import(xmlLoader, conflicts, resolveConflict);
                        });
                }
            }
        }

        public void GetImportConflicts(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts)
        {
            bool applicationRolesSelected;
            using (xmlLoader.SelectElement("ApplicationRoles", out applicationRolesSelected))
            {
                if (applicationRolesSelected)
                {
                    xmlLoader.ForEachChildElement(() =>
                    {
                        ApplicationRole applicationRole = new ApplicationRole(xmlLoader, _project, _package);
                        applicationRole.GetImportConflict(xmlLoader, conflicts);
                    });
                }
            }
        }

    }
}
