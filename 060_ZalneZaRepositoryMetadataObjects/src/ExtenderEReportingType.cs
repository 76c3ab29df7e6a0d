/*
 * Maps the three EReportingType members to fixed ObjectId keys. Id returns the static field for a
 * member, and Convert compares an id with the same three fields to return the member.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEReportingType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("b622a2a7-65d0-443b-8657-6a0274de9f9e");
		private static readonly ObjectId ApplicationStudio = new ObjectId("7e7007c8-2513-418b-8b20-11f20cfe3342");
		private static readonly ObjectId OfficePlus = new ObjectId("f6814440-7ec3-4111-86df-7ecb5134794a");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Returns null for a value outside the three case labels.
		/// </summary>
		public static ObjectId Id(this EReportingType type)
		{
			switch (type)
			{
				case EReportingType.Unknown:
					return ExtenderEReportingType.Unknown;
				case EReportingType.ApplicationStudio:
					return ExtenderEReportingType.ApplicationStudio;
				case EReportingType.OfficePlus:
					return ExtenderEReportingType.OfficePlus;
				default:
					return null;
			}
		}

		internal static EReportingType Convert(ObjectId id)
		{
			if (id == ExtenderEReportingType.Unknown) return EReportingType.Unknown;
			if (id == ExtenderEReportingType.ApplicationStudio) return EReportingType.ApplicationStudio;
			if (id == ExtenderEReportingType.OfficePlus) return EReportingType.OfficePlus;
			// Unrecognised ids fall back to Unknown, so the result is one of the three members.
			return EReportingType.Unknown;
		}
		#endregion

	}
}
