/*
 * Links the four EReportingBookType members to fixed ObjectId values. Id picks the field for a
 * member, and Convert compares an id against the same four fields to recover the member.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEReportingBookType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("81ca7d22-7635-4544-9732-befa7cce7eb4");
		private static readonly ObjectId Standard = new ObjectId("1d4aebab-9d73-4ab4-acd3-3de25c8ef3e4");
		private static readonly ObjectId ScheduleBound = new ObjectId("054e4b7e-67aa-46bc-8e70-c06398a37499");
		private static readonly ObjectId SingleReportBound = new ObjectId("e7811caf-5954-4277-bcea-8e6d87a3471c");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Any value not among the four labels returns null instead of an id.
		/// </summary>
		public static ObjectId Id(this EReportingBookType type)
		{
			switch (type)
			{
				case EReportingBookType.Unknown:
					return ExtenderEReportingBookType.Unknown;
				case EReportingBookType.Standard:
					return ExtenderEReportingBookType.Standard;
				case EReportingBookType.ScheduleBound:
					return ExtenderEReportingBookType.ScheduleBound;
				case EReportingBookType.SingleReportBound:
					return ExtenderEReportingBookType.SingleReportBound;
				default:
					return null;
			}
		}

		internal static EReportingBookType Convert(ObjectId id)
		{
			if (id == ExtenderEReportingBookType.Unknown) return EReportingBookType.Unknown;
			if (id == ExtenderEReportingBookType.Standard) return EReportingBookType.Standard;
			if (id == ExtenderEReportingBookType.ScheduleBound) return EReportingBookType.ScheduleBound;
			if (id == ExtenderEReportingBookType.SingleReportBound) return EReportingBookType.SingleReportBound;
			// Reached when the id equals none of the four fields, so Convert returns the Unknown
			// member rather than null.
			return EReportingBookType.Unknown;
		}
		#endregion

	}
}
