using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Commands to be used after command starting Character.
	/// </summary>
	public enum StringsControlCommand
	{
		/// <summary>
		/// Set to show no StringType.
		/// </summary>
		NotSpecified = 0,

		/// <summary>
		/// Set to show Texts.
		/// </summary>
		Texts = 1,

		/// <summary>
		/// Set to show report folder Names and folder descriptions.
		/// </summary>
		FolderNames = 2,

		/// <summary>
		/// Set to show report file Names and report descriptions.
		/// </summary>
		ReportNames = 3,

		/// <summary>
		/// Set to show Pov Names and Descriptions.
		/// </summary>
		PointOfViews = 4,

		/// <summary>
		/// Set to show PageName Names and page descriptions.
		/// </summary>
		VisualFrameworkString = 5,

		/// <summary>
		/// Set to show books Names and Descriptions.
		/// </summary>
		BookName = 6,

		/// <summary>
		/// Set to show bookFolders Names and Descriptions.
		/// </summary>
		BookFolderName = 7,

		/// <summary>
		/// Set to show scheduleName Names and Descriptions.
		/// </summary>
		ScheduleName = 8,

		/// <summary>
		/// Set to show database connection names and Descriptions.
		/// </summary>
		ObjectDescription = 9,

		/// <summary>
		/// Set to hide the String Column.
		/// </summary>
		HideColumn = 10,

		/// <summary>
		/// Set to make Column visible.
		/// </summary>
		ShowNameColumn = 11,

		/// <summary>
		/// Set to Show Type Column.
		/// </summary>
		ShowTypeColumn = 12,

		/// <summary>
		/// Set to Show elements with missing translations.
		/// </summary>
		ShowElementsWithMissingTranslations = 13,

		/// <summary>
		/// Set to Import Languages.
		/// </summary>
		Import = 14,

		/// <summary>
		/// Set to Export Languages.
		/// </summary>
		Export = 15,

		/// <summary>
		/// To search a string.
		/// </summary>
		Search = 16,

		/// <summary>
		/// Set to Reload Strings.
		/// </summary>
		RefreshAll = 17,
		
		/// <summary>
		/// Set to Reload Strings.
		/// </summary>
		Refresh = 18,

		/// <summary>
		/// Set to Show all languages.
		/// </summary>
		ShowAllLanguages = 19,

		/// <summary>
		/// Set to Show Language Column.
		/// </summary>
		ShowCurrentLanguage = 20,

		/// <summary>
		/// Set to show help file.
		/// </summary>
		Help = 21,

		/// <summary>
		/// Set to show all text types.
		/// </summary>
		ShowAllTextTypes = 22,

		/// <summary>
		/// Set to hide all text types.
		/// </summary>
		HideAllTextTypes = 23,

		/// <summary>
		/// To create a new text.
		/// </summary>
		NewText = -2,

		/// <summary>
		/// To delete a text.
		/// </summary>
		DeleteText = -4,
		AddString = NewText,
		RemoveString = DeleteText,
		// The names the client forms (186) use.
		AddNew = NewText,
		Delete = DeleteText,
		EditName = 100,
		EditTitle = 101,
		Copy = 102,
		Paste = 103,
		PasteWithProperties = 104,
		GroupByGroup = 105,
		GroupByLanguages = 106,
		GroupByType = 107,
		GroupByDescription = 108,
		GroupByLastUpdateDate = 109,
		GroupByLastUpdateUser = 110,
		ShowTranslations = 111,
	}
}
