/*
 * Collects the shared strings of a project so they can be written to, or read from, a content
 * package as one ProjectSharedStrings element. RegisterSharedString fills the list first, and
 * Export then writes one child per registered string. Import and GetImportConflicts read the same
 * element back and build a ProjectSharedStringContent from the loader for each child.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	internal class ProjectSharedStrings
	{
		private ProjectContentPackage _package;
		private Project _project;
		private List<ProjectSharedString> _registeredStrings;

		public ProjectSharedStrings(Project project, ProjectContentPackage package)
		{
			_project = project;
			_package = package;
			_registeredStrings = new List<ProjectSharedString>();
		  
		}

		public void RegisterSharedString(ProjectSharedString sharedString)
		{
			if (sharedString == null)
				return;

			// Duplicates are detected by Id rather than by reference, so registering the same
			// string twice keeps one entry; each check scans the whole list.
			if (_registeredStrings.All(s => s.Id != sharedString.Id))
				_registeredStrings.Add(sharedString);
		}

		public void Export(ProjectContentPackageBuilder xmlBuilder)
		{
			// With nothing registered no element is written at all, which the import side treats
			// the same as a missing element.
			if (!_registeredStrings.Any())
				return;

			//
			//This is needed until the conversion of language content will not be resolved. If it is done
			//EffectiveValue should be ignored.
			//
			if (!_project.HasSingleDefaultLanguage)
				return;

			xmlBuilder.BeginElement("ProjectSharedStrings");
			foreach (ProjectSharedString sharedString in _registeredStrings)
			{
				ProjectSharedStringContent sharedStringContent =
					new ProjectSharedStringContent(sharedString, _package);
				sharedStringContent.Export(xmlBuilder);
			}

			xmlBuilder.EndElement();
		}

			public void Import(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts,
													ResolveConflictDelegate resolveConflict)
			{
				bool succeeded;
				// When the element is absent, succeeded is false and nothing is imported.
				using (xmlLoader.SelectElement("ProjectSharedStrings", out succeeded))
				{
					if (succeeded)
					{
						xmlLoader.ForEachChildElement(() =>
							{
								ProjectSharedStringContent sharedStringContent = new ProjectSharedStringContent(xmlLoader, _project, _package);
								sharedStringContent.Import(conflicts, resolveConflict);
							});
					}
				}
			}

			public void GetImportConflicts(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts)
			{
				bool succeeded;
				using (xmlLoader.SelectElement("ProjectSharedStrings", out succeeded))
				{
					if (succeeded)
					{
						// Walks the same element as Import but calls GetImportConflict on each
						// entry instead of Import, passing no resolver.
						xmlLoader.ForEachChildElement(() =>
						{
							ProjectSharedStringContent sharedStringContent = 
								new ProjectSharedStringContent(xmlLoader, _project, _package);
							sharedStringContent.GetImportConflict(conflicts);
						});
					}
				}
			}
		}
	}
