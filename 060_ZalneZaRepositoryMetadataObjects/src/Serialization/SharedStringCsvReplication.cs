/*
 * Writes shared strings as delimited UTF-8 text and reads them back as translations. Export builds
 * one header line and then one line per string, using the helpers from the base class. Import
 * treats the first parsed line as the header and maps each column to a project language with
 * GetColumnLanguages. Each later line's language cells are then passed to ImportTranslations,
 * keyed by the line's first cell.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Shared strings as comma- or tab-separated text: a header line (Id, Name, one culture per language) and a
	/// line per string. On import the separator is taken from the first line.
	/// </summary>
	internal class SharedStringCsvReplication : SharedStringReplicationBase
	{
		public SharedStringCsvReplication(SharedStringExportFormat format, Project project, ISharedStringsReplicationEvents eventHandler)
			: base(format, project, eventHandler)
		{
		}

		public void Export(Stream output, List<ProjectSharedString> strings, List<ProjectLanguage> languages, SharedStringExportFormat format)
		{
			// A tab delimiter is used only for TABsv. Every other format value gives commas.
			var csv = new CsvHelper(new CsvSettings(format == SharedStringExportFormat.TABsv ? CsvHelper.TabDelimiter : CsvHelper.CommaDelimiter));
			// The encoding is created with true, so a byte order mark is written at the start of
			// the output.
			var writer = new StreamWriter(output, new UTF8Encoding(true));
			writer.WriteLine(csv.Build(GetHeader(languages)));
			foreach (var sharedString in strings)
			{
				writer.WriteLine(csv.Build(GetRow(sharedString, languages)));
			}
			// The writer is never disposed, so this flush is what pushes the buffered text into
			// the output stream.
			writer.Flush();
		}

		public SharedStringImportResult Import(Stream source, List<ProjectLanguage> languages)
		{
			var csv = new CsvHelper(new StreamReader(source, Encoding.UTF8));
			var header = csv.ParseNextLine();
			// An empty source yields an empty result, and no translations are imported.
			if (header == null) return new SharedStringImportResult();
			var columnLanguages = GetColumnLanguages(header, languages);

			List<string> row;
			while ((row = csv.ParseNextLine()) != null)
			{
				// A cell is kept only if its column index has a non-null language in
				// columnLanguages. For example, with a four-entry mapping, a cell at index 5 is
				// dropped.
				var values = row.Select((value, index) => new { value, index })
					.Where(cell => cell.index < columnLanguages.Length && columnLanguages[cell.index] != null)
					.Select(cell => new KeyValuePair<ProjectLanguage, string>(columnLanguages[cell.index], cell.value));
				ImportTranslations(row[0], values.ToList());
			}
			return new SharedStringImportResult();
		}
	}
}
