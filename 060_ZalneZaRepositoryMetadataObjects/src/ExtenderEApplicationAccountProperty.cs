/*
 * Translates EApplicationAccountProperty values to fixed ObjectId keys and back. Id picks one of
 * the five static fields with a switch. Convert tests an incoming id against the same five fields
 * in the same order. Both directions share one table, so a new member needs a field, a case label
 * and a check.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEApplicationAccountProperty
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("39ebd2d7-422f-4e57-9a4b-327aeb5382c9");
		private static readonly ObjectId Assets = new ObjectId("c0961130-9da8-4139-be87-36723fb558e7");
		private static readonly ObjectId Liabilities = new ObjectId("3c708d10-694b-4dea-b10d-3952f154cbf9");
		private static readonly ObjectId Expenses = new ObjectId("b976df53-0a3a-4578-a927-192ba3e29693");
		private static readonly ObjectId Revenue = new ObjectId("4e6e8d1d-18eb-48b2-952d-0c366d471945");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Returns the shared static instance, not a new one. A value outside the five case labels,
		/// such as an integer cast to the enum, reaches default and gives null.
		/// </summary>
		public static ObjectId Id(this EApplicationAccountProperty type)
		{
			switch (type)
			{
				case EApplicationAccountProperty.Unknown:
					return ExtenderEApplicationAccountProperty.Unknown;
				case EApplicationAccountProperty.Assets:
					return ExtenderEApplicationAccountProperty.Assets;
				case EApplicationAccountProperty.Liabilities:
					return ExtenderEApplicationAccountProperty.Liabilities;
				case EApplicationAccountProperty.Expenses:
					return ExtenderEApplicationAccountProperty.Expenses;
				case EApplicationAccountProperty.Revenue:
					return ExtenderEApplicationAccountProperty.Revenue;
				default:
					return null;
			}
		}

		internal static EApplicationAccountProperty Convert(ObjectId id)
		{
			if (id == ExtenderEApplicationAccountProperty.Unknown) return EApplicationAccountProperty.Unknown;
			if (id == ExtenderEApplicationAccountProperty.Assets) return EApplicationAccountProperty.Assets;
			if (id == ExtenderEApplicationAccountProperty.Liabilities) return EApplicationAccountProperty.Liabilities;
			if (id == ExtenderEApplicationAccountProperty.Expenses) return EApplicationAccountProperty.Expenses;
			if (id == ExtenderEApplicationAccountProperty.Revenue) return EApplicationAccountProperty.Revenue;
			// Any id that matches none of the five fields lands here, so Convert only ever returns
			// a listed member.
			return EApplicationAccountProperty.Unknown;
		}
		#endregion

	}
}
