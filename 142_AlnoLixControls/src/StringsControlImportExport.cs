/*
 * Moves a project's shared strings (one text per project language) between the project and files
 * in three formats: comma- or tab-separated text, Excel XML spreadsheets and .resx resource files.
 * The public Import shows the dialog, then dispatches on the file extension to a reader. Each
 * reader fills a map from shared string ID (or a placeholder key for rows without one) to
 * per-language text, plus an optional map of ID to name. The public Export shows the same dialog.
 * It then either writes an intermediate XML document and runs an embedded XSLT over it, or writes
 * one .resx per culture. Every lookup goes through the Project of the tree document, and languages
 * in files are matched to it by name.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;
using System.Linq;
using System.Resources;

namespace AlnoLix.Controls
{
	using System.Windows.Forms;
	using AlnoLix.Tree;
	using AlnoLix.Tools;
	using AlnoLix.Resource;

	internal class StringsControlImportExport
	{
		#region constants

		/// <summary>
		/// Separator for CSV export. Import also falls back to it when a header line contains
		/// neither a comma nor a tab.
		/// </summary>
		const char CSVDELIMETER = ',';
		const char TABSVDELIMETER = '\t';
		/// <summary>
		/// Key prefix for rows that carry no shared string ID. A per-import counter is appended, so
		/// one file yields "||new||0", "||new||1" and so on.
		/// </summary>
		const string NEW_SHARED_STRING_ID_PREFIX = "||new||";
		public const string EXTENSION_CSV = ".csv";
		public const string EXTENSION_XML = ".xml";
		/// <summary>
		/// The three extensions are matched case-sensitively against FileInfo.Extension in the
		/// private Import, so a file ending in ".CSV" reaches the default branch and is rejected.
		/// </summary>
		public const string ExtensionResource = ".resx";

		/// <summary>
		/// Exportdateiname Suffix 
		/// </summary>
		const string EXPORTFILENAMESUFFIX = "_SharedStringExport";

		/// <summary>
		/// Name des eingebetten Exportresource 
		/// </summary>
		const string EXPORTTOCSVRESOURCE = "ExportToCsv.xsl";

		/// <summary>
		/// Name des eingebetten Exportresource 
		/// </summary>
		const string EXPORTTOXMLRESOURCE = "ExportToExcelXML.xsl";

		#endregion

		#region members

		/// <summary>
		/// The only source of the Project, which supplies the project ID, the name, the language
		/// list and the language lookups.
		/// </summary>
		StringsControlTreeDocument _document = null;
		/// <summary>
		/// Passed to the export stylesheets as the string parameter ShowEmptyRows, with the value
		/// "true" or "false".
		/// </summary>
		bool _showEmptyRows = false;

		#endregion

		public StringsControlImportExport(StringsControlTreeDocument document)
		{
			_document = document;

			_showEmptyRows = true;
			// Stays false until a CSV or Excel import compares project IDs, or a .resx import
			// matches a culture.
			ImportFileBelongsToProject = false;
		}

		#region interface

		/// <summary>
		/// Importiert die Stringwerte aus der Tabelle und öffnet dazu den ImportExportDialog
		/// </summary>
		/// <returns>
		/// true wenn alle Zeilen fehlerfrei übernommen wurden
		/// false wenn der Benutzer den Dialog frühzeitig beendet hat. Der eventuell fehlerhafte Import wird nach erfolgter Meldung nicht zurückgerollt. 
		/// </returns>
		public bool Import(List<ProjectLanguage> languages, ref Dictionary<String, Dictionary<ProjectLanguage, String>> dictionary, ref Dictionary<string, string> names)
		{
			try
			{
				// Converts each ProjectLanguage to the culture info the dialog lists, by its
				// Culture string.
				List<DWCoreCultureInfo> vList = languages.Select(lang => DWCoreCultureInfos.GetDWCoreCultureInfo(lang.Culture)).ToList();
				frmExportSharedStrings frm = new frmExportSharedStrings(vList, ImportExportTabPages.Import);
				// Only an OK result reads a file. Any other result reaches the final return false,
				// and the finally block still resets the busy state and the cursor.
				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					FileInfo fileInfo = new FileInfo(frm.ImportFile);
					DWFormsUtilities.SetClientBusy();
					// The readers replace the caller's dictionaries rather than merging into them.
					// After a .resx import names is null, and both are null if the file's culture
					// matched no project language.
					this.Import(fileInfo, ref dictionary, ref names);
					return true;
				}
			}
			catch (DWCoreSharedStringGridNewContentToLongException oEx)
			{
				throw oEx;	
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
				Cursor.Current = Cursors.Default;
			}
			return false;
		}


        /// <summary>
        /// Compares the file's project ID text with Project.ID.ToString(). On a mismatch the user
        /// may continue with the flag left false. Cancel throws, which ends the import before any
        /// data row is read.
        /// </summary>
        private void CheckImportFileBelongToProject(string sProjID)
        {
            ImportFileBelongsToProject = (sProjID == Project.ID.ToString());
            if (!ImportFileBelongsToProject)
            {
                if (QuateTo.Controls.CommonBox.ShowInfo(Strings_Controls_StringsControl.Msg_ImportToElseProject.RFormat(), QuateTo.Controls.CommonBoxButtons.OkCancel) == QuateTo.Controls.CommonBoxResult.Cancel)
                {
                    throw new DWCoreManageLanguagesImportWrongProjectException();
                }
            }
        }

		#region import/export - helper

		/// <summary>
		/// Wraps a value in double quotes and doubles the quotes inside it, so He said "hi" becomes
		/// "He said ""hi""". Null becomes "".
		/// </summary>
		private string CsvEncode(string sIn)
		{
			if (sIn == null)
			{
				sIn = string.Empty;
			}
			string sOut = "\"" + sIn.Replace("\"", "\"\"") + "\"";
			return sOut;
		}

		/// <summary>
		/// Reverses CsvEncode. If the trimmed value is quoted, the outer quotes are dropped and
		/// doubled quotes collapse, so "a""b" becomes a"b. Otherwise only the doubled quotes
		/// collapse and surrounding spaces are kept.
		/// </summary>
		private string CsvDecode(string sIn)
		{
			string sOut = sIn;
			if (sIn.Trim().StartsWith("\"") && sIn.Trim().EndsWith("\""))
			{
				sOut = sIn.Trim().Substring(1, sIn.Trim().Length - 2).Replace("\"\"", "\"");
			}
			else 
			{
				sOut = sIn.Replace("\"\"", "\"");
			}
			return sOut;
		}

		/// <summary>
		/// Reads a delimited file in two phases. The first non-empty line is the header: cell 0
		/// holds the project ID, and later cells hold language names. Each following line becomes
		/// one shared string.
		/// </summary>
		private void ImportCsv(System.IO.FileInfo oFile, ref Dictionary<string, Dictionary<ProjectLanguage, string>> oSharedStrings, ref Dictionary<string, string> names)
		{
			string sLine = string.Empty;
			string[] sLineContent;
			ArrayList oLanguages = new ArrayList();
			oSharedStrings = new Dictionary<string, Dictionary<ProjectLanguage, string>>();
			names = new Dictionary<string, string>();
			Dictionary<ProjectLanguage, string> dictionary = null;
			int iNewCounter = 0;
			bool blName = false;
            string sSharedStringId;
			CsvHelper csv = null;

			try
			{
				using (System.IO.StreamReader oReader = new System.IO.StreamReader(oFile.FullName, Encoding.UTF8))
				{
					while (oReader.Peek() > 0)
					{
						// Lines are trimmed, and blank lines are skipped before the header is
						// detected.
						sLine = oReader.ReadLine().Trim();
						if (sLine.Length > 0)
						{
							if (csv == null)
							{
								// The separator is chosen once from the header. A comma wins when
								// both a comma and a tab appear, and a header with neither is
								// parsed as comma-separated.
								if (sLine.IndexOf(CSVDELIMETER.ToString()) > -1)
								{
									csv = new CsvHelper(new CsvSettings(CSVDELIMETER, true, '"', '"', true));
								}
								else if (sLine.IndexOf(TABSVDELIMETER.ToString()) > -1)
								{
									csv = new CsvHelper(new CsvSettings(TABSVDELIMETER, true, '"', '"', true));
								}
								else
								{
									csv = new CsvHelper(new CsvSettings(CSVDELIMETER, true, '"', '"', true));
								}
								sLineContent = csv.Parse(sLine);
								string vProjektID = sLineContent.GetValue(0).ToString();
                                CheckImportFileBelongToProject(vProjektID);
                                //1. Zweile die Sprachen ermitteln und Namensfelder prüfen
								for (int iLanguage = 1; iLanguage < sLineContent.Length; iLanguage++)
								{
									string sLanguage = sLineContent.GetValue(iLanguage).ToString();
									if (sLanguage.Length > 0)
									{
										if (GetProjectLanguageByName(sLanguage) != null)
										{
											oLanguages.Add(sLanguage);
										}
										else if (iLanguage == 1)
										{
											blName = true;
										}
										else
										{
											throw new DWCoreManageLanguagesImportUnknowLanguageException();
										}

									}
								}
							}
							else if (sLine.IndexOf(csv.Settings.Separator) > -1)
							{
								{
									//2. Zeilen ermitteln
									sLineContent = csv.Parse(sLine);
									if (sLineContent.GetValue(0).ToString().Length > 0)
									{
										sSharedStringId = sLineContent.GetValue(0).ToString();
									}
									else
									{
										// A row with an empty first cell is new. It is keyed by
										// the prefix plus the running counter.
										sSharedStringId = NEW_SHARED_STRING_ID_PREFIX + iNewCounter.ToString();
										iNewCounter++;
									}
									// gleich unter sSharedStringId muss noch der Name des shared Strings gespeichert werden
									dictionary = new Dictionary<ProjectLanguage, string>();
									// Column index into the row. With a name column, header
									// "id,Name,German,English" and row "5,Greeting,Hallo,Hello",
									// the first pass stores name "Greeting" and moves to 2, so
									// German reads "Hallo" and English reads "Hello" at 3. Without
									// a name column, languages start at cell 1.
									int iLanguageNameOID = 1;

									foreach (string sLanguage in oLanguages)
									{
										ProjectLanguage oPLanguage = GetProjectLanguageByName(sLanguage);
										try
										{
											if (blName)
											{
												if (iLanguageNameOID == 1)
												{
													names.Add(sSharedStringId, sLineContent.GetValue(iLanguageNameOID).ToString());
													++iLanguageNameOID;
												}
											}
											if (iLanguageNameOID < sLineContent.Length)
											{
												string asf = sLineContent.GetValue(iLanguageNameOID).ToString();
												dictionary.Add(oPLanguage, asf);
											}
											else
											{
												// A row with fewer cells than the header still gets
												// an entry for every header language, holding an
												// empty string.
												dictionary.Add(oPLanguage, string.Empty);
											}
										}
										catch (IndexOutOfRangeException)
										{
											//spezialfall (wenn in eine Zeile weniger Felder stehen, wie es in der Kopfzeile Sprachen gibt)
										}
										catch (Exception)
										{
											throw;
										}
										++iLanguageNameOID;
									}
									oSharedStrings.Add(sSharedStringId, dictionary);
								}
							}
						}
					}
				}
			}
			catch (DWCoreSharedStringGridNewContentToLongException oEx)
			{
				throw oEx;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// Reads an Excel 2003 XML spreadsheet. Only the first Worksheet and its first Table are
		/// used. The first Row is the header, and each later Row becomes one shared string.
		/// </summary>
		private void ImportExcelXml(System.IO.FileInfo oFile, ref Dictionary<string, Dictionary<ProjectLanguage, string>> oSharedStrings, ref Dictionary<string, string> names)
		{
			Hashtable ht = new Hashtable();
			oSharedStrings = new Dictionary<string, Dictionary<ProjectLanguage, string>>();
			names = new Dictionary<string, string>();
			Dictionary<ProjectLanguage, string> dictionary = null;

			try
			{
				XmlDocument oDocument = new XmlDocument();
				// With no resolver, the loader does not fetch external DTDs or entities that the
				// file references.
				oDocument.XmlResolver = null;
				string sNamespace = "urn:schemas-microsoft-com:office:spreadsheet";
				oDocument.Load(oFile.FullName);

				// Matches by local-name and namespace URI, so the query works whatever prefix the
				// file uses for the spreadsheet namespace.
				XmlNode oWorkbook = oDocument.SelectSingleNode("/*[local-name()='Workbook' and namespace-uri()='" + sNamespace + "']/*[local-name()='Worksheet' and namespace-uri()='" + sNamespace + "'][1]");
				if (oWorkbook == null)
				{
					throw new DWCoreManageLanguagesImportWrongExcelXmlFormatException();
				}
				// The project ID is read from the worksheet's projectid attribute, not from a
				// cell.
				string sProjID = oWorkbook.Attributes["projectid"].Value;
				CheckImportFileBelongToProject(sProjID);
                XmlNodeList oWorksheet = oDocument.SelectNodes("/*[local-name()='Workbook' and namespace-uri()='" + sNamespace + "']/*[local-name()='Worksheet' and namespace-uri()='" + sNamespace + "'][1]/*[local-name()='Table' and namespace-uri()='" + sNamespace + "'][1]/*[local-name()='Row' and namespace-uri()='" + sNamespace + "']");
				int iWorksheetLine = 1;
				int iNewCounterForOID = 0; //der Zähler für die neuen noch nicht existierenden SharedStrings
				bool blName = false;
				//die für die Sprachversionen-Tabellen Index'e sind bei Excel eindeutig, und nicht wie beim SS in der Reihenfolge sortiert. Deshalb ist ein Aufrufen jedes Stringwertes erst über den Sprachnamen möglich. Aus diesem Grund muss die Reihenfolge der Sprachen in der Tabelle vorher gespeichert werden
				//das heist, Excel sortiert die Index'e automatisch aufsteigend, und gibt zu jedem Index auch den Wert (Sprache)!
				//auch wenn so in der 1.Reihe geschrieben wird: Sprache empty, deutsch, englisch, portugisch -- wird wie folgt sortiert: empty = Index 1, deutsch = Index 2, englisch=Index 3, portugisch =Index 4

                foreach (XmlNode oWorksheetNode in oWorksheet)
				{
					//read worksheet for index value of index property
					int iWorkseetIndex = 0;
					if (oWorksheetNode.Attributes.GetNamedItem("ss:Index") != null)
					{
						iWorkseetIndex = Convert.ToInt32(oWorksheetNode.Attributes["ss:Index"].Value);
					}
					//da in der ersten Zeile die Sprachnamen vorhanden sind, müssen diese einmalig geprüft und gespeichert werden
					if (iWorksheetLine == 1)
					{
						// Header cells are counted by position from 1, ignoring ss:Index. A cell
						// is a language only if its data element has a projectlanguageid attribute
						// and its text names a project language. ht maps the position to the
						// language name.
						int iTableCellPosition = 1;
						foreach (XmlNode oTableNode in oWorksheetNode.ChildNodes)
						{
							string sLanguage = string.Empty;
							if (oTableNode.FirstChild.Attributes["projectlanguageid"] != null)
							{
								sLanguage = oTableNode.FirstChild.InnerText;
								
							}
							if(!string.IsNullOrEmpty(sLanguage) && GetProjectLanguageByName(sLanguage) != null)
							{
								ht.Add(iTableCellPosition, sLanguage); //speichern der Sprache und des Indexwertes innerhalb der Tabelle
							}
							else if (iTableCellPosition == 1)
							{
								blName = true;
							}
							else
							{
								throw new DWCoreManageLanguagesImportUnknowLanguageException();
							}
							++iTableCellPosition;
						}
						// The header row produces no entry, and the line counter is what keeps the
						// header branch from running again.
						++iWorksheetLine;
						continue;
					}

					//ab hier für alle Datenzeilen in der X-MLTabelle:
					string sSharedStringId = string.Empty; 


					//wenn blName = Name der Ressource muss dieses Feld anders geholt werden
					if (blName && oWorksheetNode.FirstChild != null)
					{
						// In name mode the shared string ID is read from the first cell's data
						// element, not from the row. If that attribute is missing the row gets a
						// placeholder ID, as a new row does.
						XmlAttribute pChildOElement = oWorksheetNode.FirstChild.FirstChild.Attributes["sharedstringid"];
						if (pChildOElement != null)
						{
							sSharedStringId = pChildOElement.Value;
						}
						else
						{
							sSharedStringId = NEW_SHARED_STRING_ID_PREFIX + iNewCounterForOID.ToString();
							++iNewCounterForOID;
						}
					}
					else if (oWorksheetNode.Attributes.GetNamedItem("sharedstringid") != null)
					{
						//1. sharedstring und name holen
						sSharedStringId = oWorksheetNode.Attributes["sharedstringid"].Value;
					}
					else
					{
						sSharedStringId = NEW_SHARED_STRING_ID_PREFIX + iNewCounterForOID.ToString();
						++iNewCounterForOID;
					}

					// gleich unter sSharedStringId muss noch der Name des shared Strings gespeichert werden
					dictionary = new Dictionary<ProjectLanguage, string>();

					// Tracks the 1-based column. SpreadsheetML omits empty cells and puts ss:Index
					// on the next cell present, so cells at 1 and then ss:Index="4" set iTI to 4,
					// and a following cell without an index gets 5. Cells without a data child
					// still advance iTI by one.
					int iTI = 1;
					foreach (XmlNode oTableNode in oWorksheetNode.ChildNodes)
					{
						if (oTableNode.FirstChild != null)
						{
							//2. Tabellenindex holen
							if (oTableNode.Attributes.GetNamedItem("ss:Index") != null)
							{
								iTI = Convert.ToInt32(oTableNode.Attributes["ss:Index"].Value);
							}
							//3. sprache des Index holen und damit das Dictionary befüllen
							if (ht.ContainsKey(iTI))
							{
								string sLanguage = ht[iTI].ToString();
								ProjectLanguage oPLanguage = GetProjectLanguageByName(sLanguage);
								dictionary.Add(oPLanguage, oTableNode.FirstChild.InnerText);
							}
							else if (blName)
							{
								names.Add(sSharedStringId, oTableNode.FirstChild.InnerText);
							}
						}
						++iTI;
					}
					// Adds an empty string for header languages that had no cell in this row, so
					// every entry covers every header language.
					foreach (string sLanguage in ht.Values)
					{
						ProjectLanguage oPLanguage = GetProjectLanguageByName(sLanguage);
						if (!dictionary.ContainsKey(oPLanguage))
						{
							dictionary.Add(oPLanguage, string.Empty);
						}
					}
					oSharedStrings.Add(sSharedStringId, dictionary);
					++iWorksheetLine;
				}
			}
			catch (DWCoreSharedStringGridNewContentToLongException oEx)
			{
				throw oEx;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Imports a single-culture .resx file. The culture is the text after the last dot of the
		/// file name without its extension: "Strings.de-DE.resx" gives "de-DE", while
		/// "Strings.resx" gives "Strings". It is compared case-insensitively with each project
		/// language's Culture.
		/// </summary>
		private void ImportResource(System.IO.FileInfo file, ref Dictionary<String, Dictionary<ProjectLanguage, String>> strings, ref Dictionary<string, string> names)
		{
			strings = null;
			names = null;

			String culture = Path.GetFileNameWithoutExtension(file.Name);
			culture = culture.Substring(culture.LastIndexOf('.') + 1);

			ProjectLanguage language = ((IDictionary)Project.ProjectLanguages).Values.Cast<ProjectLanguage>().FirstOrDefault(l => String.Compare(l.Culture, culture, true) == 0);

			// With no matching culture, both outputs stay null and ImportFileBelongsToProject
			// keeps its value.
			if (language == null) return;

			ImportFileBelongsToProject = true;

			strings = new Dictionary<String, Dictionary<ProjectLanguage, String>>();
			Dictionary<ProjectLanguage, String> value;

			XmlDocument resource = new XmlDocument();
			resource.XmlResolver = null;
			// FileShare.ReadWrite lets the file be read while another process has it open for
			// writing.
			using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				resource.Load(stream);
			}

			foreach (XmlNode node in resource.SelectNodes("/root/data"))
			{
				XmlElement data = node as XmlElement;
				if (data == null || !IsStringResource(data))
					continue;

				XmlNode valueNode = data.SelectSingleNode("value");
				value = new Dictionary<ProjectLanguage, String>();
				value.Add(language, valueNode != null ? valueNode.InnerText : string.Empty);
				// Keys are the data names. ExportResource writes shared string IDs as names, so
				// re-importing its output yields IDs. A repeated name throws.
				strings.Add(data.GetAttribute("name"), value);
			}
		}

		/// <summary>
		/// Entries with a mimetype hold serialized objects and are excluded. An entry without a
		/// type counts as a string, and a typed entry counts only if the part before the first
		/// comma is System.String, as in "System.String, mscorlib".
		/// </summary>
		private static bool IsStringResource(XmlElement data)
		{
			if (data.HasAttribute("mimetype"))
				return false;
			string typeName = data.GetAttribute("type");
			return string.IsNullOrEmpty(typeName) || typeName.Split(',')[0].Trim() == typeof(string).FullName;
		}

		private void Import(FileInfo oFile, ref Dictionary<String, Dictionary<ProjectLanguage, String>> dictionary, ref Dictionary<string, string> names)
		{
			try
			{
				switch(oFile.Extension)
				{
					case EXTENSION_CSV: ImportCsv(oFile, ref dictionary, ref names); break;
					case EXTENSION_XML: ImportExcelXml(oFile, ref dictionary, ref names); break;
					case ExtensionResource: ImportResource(oFile, ref dictionary, ref names); break;
					default: throw new DWCoreManageLanguagesInvalidImportFileException();
				}
			}
			catch (DWCoreSharedStringGridNewContentToLongException oEx)
			{
				throw oEx;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		/// <summary>
		/// Returns true after OK even when the chosen type matches none of the branches. The busy
		/// state is reset in finally whether the export succeeds or throws.
		/// </summary>
		public bool Export(List<ProjectSharedString> oExportList, List<ProjectLanguage> languages)
		{
			try
			{
				List<DWCoreCultureInfo> vList = languages.Select(lang => DWCoreCultureInfos.GetDWCoreCultureInfo(lang.Culture)).ToList();
				frmExportSharedStrings frm = new frmExportSharedStrings(vList, ImportExportTabPages.Export);
				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					string sExportPath = frm.ExportPath;
					SharedStringExportType sharedStringExportType = frm.SharedStringExportType;
					IEnumerable<string> exportLanguages = frm.ExportLanguages;
					DWFormsUtilities.SetClientBusy();
					if (sharedStringExportType.ExportType == ExportType.Csv)
					{
						ExportCSV(sExportPath, oExportList, exportLanguages);
					}
					else if (sharedStringExportType.ExportType == ExportType.TABsv)
					{
						ExportTABSV(sExportPath, oExportList, exportLanguages);
					}
					else if (sharedStringExportType.ExportType == ExportType.ExcelXml)
					{
						ExportExcelXml(sExportPath, oExportList, exportLanguages);
					}
					else if (sharedStringExportType.ExportType == ExportType.Resource)
					{
						ExportResource(sExportPath, oExportList, exportLanguages);
					}
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		#region export - helper

		private string ExportFileName
		{
			// Spaces become underscores, so a project named "My Project" exports to
			// "My_Project_SharedStringExport" plus the extension.
			get { return Project.Name.Replace(" ", "_") + EXPORTFILENAMESUFFIX; }
		}

		private Stream GetEmbeddedFile(string fileName)
		{
			Assembly oCurrentAssembly = null;
			string sAssemblyName = string.Empty;
			Stream oStream = null;
			try
			{
				oCurrentAssembly = this.GetType().Assembly;
				sAssemblyName = oCurrentAssembly.GetName().Name;

				oStream = oCurrentAssembly.GetManifestResourceStream(sAssemblyName + ".Resources." + fileName);
				if (oStream == null)
				{
					throw new DWCoreException(Strings_Exceptions.Exp_CouldNotLocateResource, fileName, sAssemblyName);
				}
				return oStream;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// gibt die embeddete Resource als XSLT zurück
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private XslCompiledTransform GetEmbeddedXslt(string fileName)
		{
			Stream currentStream = GetEmbeddedFile(fileName);
			XmlTextReader reader = new XmlTextReader(currentStream);
			XslCompiledTransform xPath = new XslCompiledTransform();
			xPath.Load(reader);
			return xPath;
		}

		/// <summary>
		/// Builds the stylesheet input: SHAREDSTRINGS with projectid, HNAME, PROJECTLANGUAGES, and
		/// one SHAREDSTRING per item holding NAME and one LANGUAGE/STRING per exported language.
		/// Languages appear in project order, filtered by Culture. For the text formats, values are
		/// CSV-encoded here, so the stylesheet only needs to join them with the delimiter.
		/// </summary>
		private XPathDocument CreateExportBaseDocument(List<ProjectSharedString> oExportList, IEnumerable<String> exportLanguages, ExportType eExportType)
		{
			XPathDocument exportBaseDocument = null;
			MemoryStream tempMemStore = new MemoryStream();
			XmlTextWriter targetDocument = new XmlTextWriter(tempMemStore, Encoding.UTF8);

			try
			{
				targetDocument.Formatting = Formatting.Indented;
				targetDocument.WriteStartDocument();
				targetDocument.WriteStartElement("SHAREDSTRINGS");
				targetDocument.WriteAttributeString("projectid", Project.ID.ToString());
				targetDocument.WriteStartElement("HNAME");
				if (this.IsCsvExport(eExportType))
				{
					targetDocument.WriteValue(this.CsvEncode(Strings_Controls_StringsControl.Name));
				}
				else
				{
					targetDocument.WriteValue(Strings_Controls_StringsControl.Name);
				}
				targetDocument.WriteEndElement();

				//Languages
				targetDocument.WriteStartElement("PROJECTLANGUAGES");
				foreach(ProjectLanguage language in Project.ProjectLanguages)
				{
					if (exportLanguages.Contains(language.Culture))
					{
						targetDocument.WriteStartElement("PROJECTLANGUAGE");
						targetDocument.WriteAttributeString("projectlanguageid", language.ID.ToString());
						targetDocument.WriteAttributeString("languagename", this.IsCsvExport(eExportType) ? CsvEncode(language.Name) : language.Name);
						targetDocument.WriteEndElement();
					}
				}
				targetDocument.WriteEndElement();

				//SharedStrings
				foreach(ProjectSharedString oExport in oExportList)
				{
					targetDocument.WriteStartElement("SHAREDSTRING");
					targetDocument.WriteAttributeString("sharedstringid", oExport.ID.ToString());
					targetDocument.WriteStartElement("NAME");
					string name = oExport.Name;
					if (this.IsCsvExport(eExportType))
					{
						targetDocument.WriteValue(this.CsvEncode(name));
					}
					else
					{
						targetDocument.WriteValue(name ?? string.Empty);
					}
					targetDocument.WriteEndElement();
					//Projectlanguages
					foreach(ProjectLanguage language in Project.ProjectLanguages)
					{
						if (exportLanguages.Contains(language.Culture))
						{
							targetDocument.WriteStartElement("LANGUAGE");
							targetDocument.WriteAttributeString("languagename", language.Name);
							targetDocument.WriteStartElement("STRING");
							try
							{
								// If looking up or reading a value for the culture throws, the
								// catch writes empty attributes and text. Each row then keeps one
								// STRING per exported language, and the columns stay aligned.
								ProjectSharedStringValue psValue = oExport.ProjectSharedStringValues[language.Culture];
								string content = psValue.Content;
								targetDocument.WriteAttributeString("projectlanguageid", language.ID.ToString());
								targetDocument.WriteAttributeString("projectsharedstringvalueid", psValue.ID.ToString());
								if (this.IsCsvExport(eExportType))
								{
									targetDocument.WriteValue(this.CsvEncode(content));
								}
								else
								{
									targetDocument.WriteValue(content ?? string.Empty);
								}
							}
							catch (Exception)
							{
								targetDocument.WriteAttributeString("projectlanguageid", string.Empty);
								targetDocument.WriteAttributeString("projectsharedstringvalueid", string.Empty);
								targetDocument.WriteValue(string.Empty);
							}
							targetDocument.WriteEndElement();
							targetDocument.WriteEndElement();
						}
					}
					targetDocument.WriteEndElement();
				}
				targetDocument.WriteEndElement();

				targetDocument.WriteEndDocument();
				targetDocument.Flush();
				// The stream must be rewound before XPathDocument reads it. XPathDocument loads
				// the whole content when it is constructed, so closing the stream in finally does
				// not affect the returned document.
				tempMemStore.Position = 0;
				tempMemStore.Position = 0;
				exportBaseDocument = new XPathDocument(tempMemStore);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (targetDocument != null)
				{
					targetDocument.Close();
				}
				targetDocument = null;
				tempMemStore.Close();
				tempMemStore = null;
			}
			return exportBaseDocument;
		}

		private void ExportCSV(string exportPath, List<ProjectSharedString> oExportList, IEnumerable<String> exportLanguages)
		{
			XmlTextWriter csvWriter = null;
			XsltArgumentList multipleParams = new XsltArgumentList();
			try
			{
				if (ShowEmptyRows)
				{
					multipleParams.AddParam("ShowEmptyRows", String.Empty, "true");
				}
				else
				{
					multipleParams.AddParam("ShowEmptyRows", String.Empty, "false");
				}
				multipleParams.AddParam("Delimeter", String.Empty, CSVDELIMETER.ToString());

				// A null encoding makes XmlTextWriter write UTF-8 without an XML declaration. The
				// stylesheet output therefore lands in the file as delimited text.
				csvWriter = new XmlTextWriter(exportPath + "\\" + ExportFileName + AlnoLix.Controls.StringsControlImportExport.EXTENSION_CSV, null);
				XPathDocument exportBaseDocument = CreateExportBaseDocument(oExportList, exportLanguages, ExportType.Csv);
				XslCompiledTransform xslTrans = GetEmbeddedXslt(EXPORTTOCSVRESOURCE);
				xslTrans.Transform(exportBaseDocument, multipleParams, csvWriter);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (csvWriter != null)
				{
					csvWriter.Close();
				}
				multipleParams = null;
			}
		}

		private void ExportTABSV(string exportPath, List<ProjectSharedString> oExportList, IEnumerable<String> exportLanguages)
		{
			XmlTextWriter csvWriter = null;
			XsltArgumentList multipleParams = new XsltArgumentList();
			try
			{
				if (ShowEmptyRows)
				{
					multipleParams.AddParam("ShowEmptyRows", String.Empty, "true");
				}
				else
				{
					multipleParams.AddParam("ShowEmptyRows", String.Empty, "false");
				}
				multipleParams.AddParam("Delimeter", String.Empty, TABSVDELIMETER.ToString());

				// The tab-separated export uses the .csv extension and the same file name as
				// ExportCSV, so the two exports overwrite each other in the same folder. On import
				// the tab separator is detected from the header line.
				csvWriter = new XmlTextWriter(exportPath + "\\" + this.ExportFileName + AlnoLix.Controls.StringsControlImportExport.EXTENSION_CSV, null);
				XPathDocument exportBaseDocument = CreateExportBaseDocument(oExportList, exportLanguages, ExportType.TABsv);
				XslCompiledTransform xslTrans = GetEmbeddedXslt(EXPORTTOCSVRESOURCE);
				xslTrans.Transform(exportBaseDocument, multipleParams, csvWriter);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (csvWriter != null)
				{
					csvWriter.Close();
				}
				multipleParams = null;
			}
		}

		private void ExportExcelXml(string exportPath, List<ProjectSharedString> oExportList, IEnumerable<String> exportLanguages)
		{
			XmlTextWriter excelWriter = null;
			XsltArgumentList multipleParams = new XsltArgumentList();

			try
			{
				if (ShowEmptyRows)
				{
					multipleParams.AddParam("ShowEmptyRows", "", "true");
				}
				else
				{
					multipleParams.AddParam("ShowEmptyRows", "", "false");
				}
				excelWriter = new XmlTextWriter(exportPath + "\\" + this.ExportFileName + EXTENSION_XML, Encoding.UTF8);
				// Writes the XML declaration before the transform adds the spreadsheet markup.
				excelWriter.WriteStartDocument();
				XPathDocument exportBaseDocument = CreateExportBaseDocument(oExportList, exportLanguages, ExportType.ExcelXml);
				XslCompiledTransform xslTrans = GetEmbeddedXslt(EXPORTTOXMLRESOURCE);
				xslTrans.Transform(exportBaseDocument, multipleParams, excelWriter);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (excelWriter != null)
				{
					excelWriter.Close();
				}
				multipleParams = null;
			}
		}

		/// <summary>
		/// Writes one file per selected culture, named "Strings.&lt;culture&gt;.resx", with the
		/// shared string ID as the key. Strings whose value lookup throws or returns null for that
		/// culture are left out of that file, and null content is written as an empty string.
		/// </summary>
		private void ExportResource(string exportPath, IEnumerable<ProjectSharedString> sharedStrings, IEnumerable<String> exportLanguages)
		{
			foreach (String language in exportLanguages)
			{
				using (ResXResourceWriter writer = new ResXResourceWriter(String.Format("{0}\\Strings.{1}{2}", exportPath, language, ExtensionResource)))
				{
					foreach (ProjectSharedString sharedString in sharedStrings)
					{
						ProjectSharedStringValue value = null;

						try { value = sharedString.ProjectSharedStringValues[language]; }
						catch { }

						if (value != null)
							writer.AddResource(sharedString.ID.ToString(), value.Content ?? String.Empty);
					}

					writer.Generate();
				}
			}
		}

		#endregion

		/// <summary>
		/// Compares trimmed, lower-cased names and returns the first project language that matches,
		/// or null. The importers use it both to validate headers and to resolve each cell's
		/// language.
		/// </summary>
		private ProjectLanguage GetProjectLanguageByName(string sLanguage)
		{
			foreach (ProjectLanguage pLanguage in Project.ProjectLanguages)
			{
				if (pLanguage.Name.Trim().ToLower() == sLanguage.Trim().ToLower())
					return pLanguage;
			}
			return null;
		}

		/// <summary>
		/// Compares the ID's string form. It returns null when no language matches.
		/// </summary>
		private ProjectLanguage GetProjectLanguageByID(string sID)
		{
			foreach (ProjectLanguage pLanguage in Project.ProjectLanguages)
			{
				if (pLanguage.ID.ToString() == sID)
					return pLanguage;
			}
			return null;
		}

		#endregion

		#region properties

		private AlnoLix.Tree.Project Project
		{
			get { return _document.Project; }
		}

		private bool ShowEmptyRows
		{
			get { return _showEmptyRows; }
			set { _showEmptyRows = value; }
		}

		/// <summary>
		/// CSV and tab-separated exports share the quoting done by CsvEncode. Only the separator
		/// passed to the stylesheet differs.
		/// </summary>
		private bool IsCsvExport(ExportType type)
		{
			return type == ExportType.Csv || type == ExportType.TABsv;
		}
        /// <summary>
        /// Importdatei gehört zum aktuellen Projekt
        /// </summary>
        public bool ImportFileBelongsToProject { get; set; }

		#endregion
	}
}
