using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Shared strings of one language as a .resx resource file: one string entry per shared string, keyed by its
	/// id, with the string's name as the comment.
	/// </summary>
	internal class SharedStringResXReplication : SharedStringReplicationBase
	{
		public SharedStringResXReplication(Project project, ISharedStringsReplicationEvents eventHandler)
			: base(SharedStringExportFormat.Resource, project, eventHandler)
		{
		}

		/// <summary>
		/// The file's extension carries the language's culture (".de-DE.resx").
		/// </summary>
		public SharedStringExportResult Export(Stream output, List<ProjectSharedString> strings, List<ProjectLanguage> languages)
		{
			ArgumentValidator.IsTrue("languages", languages.Count == 1, "A .resx file holds the strings of one language.");
			var language = languages[0];

			var textWriter = new StreamWriter(output);
			var writer = new ResXResourceWriter(textWriter);
			foreach (var sharedString in strings)
			{
				var row = GetRow(sharedString, languages);
				writer.AddResource(new ResXDataNode(row[0], row[2]) { Comment = sharedString.Name });
			}
			writer.Generate();
			textWriter.Flush();
			return new SharedStringExportResult { FileExtension = "." + language.Culture + ".resx" };
		}

		public SharedStringImportResult Import(Stream source, List<ProjectLanguage> languages)
		{
			var language = languages[0];
			using (var reader = new ResXResourceReader(source))
			{
				foreach (DictionaryEntry entry in reader)
				{
					var text = entry.Value as string;
					if (text == null && entry.Value != null) continue;
					ImportTranslations((string)entry.Key, new[] { new KeyValuePair<ProjectLanguage, string>(language, text) });
				}
			}
			return new SharedStringImportResult();
		}
	}
}
