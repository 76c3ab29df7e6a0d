using System;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The import file of the shared strings is of no known kind.
	/// </summary>
	[Serializable]
	public class DWCoreManageLanguagesInvalidImportFileException : DWCoreException
	{
		public DWCoreManageLanguagesInvalidImportFileException()
			: base(typeof(DWCoreManageLanguagesInvalidImportFileException), Strings_Exceptions.Exp_ManageLanguages_InvalidImportfile)
		{ }
	}

	/// <summary>
	/// The import file was exported from another project.
	/// </summary>
	[Serializable]
	public class DWCoreManageLanguagesImportWrongProjectException : DWCoreException
	{
		public DWCoreManageLanguagesImportWrongProjectException()
			: base(typeof(DWCoreManageLanguagesImportWrongProjectException), Strings_Exceptions.Exp_ManageLanguages_WrongProject)
		{ }
	}

	/// <summary>
	/// A language column of the import file names no language of the project.
	/// </summary>
	[Serializable]
	public class DWCoreManageLanguagesImportUnknowLanguageException : DWCoreException
	{
		public DWCoreManageLanguagesImportUnknowLanguageException()
			: base(typeof(DWCoreManageLanguagesImportUnknowLanguageException), Strings_Exceptions.Exp_ManageLanguages_UnknowImportLanguage)
		{ }
	}

	/// <summary>
	/// The Excel XML import file is not laid out as the export writes it.
	/// </summary>
	[Serializable]
	public class DWCoreManageLanguagesImportWrongExcelXmlFormatException : DWCoreException
	{
		public DWCoreManageLanguagesImportWrongExcelXmlFormatException()
			: base(typeof(DWCoreManageLanguagesImportWrongExcelXmlFormatException), Strings_Exceptions.Exp_ManageLanguages_WrongExcelXmlFormat)
		{ }
	}

	/// <summary>
	/// A new shared string text is longer than the grid's column allows.
	/// </summary>
	[Serializable]
	public class DWCoreSharedStringGridNewContentToLongException : DWCoreException
	{
		public DWCoreSharedStringGridNewContentToLongException()
			: base(typeof(DWCoreSharedStringGridNewContentToLongException), Strings_Exceptions.Exp_DWCoreSharedStringGrid_NewContentToLong)
		{ }
	}
}
