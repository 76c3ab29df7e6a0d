/*
 * Writes shared strings as a SpreadsheetML workbook and reads such a workbook back as
 * translations. Export turns the base class's header and rows into Row and Cell elements in the
 * spreadsheet namespace. Import reads only the first worksheet and rebuilds each row into column
 * positions with ReadRow. The first row then gives the column-to-language map, and each later row
 * is handed to ImportTranslations with its first cell as the key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Shared strings as an Excel XML (SpreadsheetML) workbook: one worksheet whose first row is the header (Id,
	/// Name, one culture per language) and whose other rows are the strings.
	/// </summary>
	internal class SharedStringXmlReplication : SharedStringReplicationBase
	{
		private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

		public SharedStringXmlReplication(Project project, ISharedStringsReplicationEvents eventHandler)
			: base(SharedStringExportFormat.ExcelXml, project, eventHandler)
		{
		}

		public void Export(Stream output, List<ProjectSharedString> strings, List<ProjectLanguage> languages)
		{
			// The header row is always emitted before the string rows, so it becomes the first Row
			// element.
			var rows = new[] { GetHeader(languages) }.Concat(strings.Select(s => GetRow(s, languages)));
			// The mso-application processing instruction lets Excel recognise the file as a
			// spreadsheet. Null cell values are written as empty text so that every Data element
			// has content.
			var workbook = new XDocument(
				new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
				new XElement(Ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", Ss),
					new XElement(Ss + "Worksheet", new XAttribute(Ss + "Name", "SharedStrings"),
						new XElement(Ss + "Table", rows.Select(row => new XElement(Ss + "Row",
							row.Select(cell => new XElement(Ss + "Cell",
								new XElement(Ss + "Data", new XAttribute(Ss + "Type", "String"), cell ?? string.Empty)))))))));
			// The encoding is UTF-8 without a byte order mark. CloseOutput is false, so the
			// caller's stream stays open after the writer is disposed.
			using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false }))
			{
				workbook.Save(writer);
			}
		}

		public SharedStringImportResult Import(Stream source, List<ProjectLanguage> languages)
		{
			var document = XDocument.Load(source);
			// Take(1) limits the import to the first worksheet, so rows on any other sheet are
			// ignored.
			var rows = document.Descendants(Ss + "Worksheet").Take(1).Descendants(Ss + "Row").Select(ReadRow).ToList();
			if (rows.Count == 0) return new SharedStringImportResult();
			var columnLanguages = GetColumnLanguages(rows[0], languages);

			foreach (var row in rows.Skip(1))
			{
				// Cells are kept only where columnLanguages has a non-null entry at the same
				// index. ReadRow's padding keeps those indices aligned with the header.
				var values = row.Select((value, index) => new { value, index })
					.Where(cell => cell.index < columnLanguages.Length && columnLanguages[cell.index] != null)
					.Select(cell => new KeyValuePair<ProjectLanguage, string>(columnLanguages[cell.index], cell.value));
				// FirstOrDefault gives null for a row with no cells.
				ImportTranslations(row.FirstOrDefault(), values.ToList());
			}
			return new SharedStringImportResult();
		}

		/// <summary>
		/// A row's cell texts by column; Excel leaves out empty cells and gives the next one's position in ss:Index.
		/// </summary>
		private static List<string> ReadRow(XElement row)
		{
			var cells = new List<string>();
			foreach (var cell in row.Elements(Ss + "Cell"))
			{
				// ss:Index is 1-based. For cells A, then ss:Index="4", the list holds 1 entry and
				// is padded with nulls to 3, so the second cell lands at position 3, which is
				// column 4. An index at or below the current count adds no padding.
				var index = (int?)cell.Attribute(Ss + "Index");
				while (index.HasValue && cells.Count < index.Value - 1) cells.Add(null);
				var data = cell.Element(Ss + "Data");
				// A cell without a Data element counts as an empty (null) column.
				cells.Add(data == null ? null : data.Value);
			}
			return cells;
		}
	}
}
