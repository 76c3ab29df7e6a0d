/*
 * Formats and modes for exporting and importing shared strings and attachments. Also holds
 * callbacks the import consults, each answering with a bool, about empty translations and versions
 * it cannot merge.
 */
using System;

using Contracts = ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	public enum SharedStringExportFormat
	{
		Unknown = 0,
		Csv,
		ExcelXml,
		TABsv,
		Resource
	}

	public enum ExportAttachmentsMode
	{
		Full = 0,
		Links
	}

	public enum ImportAttachmentConflictResolution
	{
		ChangeName = 0,
		Overwrite,
		Skip,
	}

	public interface ISharedStringsReplicationEvents
	{
		bool ImportEmptyTranslation(SharedStringExportFormat exportType, ProjectSharedString sharedString, ProjectLanguage language);
		bool ImportCannotMerge(SharedStringExportFormat exportType, Int32 version);
	}
}
