/*
 * Pairs each ESettingAuthenticationLevel member with a fixed ObjectId. Both directions share the
 * five static fields: Id selects one with a switch, and Convert scans them with == in declaration
 * order, returning Unknown when none match.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderESettingAuthenticationLevel
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("1d809c66-8848-4a0f-ae73-dc1c7f83beb9");
		private static readonly ObjectId Independent = new ObjectId("1d24b9f8-6547-440f-a5ca-bdf66f3c47b5");
		private static readonly ObjectId All = new ObjectId("536178da-17cf-4dd3-bb58-d22763bbd22f");
		private static readonly ObjectId User = new ObjectId("4a49438b-b68c-424a-80f8-bbbeafabcf49");
		private static readonly ObjectId EveryLevel = new ObjectId("ee1568d6-53fb-4feb-b3c6-04951d40d753");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Each call returns the stored field itself, and values other than the five listed reach
		/// default.
		/// </summary>
		public static ObjectId Id(this ESettingAuthenticationLevel type)
		{
			switch (type)
			{
				case ESettingAuthenticationLevel.Unknown:
					return ExtenderESettingAuthenticationLevel.Unknown;
				case ESettingAuthenticationLevel.Independent:
					return ExtenderESettingAuthenticationLevel.Independent;
				case ESettingAuthenticationLevel.All:
					return ExtenderESettingAuthenticationLevel.All;
				case ESettingAuthenticationLevel.User:
					return ExtenderESettingAuthenticationLevel.User;
				case ESettingAuthenticationLevel.EveryLevel:
					return ExtenderESettingAuthenticationLevel.EveryLevel;
				default:
					// Returns null, not the Unknown id, so a caller can tell an unmapped value
					// apart from Unknown itself.
					return null;
			}
		}

		/// <summary>
		/// The tests run Unknown, Independent, All, User, EveryLevel, and the first equal field
		/// decides the member.
		/// </summary>
		internal static ESettingAuthenticationLevel Convert(ObjectId id)
		{
			if (id == ExtenderESettingAuthenticationLevel.Unknown) return ESettingAuthenticationLevel.Unknown;
			if (id == ExtenderESettingAuthenticationLevel.Independent) return ESettingAuthenticationLevel.Independent;
			if (id == ExtenderESettingAuthenticationLevel.All) return ESettingAuthenticationLevel.All;
			if (id == ExtenderESettingAuthenticationLevel.User) return ESettingAuthenticationLevel.User;
			if (id == ExtenderESettingAuthenticationLevel.EveryLevel) return ESettingAuthenticationLevel.EveryLevel;
			return ESettingAuthenticationLevel.Unknown;
		}
		#endregion

	}
}
