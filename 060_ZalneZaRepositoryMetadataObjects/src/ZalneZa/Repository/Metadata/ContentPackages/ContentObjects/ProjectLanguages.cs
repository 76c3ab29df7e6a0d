/*
 * Writes and reads the ProjectLanguages section of a content package for one project and hands
 * each language to ProjectLanguageContent. Export writes the languages listed in the package
 * configuration. Import applies each child element with the conflict resolver and then restores
 * the default language. GetImportConflicts walks the same children only to gather conflicts.
 */
using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    internal class ProjectLanguages
    {
        private ProjectContentPackage _package;
        private Project _project;

        public ProjectLanguages(Project project, ProjectContentPackage package)
        {
            _project = project;
            _package = package;
        }

        public void Export(ProjectContentPackageBuilder xmlBuilder)
        {
            // Nothing is written when the configuration's language list is null or the project
            // lacks a single default language. The section is then absent, and Import skips it
            // because the element is not available.
            if (_package.Configuration.ProjectLanguages == null)
            {
                return;
            }

            if (!_project.HasSingleDefaultLanguage)
            {
                return;
            }

            // The default language is added to the configuration's own list if it is missing. It
            // is therefore always exported, and the DefaultLanguage attribute names a culture that
            // has an element in the section.
            if (!_package.Configuration.ProjectLanguages.Contains(_project.DefaultLanguage))
            {
                _package.Configuration.ProjectLanguages.Add(_project.DefaultLanguage);
            }

            xmlBuilder.BeginElement("ProjectLanguages");
            xmlBuilder.AddAttribute("DefaultLanguage", _project.DefaultLanguage.Culture);

            foreach (var language in _package.Configuration.ProjectLanguages)
            {
                var userContent = new ProjectLanguageContent(language, _package);
                userContent.Export(xmlBuilder);
            }            

            xmlBuilder.EndElement();
        }

        public void Import(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts, ResolveConflictDelegate resolveConflict)
        {
            bool available;
            using (xmlLoader.SelectElement("ProjectLanguages", out available))
            {
                if (available)
                {
                    xmlLoader.ForEachChildElement(() =>
                    {
                        var content = new ProjectLanguageContent(xmlLoader, _project, _package);
                        content.Import(conflicts, resolveConflict);
                    });

                    string defaultLanguageName;

                    // The default is resolved after the children are imported, so a culture added
                    // by this import can be found. A missing attribute or unknown culture leaves
                    // the package default unset by this method.
                    if (xmlLoader.ReadAttribute("DefaultLanguage", out defaultLanguageName))
                    {
                        var defaultLanguage = _project.ProjectLanguages.TryGetByCulture(defaultLanguageName);

                        if (defaultLanguage != null)
                        {
                            _package.SetDefaultLanguage(defaultLanguage);
                        }
                    }
                }
            }
        }

        public void GetImportConflicts(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts)
        {
            bool available;
            using (xmlLoader.SelectElement("ProjectLanguages", out available))
            {
                if (available)
                {
                    // Builds each content object the same way Import does, but calls
                    // GetImportConflict instead of Import.
                    xmlLoader.ForEachChildElement(() =>
                                                      {
                                                          var content = new ProjectLanguageContent(xmlLoader, _project, _package);
                                                          content.GetImportConflict(conflicts);
                                                      });
                }
            }
        }
    }
}
