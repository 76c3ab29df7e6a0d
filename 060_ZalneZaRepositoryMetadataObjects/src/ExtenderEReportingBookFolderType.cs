/*
 * Converts the three EReportingBookFolderType members to fixed ObjectId values and back. Id
 * selects a static field by switch, and the internal Convert tests the same fields with == in
 * turn.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEReportingBookFolderType
	{
		public static ObjectId Id(this EReportingBookFolderType type)
		{
			switch(type)
			{
				case EReportingBookFolderType.Unknown : return Unknown;
				case EReportingBookFolderType.Standard : return Standard;
				case EReportingBookFolderType.ScheduleBound : return ScheduleBound;
				// Values outside Unknown, Standard and ScheduleBound give null.
				default : return null;
			}
		}
		
		internal static EReportingBookFolderType Convert(ObjectId id)
		{
			if(id==Unknown)
				return EReportingBookFolderType.Unknown;
			if(id==Standard)
				return EReportingBookFolderType.Standard;
			if(id==ScheduleBound)
				return EReportingBookFolderType.ScheduleBound;
			// An unmatched id becomes Unknown, so Standard and ScheduleBound result only from
			// their exact ids.
			return EReportingBookFolderType.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("e6c85f38-ef40-43d4-838d-913e62e21c79");
		private static readonly ObjectId Standard = new ObjectId("659dc4f5-6f7b-4258-be62-1abe470fc93b");
		private static readonly ObjectId ScheduleBound = new ObjectId("e15491f5-7be4-410f-8e18-188230427942");

		#endregion fields
	}
}
