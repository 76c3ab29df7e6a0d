/*
 * Enumerates the reporting folder kinds, from standard folders to style, template and linked or
 * local plain folders, each carrying a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting folder types
	/// </summary>	
	public enum EReportingFolderType
	{
		[EnumMetaIdentification("6D3C8081-9D15-4A3B-96C7-9C6FDCABD0F1")]
		Unknown,
		[EnumMetaIdentification("DD54610E-927E-49B9-A6AE-60FF479D4E82")]
		StandardFolder,
		[EnumMetaIdentification("FA8A5652-5F11-4FAD-B3C4-AAAC9A325765")]
		StyleReportFolder,
		[EnumMetaIdentification("6599CA0E-8AAC-4ABE-BF64-49824BE2172B")]
		TemplateFolder,
		[EnumMetaIdentification("C253FF94-C91A-4E16-AE6A-0D64C7DFF8AE")]
		PlainLinkedFolder,
		/// <summary>
		/// PlainLocalFolder is 5, the last value; PlainLinkedFolder is 4.
		/// </summary>
		[EnumMetaIdentification("7601C960-E3A1-421D-B1BF-85ED196813E7")]
		PlainLocalFolder,
    }
}
