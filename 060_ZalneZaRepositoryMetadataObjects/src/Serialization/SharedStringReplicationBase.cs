using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// What the shared-string exchange formats share: the header (Id, Name and one column per language culture)
	/// and the import of the translations read for one string.
	/// </summary>
	internal abstract class SharedStringReplicationBase
	{
		protected const string IdHeader = "Id";
		protected const string NameHeader = "Name";

		protected SharedStringReplicationBase(SharedStringExportFormat format, Project project, ISharedStringsReplicationEvents eventHandler)
		{
			Format = format;
			Project = project;
			EventHandler = eventHandler;
		}

		protected SharedStringExportFormat Format { get; private set; }
		protected Project Project { get; private set; }
		protected ISharedStringsReplicationEvents EventHandler { get; private set; }

		protected static string[] GetHeader(IEnumerable<ProjectLanguage> languages)
		{
			return new[] { IdHeader, NameHeader }.Concat(languages.Select(l => l.Culture)).ToArray();
		}

		protected static string[] GetRow(ProjectSharedString sharedString, IEnumerable<ProjectLanguage> languages)
		{
			return new[] { sharedString.Id.ToString(), sharedString.Name }
				.Concat(languages.Select(l => { var value = sharedString.ProjectSharedStringValues.TryGet(l); return value == null ? string.Empty : value.Content; }))
				.ToArray();
		}

		/// <summary>
		/// The languages of a header's culture columns (from the third on), null where the culture is not one of
		/// the languages to import.
		/// </summary>
		protected static ProjectLanguage[] GetColumnLanguages(IList<string> header, IEnumerable<ProjectLanguage> languages)
		{
			return header.Select((culture, index) => index < 2 ? null
				: languages.FirstOrDefault(l => string.Equals(l.Culture, culture, System.StringComparison.OrdinalIgnoreCase))).ToArray();
		}

		/// <summary>
		/// Writes the translations of the string with the given id; a row whose id names no string of the project is
		/// skipped. An empty translation is written only when the event handler agrees.
		/// </summary>
		protected void ImportTranslations(string id, IEnumerable<KeyValuePair<ProjectLanguage, string>> translations)
		{
			ObjectId stringId;
			if (!ObjectId.TryParse(id, out stringId)) return;
			var sharedString = Project.ProjectSharedStrings.TryGet(stringId);
			if (sharedString == null) return;

			using (var transaction = Project.Metadata.BeginTransaction())
			{
				foreach (var translation in translations)
				{
					var content = translation.Value ?? string.Empty;
					if (content.Length == 0 && (EventHandler == null || !EventHandler.ImportEmptyTranslation(Format, sharedString, translation.Key)))
						continue;

					var value = sharedString.ProjectSharedStringValues.TryGet(translation.Key);
					if (value == null)
					{
						value = sharedString.ProjectSharedStringValues.Add();
						value.ProjectLanguage = translation.Key;
					}
					else if (value.Content == content)
					{
						continue;
					}
					else
					{
						value.Checkout(true);
					}
					value.Content = content;
					value.Checkin(true);
				}
				transaction.Commit();
			}
		}
	}
}
