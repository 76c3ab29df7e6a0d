using System;
using ZalneZa.Common.Extenders;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using QuateTo.Controls;
using QuaneRaControls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Tento dokument zobrazuje všechny stringy aktivní verze projektu
	/// v databázi vypsané ve sloupcích podle jednotlivých jazyků. Seznam all právě vzkresleného 
	/// dokumentu je možné získat z odpovídající vlastnosti.
	/// </summary>
	internal class StringsControlTreeDocument : ListDocTree
	{
		/// <summary>
		/// Immediate mode is on by default, so edits go to the repository unless ImmediateUpdate is
		/// turned off.
		/// </summary>
		public StringsControlTreeDocument(AlnoLix.Tree.Project project)
		{
			ShowUntranslatedTexts = true;
			this.project = project;
			NewStringType = AlnoLix.Tree.EProjectSharedStringType.Unknown;
			WarnEmptyBuiltInString = true;
		}

		/// <summary>
		/// Initializes the document with specified project
		/// </summary>
		/// <param name="project"></param>
		public void Initialize(AlnoLix.Tree.Project project)
		{
			// Zadaný projekt
			this.project = project;

			// Sloupec se stringTypem
			typeColumnId = AddDataColumn(-1);

			int id;
			// Sloupce pro jazyky
			foreach (AlnoLix.Tree.ProjectLanguage lang in project.ProjectLanguages)
			{
				// Each language column ID is stored in both directions: edits resolve language
				// from column, and filling resolves column from language.
				id = AddDataColumn(-1);
				this.columnLanguage.Add(id, lang);
				this.languageColumns.Add(lang, id);
			}
		}

		/// <summary>
		/// Fills out the document with strings from database
		/// </summary>
		public void FillStrings()
		{
			FillStrings(StringType, ShowUntranslatedTexts);
		}

		/// <summary>
		/// Filters the displayed strings by string type, languages
		/// and regular expression patterns to match against.
		/// </summary>
		/// <param name="stringType">Type of displayed string</param>
		/// <param name="languages">Languages to look for</param>
		/// <param name="listRegularExpressions">Regular expression patterns</param>
		/// <param name="checkName">Should match against string name</param>
		public void Filter(
			StringType stringType,
			List<ProjectLanguage> languages,
			List<string> listRegularExpressions,
			bool checkName)
		{
			// Only the first Filter call since the last reset records the shown types, so chained
			// filters still restore the types that were shown before any filtering.
			if (!filterMode)
			{
				origStringTypes = this.StringType;
			}
			filterMode = true;

			this.StringType = stringType;

			// Temporarily stop recreation notifications,
			// Re-allow after method ends
			Update = false;
			try {
				Action filterAction = () =>
					{
						// Reset the document (remove all strings)
						this.RemoveAll();

						foreach (AlnoLix.Tree.ProjectSharedString str in ProjectSharedStrings)
						{
							// Zobrazí se jen stringy požadovaného typu, které nebyly smazány
							if ((Convert(str.ProjectSharedStringTypeEnum) & stringType) != 0
							    && (ImmediateUpdate || !removedStrings.ContainsKey(str.ID)))
							{
								// A name match adds the string without looking at its
								// translations, and the language loop breaks after the first hit,
								// so each string is added at most once.
								if (checkName && CheckStringMatchPattern(str.Name, listRegularExpressions))
								{
									AddChild(str);
								}
								else
								{
									// For each language: check strings
									foreach (ProjectLanguage language in languages)
									{
										// A missing value for a culture or a bad pattern only
										// skips that language; the string can still match in the
										// remaining languages.
										try {
											if (CheckStringMatchPattern(
												str.ProjectSharedStringValues[language.Culture].Content,
												listRegularExpressions))
											{
												AddChild(str);
												break; // stop looking through languages
											}
										}
										catch (Exception) {
											// Ignore exceptions caused by wrong culture or invalid expression
										}
									}
								}
							}
						}
					};

				UIHelper.WithWaitCursor(filterAction);
			}
			finally {
				Update = true;
			}
		}

		/// <summary>
		/// Returns filterMode back to false if wanted
		/// </summary>
		/// <param name="refresh">If FillStrings should be called to refresh things</param>
		public void ResetFilter(bool refresh)
		{
			if (filterMode)
			{
				if (refresh)
				{
					// Refreshing restores the pre-filter types and rebuilds the rows; without
					// refresh only the type setting is restored and the filtered rows stay.
					FillStrings(
						origStringTypes,
						ShowUntranslatedTexts);
				}
				else
				{
					this.StringType = origStringTypes;
				}

				filterMode = false;
			}
		}

		/// <summary>
		/// Called by TreeControl if a node in the TreeControl is edited
		/// </summary>
		/// <param name="node">The edited node</param>
		/// <param name="columnId">The ID of the column that has been edited</param>
		public void NodeEdited(ITreeNodeExt2 node, int columnId)
		{
			string text = node.GetColumnText(columnId);
			ProjectSharedString str = node.UserData as ProjectSharedString;

			// Column 0 holds the name; every other edited column must be a language column, or the
			// lookup throws.
			if (columnId == 0)
			{
				// Name column edited
				UpdateStringName(
					str,
					text);
			}
			else
			{
				// Update ProjectSharedString
				ProjectLanguage lang = columnLanguage[columnId];
				UpdateStringValue(
					str,
					lang,
					text);
			}
		}

		public bool ValidateNodeEdit(ITreeNodeExt2 node, int columnId, string newText)
		{
			ProjectSharedString str = node.UserData as ProjectSharedString;

			// If editing a name empty strings are not allowed
			if (columnId == 0)
			{
				if (string.IsNullOrEmpty(newText))
				{
					Messages.Warning(
						AlnoLix.Resource.Strings_Controls_StringsControl.Msg_WarnEmptyValue);
					return false;
				}
			}
			else
			{
				// Empty strings from built-in types are not allowed
				if (WarnEmptyBuiltInString													// Warn is enabled
					&& str != null															// Edited node was text
					&& string.IsNullOrEmpty(newText)										// String to be edited is empty
					&& str.ProjectSharedStringTypeEnum != EProjectSharedStringType.Unknown// Strings isn't NONE
					&& Messages.Question(
						StringExtender.RTranslate(Strings_Controls_StringsControl.Question_EmptyBuiltInString)) != QuestionResult.Ok)	// user doesn't want to change it
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// CRTL+V keyb. handler
		/// </summary>
		/// <param name="helper"></param>
		public void NodePasted(ProjectSharedStringSerializeHelper helper)
		{
			try
			{
				Update = false;

				if (helper != null)
				{
					// Create new ProjectSharedString
					ITreeNodeExt2 node = AddNewNode();
					ProjectSharedString str = node.UserData as ProjectSharedString;
					// AddNewNode returns a new string, so IsNew normally holds and no checkout is
					// needed; the test keeps the call valid for an existing string.
					if (! str.IsCheckedout && ! str.IsNew) {
						str.CheckoutRecursive(false);
					}
					// Enum.Parse throws for a type name that is not an EProjectSharedStringType
					// member, and the new string already added by AddNewNode stays in place.
					str.ProjectSharedStringTypeEnum =
						(EProjectSharedStringType)Enum.Parse(
						typeof(EProjectSharedStringType),
						helper.Properties[ProjectSharedString.Property_IDProjectSharedStringType]);
					str.Name = helper.Properties[ProjectSharedString.Property_Name];
					str.Description = helper.Properties[ProjectSharedString.Property_Description];

					// Update texts from helper
					DWCoreCultureInfo dwCulture;
					ProjectLanguage lang;
					foreach (string culture in helper.LocalizedValues.Keys)
					{
						dwCulture = DWCoreCultureInfos.GetDWCoreCultureInfo(culture);
						// Languages are looked up by the culture's display name, so a pasted
						// culture that the project does not have makes the indexer fail.
						lang = str.Project.ProjectLanguages[dwCulture.CultureInfo.DisplayName];
						UpdateStringValue(
							str,
							lang,
							helper.LocalizedValues[culture]);
					}

					// In immediate mode the pasted properties are checked in at once, new string
					// or not; otherwise they are queued for Commit.
					if (ImmediateUpdate)
					{
						// Check in string immediatelly ?
						str.CheckinRecursive();
					}
					else if (!updatedObjects.ContainsKey(str.ID))
					{
						// Uložit kvůli serializaci
						str.Update();
						updatedObjects.Add(str.ID, str);
					}

					// Update node
					SetColumnValues(node);
					base.SelectNode(node.ID);
					node.Text = str.Name;
				}
			}
			finally
			{
				Update = true;
			}
		}

		/// <summary>
		/// Removes all selected nodes whose string type is allowed.
		/// </summary>
		/// <param name="allowedTypes"></param>
		public bool RemoveSelectedNodes(StringType allowedTypes)
		{
			ITreeNodeCollection nodes = GetSelection();
			bool result = true;
			foreach (ITreeNode node in nodes)
			{
				// RemoveNode is evaluated before the && so every selected node is attempted even
				// after one fails; the result is false if any node was refused.
				result = RemoveNode(node, allowedTypes) && result;
			}

			return result;
		}

		public bool RemoveNode(ITreeNode node, StringType allowedTypes)
		{
			ProjectSharedString str = node.UserData as ProjectSharedString;
			StringType type = Convert(str.ProjectSharedStringTypeEnum);

			// All of the string's type flags must be inside allowedTypes; a partial overlap counts
			// as not allowed.
			if ((allowedTypes & type) == type)
			{
				return RemoveNode(node);
			}

			return false;
		}

		/// <summary>
		/// Adds a new ProjectSharedString
		/// </summary>
		/// <returns></returns>
		public AlnoLix.Tree.ProjectSharedString AddNewString()
		{
			return AddNewString(
				AlnoLix.Resource.Strings_Controls_StringsControl.NewStringName, // name
				string.Empty,	// description
				CurrentLanguage, // creatorLanguage
				NewStringType); // type
		}

		/// <summary>
		/// Adds a new ProjectSharedString
		/// </summary>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="creatorLanguage"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public AlnoLix.Tree.ProjectSharedString AddNewString(string name, string description, ProjectLanguage creatorLanguage, EProjectSharedStringType type)
		{
			ProjectSharedString str = ProjectSharedStrings.Add(
				AlnoLix.Tree.ExtenderEProjectSharedStringType.Id(type));
			str.CreatorLanguage = creatorLanguage;
			str.Name = name;
			str.Description = description;

			if (ImmediateUpdate)
			{
				// Check in string immediatelly ?
				str.CheckinRecursive(false);
			}
			else
			{
				// Uložit kvůli serializaci
				str.Update();
				// Until Commit the string is only saved locally through Update and recorded here;
				// Cancel deletes every entry in this map.
				addedStrings.Add(str.ID, str);
			}

			// Update ProjectSharedString
			UpdateStringValue(str, creatorLanguage, Strings_Controls_StringsControl.NewString);

			return str;
		}

		/// <summary>
		/// Creates a new node and a new ProjectSharedString
		/// </summary>
		/// <returns></returns>
		public ITreeNodeExt2 AddNewNode()
		{
			ProjectSharedString str = AddNewString();

			return AddChild(str);
		}

		/// <summary>
		/// Commits all changes to the project without commiting whole project
		/// </summary>
		/// <returns></returns>
		public bool Commit()
		{
			// The stack is cleared so only failures from this commit's removals, added by
			// RemoveDbStringValue, trigger the error message below.
			Messages.Stack.Clear();

			// Additions are checked in before updates and removals, so values queued for strings
			// that were new already exist in the repository.
			foreach (DataObjectBase obj in addedStrings.Values)
			{
				obj.CheckinRecursive(false);
			}

			foreach (var obj in updatedObjects.Values)
			{
				obj.CheckinRecursive(false);
			}

			foreach (var obj in removedStrings.Values)
			{
				RemoveDbStringValue(obj);
			}

			if (Messages.Stack.Count > 0)
			{
				Messages.Error(
					Strings_Controls_StringsControl.Error_DeleteStrings);
			}

			// Collections are cleared even when some deletions failed; failed strings were
			// restored by RemoveDbStringValue and are not retried.
			ClearCollections();
			return true;
		}

		public bool Cancel()
		{
			// Cancel undoes checkouts and deletes added strings; queued removals are dropped by
			// ClearCollections, and the strings come back on the next fill.
			foreach (DataObjectBase obj in updatedObjects.Values)
			{
				obj.UndoCheckoutRecursive();
			}

			foreach (DataObjectBase obj in addedStrings.Values)
			{
				obj.Delete();
			}

			ClearCollections();
			return true;
		}
		
		/// <summary>
		/// Refreshes the whole collection. Local 
		/// changes will be discarded.
		/// </summary>
		public void Refresh()
		{
			ProjectSharedStrings.Refresh();
			FillStrings();
		}

		/// <summary>
		/// Refreshes one ProjectSharedString.
		/// Discards local changes to one ProjectSharedString if in non-immediate mode.
		/// </summary>
		/// <param name="str"></param>
		public void Refresh(ProjectSharedString str)
		{
			// Najde patřičný uzel
			ProjectSharedString str2;
			bool nodeFound = false;
			foreach (ITreeNodeExt2 node in RootNode.GetChilds(true))
			{
				str2 = node.UserData as ProjectSharedString;
				if (str2.ID == str.ID)
				{
					// Stejné ID -> reload
					if (str2.IsDeleted)
					{
						base.RemoveNode(node.ID, true);
					}
					else
					{
						node.Refresh();
						node.Text = str.Name;
						SetColumnValues(node);
					}

					nodeFound = true;
					break;
				}
			}

			// Uzel nebyl nalezen -> přidání
			if (! nodeFound)
			{
				AddChild(str);
			}
		}

		/// <summary>
		/// Refreshes all selected nodes and selection.<br />
		/// Local changes to the ProjectSharedStrings will be
		/// discarded, if in non-immediate mode.
		/// </summary>
		public void RefreshSelectedNodes()
		{
			try
			{
				// Stop updating columns, repopulating,...
				Update = false;

				ProjectSharedString str;
				foreach (ITreeNode node in GetSelection())
				{
					str = node.UserData as ProjectSharedString;
					str.Refresh();
					SetColumnValues(node as ITreeNodeExt2);
				}
			}
			finally
			{
				// I když je vyhozena vyjímka, update je nastaven na true.
				Update = true;
			}
		}

		#region Helpers for EntityStringsControl
		/// <summary>
		/// Gets column ID for given ProjectLanguage
		/// </summary>
		public int GetColumnID(ProjectLanguage lang)
		{
			return languageColumns[lang];
		}

		/// <summary>
		/// Gets ProjectLanguage for given column
		/// </summary>
		public ProjectLanguage GetColumnLanguage(int id)
		{
			return columnLanguage[id];
		}

		/// <summary>
		/// Imports strings into ProjectSharedStrings collection,
		/// item by item
		/// </summary>
		public bool ImportStrings(
			Dictionary<string, Dictionary<ProjectLanguage, string>> strings,
			Dictionary<string, string> names,
			bool asNew)
		{
			ProjectSharedString str;
			Dictionary<ProjectLanguage, string> stringByLang;
			System.Guid guid;

			// Prochází texty
			foreach (string strId in strings.Keys)
			{
				str = null;

				try
				{
					// An ID that is not a GUID, or one not in the project, causes a new string to
					// be created.
					guid = new System.Guid(strId);
					if (Project.ProjectSharedStrings.Contains(guid))
					{
						// if Contains(strId) => update
						str = Project.ProjectSharedStrings[guid];
					}
				}
				catch (Exception)
				{
					// Ignore any error , always create new shared string.
				}

				// Update texts
				stringByLang = strings[strId];

				// Create new string
				if (str == null || asNew)
				{
					// A new string first gets the default name and the creator language's default
					// text, which the imported values and name then overwrite.
					str = AddNewString();
				}

				// For each lang
				foreach (ProjectLanguage lang in stringByLang.Keys)
				{
					UpdateStringValue(
						str,
						lang,
						stringByLang[lang]);
				}

				// Update name
				if (names != null && names.ContainsKey(strId))
				{
					UpdateStringName(
						str,
						names[strId]);
				}
			}

			return true;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Checks whether the string contains at least one string value for
		/// every language
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private bool HasAllTranslations(ProjectSharedString str)
		{
			if (str == null || str.ProjectSharedStringValues == null) {
				return false;
			}

			// Quick check: if there are fewer values than languages,
			// we can not really count with there being all values translated,
			// regardless of what they are.
			if (str.ProjectSharedStringValues.Count < Languages.Count) {
				return false;
			}

			// Strings shall be checked only in currently selected language
			bool result = true;
			try
			{
				// Despite the count check, only the current language's value is tested for empty
				// content.
				foreach (ProjectSharedStringValue strValue in str.ProjectSharedStringValues) {
					if (strValue.ProjectLanguage == this.CurrentLanguage && string.IsNullOrEmpty(strValue.Content))
					{
						result = false;
						break;
					}
				}
			}
			catch (Exception) {
				result = false;
			}

			return result;
		}

		private bool CheckStringMatchPattern(string str, List<string> listRegularExpressions) {
			try {
				// Patterns are matched case-insensitively and any one match is enough; an invalid
				// pattern ends the whole loop with false, even if later patterns would match.
				foreach (string regExp in listRegularExpressions) {
					if (System.Text.RegularExpressions.Regex.IsMatch(str, regExp,
							System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
						return true;
					}
				}
			}
			catch (Exception) {
				// Ignore errors caused by wrong regular expressions
			}

			return false;
		}

		/// <summary>
		/// Fills strings from all types.
		/// </summary>
		private void FillStrings(StringType stringType, bool showUntranslatedTexts)
		{
			// Temporarily stop recreation notifications,
			// Re-allow after method ends
			Update = false;
			this.StringType = stringType;
			try {
				Action filterAction = () =>
				{
					// Reset the document (remove all strings)
					this.RemoveAll();

					foreach (ProjectSharedString str in ProjectSharedStrings)
					{
						// Zobrazí se jen stringy požadovaného typu, které nebyly smazány
						if ((Convert(str.ProjectSharedStringTypeEnum) & stringType) != 0
							&& (ImmediateUpdate || ! removedStrings.ContainsKey(str.ID)))
						{
							// Zobrazí se tabulka bez opominutých stringů
							if (showUntranslatedTexts || HasAllTranslations(str))
							{
								AddChild(str);
							}
						}
					}
				};

				UIHelper.WithWaitCursor(filterAction);
			}
			finally {
				Update = true;
			}
		}

		private void AddColumn(ProjectLanguage lang)
		{
			int id = AddDataColumn(-1);
			this.columnLanguage.Add(id, lang);
			this.languageColumns.Add(lang, id);
		}

		/// <summary>
		/// Adds new ProjectSharedString to strings collection
		/// </summary>
		/// <param name="str"></param>
		/// <returns>New tree node representing the new string</returns>
		public ITreeNodeExt2 AddChild(ProjectSharedString str)
		{
			ITreeNodeExt2 node = RootNode.AddChild(str.Name, false, 0, str) as ITreeNodeExt2;
			SetColumnValues(node);

			return node;
		}

		/// <summary>
		/// Sets column values
		/// </summary>
		private void SetColumnValues(ITreeNodeExt2 node)
		{
			ProjectSharedString str = node.UserData as ProjectSharedString;
			ProjectSharedStringValues values = str.ProjectSharedStringValues;

			// values by column
			foreach (ProjectLanguage lang in this.languageColumns.Keys)
			{
				// columnType
				node.SetColumnType(typeColumnId, ColumnType.StaticText);
				node.SetColumnText(typeColumnId, GetStringTypeText(str.ProjectSharedStringTypeEnum));

				node.SetColumnType(this.languageColumns[lang], ColumnType.TextBox);

				try
				{
					IEnumerable<ProjectSharedStringValue> enumeration = 
						((System.Collections.IDictionary)values).Values.Cast<ProjectSharedStringValue>();


					// Values are found by ProjectLanguage rather than by culture key, and a
					// language with no value leaves its cell blank.
					ProjectSharedStringValue value = 
						enumeration.FirstOrDefault(delegate(ProjectSharedStringValue v) { return (v.ProjectLanguage == lang); });
					if (value != null)
						node.SetColumnText(this.languageColumns[lang], value.Content);
				}
				catch (Exception)
				{
					// can't find the string, leave the column blank (sth. language added later)
				}
			}
		}

		/// <summary>
		/// Gets a localized text of the given string type.
		/// </summary>
		/// <param name="stringType"></param>
		/// <returns></returns>
		private string GetStringTypeText(EProjectSharedStringType stringType)
		{
			switch (stringType)
			{
				case EProjectSharedStringType.Unknown:
					return Strings_Controls_StringsControl.Text;
				case EProjectSharedStringType.VisualFrameworkString:
					return Strings_Controls_StringsControl.VisualFrameworkString;
				case EProjectSharedStringType.Foldername:
					return Strings_Controls_StringsControl.FolderName;
				case EProjectSharedStringType.Reportname:
					return Strings_Controls_StringsControl.ReportName;
				case EProjectSharedStringType.POVname:
					return Strings_Controls_StringsControl.PointOfView;
				case EProjectSharedStringType.BookName:
					return Strings_Controls_StringsControl.BookName;
				case EProjectSharedStringType.BookFolderName:
					return Strings_Controls_StringsControl.BookFolderName;
				case EProjectSharedStringType.ObjectDescription:
					return Strings_Controls_StringsControl.ObjectDescription;
				default:
					return Strings_Controls_StringsControl.Text;
			}
		}

		/// <summary>
		/// Conversion methods for Project.TextType to TextSource enum.
		/// Text returned if conversion is not possible.
		/// </summary>
		/// <param name="stringType"></param>
		/// <returns></returns>
		internal StringType Convert(EProjectSharedStringType stringType)
		{
			switch (stringType)
			{
				case EProjectSharedStringType.Unknown:
					return StringType.Text;
				case EProjectSharedStringType.VisualFrameworkString:
					return StringType.VisualFrameworkString;
				case EProjectSharedStringType.Foldername:
					return StringType.FolderName;
				case EProjectSharedStringType.Reportname:
					return StringType.ReportName;
				case EProjectSharedStringType.POVname:
					// POVname maps to Pov and ScheduleName to ScheduleName; the
					// reverse Convert below keeps the same pairing.
					return StringType.Pov;
				case EProjectSharedStringType.BookName:
					return StringType.BookName;
				case EProjectSharedStringType.BookFolderName:
					return StringType.BookFolderName;
				case EProjectSharedStringType.ScheduleName:
					return StringType.ScheduleName;
				case EProjectSharedStringType.ObjectDescription:
					return StringType.ObjectDescription;
				default:
					return StringType.Text;
			}
		}

		/// <summary>
		/// Conversion methods for TextSource to Project.TextType enum.
		/// TEXT_NONE returned if conversion is not possible.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal EProjectSharedStringType Convert(StringType type)
		{
			switch (type)
			{
				// None and any unknown flag combination map back to TEXT_NONE, so converting a
				// combined flag value is lossy.
				case StringType.None:
				case StringType.Text:
					return EProjectSharedStringType.Unknown;
				case StringType.FolderName:
					return EProjectSharedStringType.Foldername;
				case StringType.ReportName:
					return EProjectSharedStringType.Reportname;
				case StringType.Pov:
					return EProjectSharedStringType.POVname;
				case StringType.VisualFrameworkString:
					return EProjectSharedStringType.VisualFrameworkString;
				case StringType.BookName:
					return EProjectSharedStringType.BookName;
				case StringType.BookFolderName:
					return EProjectSharedStringType.BookFolderName;
				case StringType.ScheduleName:
					return EProjectSharedStringType.ScheduleName;
				case StringType.ObjectDescription:
					return EProjectSharedStringType.ObjectDescription;
				default:
					return EProjectSharedStringType.Unknown;
			}
		}

		private void ClearCollections()
		{
			updatedObjects.Clear();
			removedStrings.Clear();
			addedStrings.Clear();
		}

		private void UpdateStringValue(ProjectSharedString str, ProjectLanguage lang, string text)
		{
			ProjectSharedStringValue strValue = null;

			try
			{
				// A missing culture may throw from the indexer; that exception is caught and a new
				// value is created for the language.
				strValue = str.ProjectSharedStringValues[lang.Culture.ToString()];
			}
			catch (Exception)
			{
				// neexistuje -> vytvoření nové
			}

			if (strValue == null)
			{
				// A value just added by Add is new, so the checkout step below skips it.
				strValue = str.ProjectSharedStringValues.Add();
				strValue.ProjectLanguage = lang;
			}

			// Aktivace objektu
			if (! strValue.IsCheckedout && ! strValue.IsNew)
			{
				strValue.CheckoutRecursive(false);
			}

			// Vlastní zapsání hodnoty
			strValue.Content = text;

			if (ImmediateUpdate)
			{
				// Check in string immediatelly ?
				strValue.CheckinRecursive(false);
			}
			else
			{
				// Uložit kvůli serializaci
				strValue.Update();

				// Values of a string still in addedStrings are not tracked separately because
				// Commit checks in the added string recursively together with its values.
				if (! addedStrings.ContainsKey(str.ID) && ! updatedObjects.ContainsKey(strValue.ID))
				{
					updatedObjects.Add(strValue.ID, strValue);
				}
			}
		}

		private void UpdateStringName(ProjectSharedString str, string text)
		{
			if (! str.IsCheckedout && ! str.IsNew)
			{
				str.CheckoutRecursive(false);
			}

			// Vlastní zapsání hodnoty
			str.Name = text;

			if (ImmediateUpdate)
			{
				// Check in string immediatelly ?
				str.CheckinRecursive();
			}
			else if (! updatedObjects.ContainsKey(str.ID))
			{
				// Uložit kvůli serializaci
				str.Update(false);
				updatedObjects.Add(str.ID, str);
			}
		}

		/// <summary>
		/// Removes one node with the given ProjectSharedString
		///  in immediate mode, else the changes will be saved to Lists. 
		/// </summary>
		/// <param name="node"></param>
		private bool RemoveNode(ITreeNode node)
		{
			ProjectSharedString str = node.UserData as ProjectSharedString;

			if (ImmediateUpdate)
			{
				return RemoveDbStringValue(str);
			}
			
			// Immediate update = false -> jen přidat do listu
			removedStrings.Add(str.ID, str);
			return true;
		}

		private bool RemoveDbStringValue(DataObjectBase str)
		{
			// if node can be removed from the tree -> remove it and delete the string
			bool result = true;
			// The object must be checked out before the delete flag can be set; a failed checkout
			// skips deletion and goes straight to restoring.
			if (! str.IsCheckedout)
			{
				result = str.CheckoutRecursive(false);
			}

			if (result)
			{
				result = str.DeleteRecursive();
				// Check-in runs even if DeleteRecursive failed, and the result holds only when
				// both succeeded.
				result = str.CheckinRecursive() && result;
			}

			// On failure the object is checked out again, undeleted and checked back in so the
			// repository keeps it unchanged; only shared strings record a message for Commit.
			if (! result)
			{
				// try to reset the object to the state it was in
				// had to be checked out because of checkinRecustive call!!!
				if (! str.IsCheckedout)
				{
					str.CheckoutRecursive(false);
				}
				str.UndeleteRecursive();
				str.CheckinRecursive();

				if (str is ProjectSharedString)
				{
					// message only for some types of deletions-> for packages, this might be redundant
					Messages.Stack.Add(
						Strings_Controls_StringsControl.Error_DeleteString,
						(str as ProjectSharedString).Name);
				}
			}

			return result;
		}

		#endregion

		#region Properties

		public QuateTo.Controls.IMessages Messages { get; set; }

		/// <summary>
		/// Zaškrtnuté ProjectSharedStringType
		/// </summary>
		internal StringType StringType { get; set; }

		/// <summary>
		/// Type of ProjectSharedStrings added by default if the add button is pressed
		/// </summary>
		public AlnoLix.Tree.EProjectSharedStringType NewStringType { get; set; }

		/// <summary>
		/// Pokud true, tak rovnou zápis dat do databáze,
		/// jinak zápis změn do trvalého úložiště na disk.
		/// </summary>
		public bool ImmediateUpdate
		{
			get { return immediateUpdate; }
			set
			{
				// Switching from deferred to immediate mode first commits every pending add,
				// update and removal, so nothing is left queued once changes start going straight
				// to the repository.
				if (! immediateUpdate)
				{
					if (value == true)
					{
						Commit();
					}
				}
				
				immediateUpdate = value;
			}
		}

		/// <summary>
		/// Current project, the strings are displayed from.
		/// </summary>
		public Project Project
		{
			get { return project; }
		}

		/// <summary>
		/// Returns the ID of string type
		/// </summary>
		internal int TypeColumnID
		{
			get { return typeColumnId; }
		}

		/// <summary>
		/// Which language should be used for creating new strings. Defaults to the first project language.
		/// </summary>
		public ProjectLanguage CurrentLanguage
		{
			get
			{
				if (currentLanguage != null)
					return currentLanguage;
				else
					return Languages[0];
			}
			set { currentLanguage = value; }
		}

		/// <summary>
		/// Returns the languages in this project
		/// </summary>
		public ProjectLanguages Languages
		{
			get { return project.ProjectLanguages; }
		}

		/// <summary>
		/// Returns the complete collectionof ProjectSharedStrings
		/// </summary>
		public ProjectSharedStrings ProjectSharedStrings
		{
			get { return project.ProjectSharedStrings; }
		}

		/// <summary>
		/// Returns only the ProjectSharedStrings displayed in the document.
		/// </summary>
		public List<ProjectSharedString> DisplayedStrings
		{
			get
			{
				List<ProjectSharedString> list =
					new List<ProjectSharedString>(RootNode.ChildCount);

				// Get data from UserData from each node
				ProjectSharedString strData;
				foreach (ITreeNode node in RootNode.GetChilds(false))
				{
					strData = node.UserData as ProjectSharedString;
					list.Add(strData);
				}

				return list;
			}
		}

		/// <summary>
		/// False -> the strings in view are filtered to
		/// only fully translated strings
		/// </summary>
		public bool ShowUntranslatedTexts { get; set; }

		/// <summary>
		/// Returns or sets the selected ProjectSharedString.
		/// </summary>
		public virtual ProjectSharedString CurrentSelection
		{
			get
			{
				ITreeNode activeNode = GetSelection().ActiveNode;
				if (activeNode == null)
					return null;
				return activeNode.UserData as ProjectSharedString;
			}

			set
			{
				try
				{
					Update = false;

					if (value == null)
					{
						// Setting null removes every node rather than clearing the selection.
						RootNode.RemoveChilds(false);
					}
					else
					{
						// Test, zda je mezi otevřenými strings i tento
						StringType change = Convert(value.ProjectSharedStringTypeEnum);
						// The type is widened only when the string's type is not fully covered by
						// the shown types, and FillStrings rebuilds every node so the string's
						// node exists before selecting it.
						if ((StringType & change) != change)
						{
							StringType |= change;
							FillStrings();
						}

						// Získàní vhodného stringu
						ITreeNodeCollection selected = GetNodes(0, 1);
						Dictionary<System.Guid, int> dict = new Dictionary<System.Guid,int>();

						ProjectSharedString str;
						foreach (ITreeNode node in selected)
						{
							str = node.UserData as ProjectSharedString;
							dict.Add(str.ID, node.ID);
						}

						// The null check comes after the loop has already enumerated selected, so
						// a null collection fails in the foreach before reaching this test.
						if (selected == null || selected.Count == 0)
						{
							return;
						}

						// Throws KeyNotFoundException if the value's node is not among the nodes
						// GetNodes(0, 1) returned, for example when it is hidden by the filter or
						// by ShowUntranslatedTexts.
						SelectNode(dict[value.ID]);
					}
				}
				finally
				{
					Update = true;
				}
			}
		}

		/// <summary>
		/// If true, then a warning is displayed when the user sets existing string
		/// to an empty value
		/// </summary>
		public bool WarnEmptyBuiltInString
		{
			get;
			set;
		}

		public bool FilterMode
		{
			get { return filterMode; }
		}
		#endregion

		#region Privates
		internal void LanguageAdded(ProjectLanguage language)
		{
			// Columns are keyed both ways, so a language must not get two columns; a repeat call
			// is ignored.
			if (languageColumns.ContainsKey(language))
				return;	// Redundant language is not added.
			// Add a column for strings
			AddColumn(language);
		}

		internal void LanguageRemoved(ProjectLanguage language)
		{
			if (! languageColumns.ContainsKey(language))
				return;	// Redundant language is not removed.
			int colId = languageColumns[language];
			// Remove the column
			RemoveDataColumn(colId);
			columnLanguage.Remove(colId);
			languageColumns.Remove(language);
		}
		#endregion

		#region Members
		#region Data objects info
		private Dictionary<Guid, ProjectSharedString> addedStrings = new Dictionary<System.Guid, ProjectSharedString>();
		private Dictionary<Guid, ProjectSharedString> removedStrings = new Dictionary<System.Guid, ProjectSharedString>();
		private Dictionary<Guid, DataObjectBase> updatedObjects = new Dictionary<System.Guid, DataObjectBase>();
		#endregion
		
		#region Data objects
		private Project project;

		/// <summary>
		/// Pokud je true, pak při každé operaci (add, modify, delete) se zapisují
		/// změny rovnou do databáze.
		/// </summary>
		private bool immediateUpdate = true;

		/// <summary>
		/// Záznam, zda se filter v systému právě používá
		/// </summary>
		bool filterMode = false;
		#endregion
		
		#region Columns
		/// <summary>
		/// ID sloupce, ve kterém lze měnit typ stringu
		/// </summary>
		private int typeColumnId;

		/// <summary>
		/// Sloupce nesoucí jazyk ke každému stringu (Hlavičky této tabulky jsou
		/// přímo platformě nezávislé stringy). Sloupce jsou indexovány podle
		/// jazyka.
		/// </summary>
		private Dictionary<ProjectLanguage, int> languageColumns = new Dictionary<ProjectLanguage, int>();


		/// <summary>
		/// ColumnId (node) - Language ()
		/// </summary>
		private Dictionary<int, ProjectLanguage> columnLanguage = new Dictionary<int, ProjectLanguage>();

		/// <summary>
		/// Originální nastavení typu zobrazeného stringu (param Filter)
		/// </summary>
		StringType origStringTypes;
		#endregion
		private ProjectLanguage currentLanguage;
		#endregion
		}
	}
