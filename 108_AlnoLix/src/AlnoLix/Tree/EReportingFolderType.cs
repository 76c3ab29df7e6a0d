/*
 * Lists five reporting folder kinds plus Unknown, numbered 0 to 5, each also identified by an
 * EnumMetaIdentification GUID string.
 */
namespace AlnoLix.Tree
{
    public enum EReportingFolderType
	{
		[EnumMetaIdentification("6D3C8081-9D15-4A3B-96C7-9C6FDCABD0F1")]
		Unknown = 0,

		[EnumMetaIdentification("DD54610E-927E-49B9-A6AE-60FF479D4E82")]
		StandardFolder = 1,

		[EnumMetaIdentification("FA8A5652-5F11-4FAD-B3C4-AAAC9A325765")]
		StyleReportFolder = 2,

		[EnumMetaIdentification("6599CA0E-8AAC-4ABE-BF64-49824BE2172B")]
		TemplateFolder = 3,

		/// <summary>
		/// Linked and local plain folders are distinct members with their own values.
		/// </summary>
		[EnumMetaIdentification("C253FF94-C91A-4E16-AE6A-0D64C7DFF8AE")]
		PlainLinkedFolder = 4,

		[EnumMetaIdentification("7601C960-E3A1-421D-B1BF-85ED196813E7")]
		PlainLocalFolder = 5,
    }
}
