/*
 * Maps each EReportingFolderType member to a fixed ObjectId and back. Id is a switch-based
 * extension method over the enum, and the internal Convert looks an id up by comparing it with the
 * same six static fields. Adding a folder type needs a new field, a new case in Id and a new check
 * in Convert, or the two directions drift apart.
 */
using System;
using System.Xml.Serialization;

using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents an extender for the ZalneZa.Repository.Metadata.Objects.EReportingFolderType.
	/// </summary>
	public static class ExtenderEReportingFolderType
	{
		/// <summary>
		/// The six ids are built once at type initialisation and shared by both methods.
		/// </summary>
		private static readonly ZalneZa.Common.ObjectId Unknown = new ZalneZa.Common.ObjectId("6d3c8081-9d15-4a3b-96c7-9c6fdcabd0f1");
		private static readonly ZalneZa.Common.ObjectId StandardFolder = new ZalneZa.Common.ObjectId("dd54610e-927e-49b9-a6ae-60ff479d4e82");
		private static readonly ZalneZa.Common.ObjectId StyleReportFolder = new ZalneZa.Common.ObjectId("fa8a5652-5f11-4fad-b3c4-aaac9a325765");
		private static readonly ZalneZa.Common.ObjectId TemplateFolder = new ZalneZa.Common.ObjectId("6599ca0e-8aac-4abe-bf64-49824be2172b");
		private static readonly ZalneZa.Common.ObjectId PlainLinkedFolder = new ZalneZa.Common.ObjectId("c253ff94-c91a-4e16-ae6a-0d64c7dff8ae");
		private static readonly ZalneZa.Common.ObjectId PlainLocalFolder = new ZalneZa.Common.ObjectId("7601c960-e3a1-421d-b1bf-85ed196813e7");
		
		/// <summary>
		/// Returns the Id of the ZalneZa.Repository.Metadata.Objects.EReportingFolderType.
		/// </summary>
		/// <param name="type">the ZalneZa.Repository.Metadata.Objects.EReportingFolderType.</param>
		/// <returns>ZalneZa.Common.ObjectId.</returns>
		public static ZalneZa.Common.ObjectId Id(this EReportingFolderType type)
		{
			// A value not covered by the six cases returns null from default.
			switch (type)
			{
				case EReportingFolderType.Unknown:
					return Unknown;
				case EReportingFolderType.StandardFolder:
					return StandardFolder;
				case EReportingFolderType.StyleReportFolder:
					return StyleReportFolder;
				case EReportingFolderType.TemplateFolder:
					return TemplateFolder;
				case EReportingFolderType.PlainLinkedFolder:
					return PlainLinkedFolder;
				case EReportingFolderType.PlainLocalFolder:
					return PlainLocalFolder;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Checks go in field order, so StandardFolder's id matches on the second test and returns
		/// EReportingFolderType.StandardFolder.
		/// </summary>
		internal static EReportingFolderType Convert(ZalneZa.Common.ObjectId id)
		{
			if (id == Unknown) {return EReportingFolderType.Unknown;}
			if (id == StandardFolder) {return EReportingFolderType.StandardFolder;}
			if (id == StyleReportFolder) {return EReportingFolderType.StyleReportFolder;}
			if (id == TemplateFolder) {return EReportingFolderType.TemplateFolder;}
			if (id == PlainLinkedFolder) {return EReportingFolderType.PlainLinkedFolder;}
			if (id == PlainLocalFolder) {return EReportingFolderType.PlainLocalFolder;}
			// Anything unmatched collapses to Unknown rather than throwing, the same result the
			// Unknown id itself gives.
			return EReportingFolderType.Unknown;
		}
	}
}
