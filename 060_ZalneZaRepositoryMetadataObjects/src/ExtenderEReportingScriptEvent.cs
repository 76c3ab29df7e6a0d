/*
 * Links each EReportingScriptEvent member to a constant ObjectId, so the six events can be
 * referred to by id. The public Id extension returns the field for a member, and the internal
 * Convert compares an id against the same six fields and returns the matching member. The
 * enum-to-id direction can yield null, while every path in the id-to-enum direction returns a
 * member, defaulting to Unknown.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEReportingScriptEvent
	{
		public static ObjectId Id(this EReportingScriptEvent type)
		{
			switch(type)
			{
				case EReportingScriptEvent.Unknown : return Unknown;
				case EReportingScriptEvent.OpenReporting : return OpenReporting;
				case EReportingScriptEvent.CloseReporting : return CloseReporting;
				case EReportingScriptEvent.NamedScript : return NamedScript;
				case EReportingScriptEvent.OpenReportView : return OpenReportView;
				case EReportingScriptEvent.OpenReportDesign : return OpenReportDesign;
				// Any value not among the six named events returns null.
				default : return null;
			}
		}
		
		internal static EReportingScriptEvent Convert(ObjectId id)
		{
			if(id==Unknown)
				return EReportingScriptEvent.Unknown;
			if(id==OpenReporting)
				return EReportingScriptEvent.OpenReporting;
			if(id==CloseReporting)
				return EReportingScriptEvent.CloseReporting;
			if(id==NamedScript)
				return EReportingScriptEvent.NamedScript;
			if(id==OpenReportView)
				return EReportingScriptEvent.OpenReportView;
			if(id==OpenReportDesign)
				return EReportingScriptEvent.OpenReportDesign;
			// No match among the six fields returns Unknown, the same result as the Unknown id
			// itself.
			return EReportingScriptEvent.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("665f85d5-039a-48b8-accf-1960d6322bf8");
		private static readonly ObjectId OpenReporting = new ObjectId("8cab8a8c-5c28-476a-ae12-4fc0b2d5310d");
		private static readonly ObjectId CloseReporting = new ObjectId("60ac2955-0f8a-430c-ad80-394c561155d2");
		private static readonly ObjectId NamedScript = new ObjectId("73cd0b7d-8b7f-4cc3-9ee7-52abf6268de1");
		private static readonly ObjectId OpenReportView = new ObjectId("fd8c8716-013e-48da-a94d-8ff5ab364f5e");
		private static readonly ObjectId OpenReportDesign = new ObjectId("886a5e1a-9caf-4a92-9763-e45be6879119");

		#endregion fields
	}
}
