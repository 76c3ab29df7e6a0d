/*
 * Converts an EReportingFolderType to its fixed Guid through the Id extension method; each of the
 * six listed members, Unknown included, has a separate literal.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEReportingFolderType
	{
		   public static Guid Id(this EReportingFolderType type)
		   {
		   			switch (type)
		   			{
		   				case EReportingFolderType.Unknown:
		   					return new Guid("6D3C8081-9D15-4A3B-96C7-9C6FDCABD0F1");
		   				case EReportingFolderType.StandardFolder:
		   					return new Guid("DD54610E-927E-49B9-A6AE-60FF479D4E82");
		   				case EReportingFolderType.StyleReportFolder:
		   					return new Guid("FA8A5652-5F11-4FAD-B3C4-AAAC9A325765");
		   				case EReportingFolderType.TemplateFolder:
		   					return new Guid("6599CA0E-8AAC-4ABE-BF64-49824BE2172B");
		   				case EReportingFolderType.PlainLinkedFolder:
		   					return new Guid("C253FF94-C91A-4E16-AE6A-0D64C7DFF8AE");
		   				case EReportingFolderType.PlainLocalFolder:
		   					return new Guid("7601C960-E3A1-421D-B1BF-85ED196813E7");
		   				// Unlisted values give Guid.Empty, so an empty result means the value has
		   				// no case here, not that it is Unknown.
		   				default:
		   					return System.Guid.Empty;
		   			}
			}
	}
}
