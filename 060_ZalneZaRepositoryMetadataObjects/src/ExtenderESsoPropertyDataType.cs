/*
 * Maps the four ESsoPropertyDataType members to constant ObjectId values in both directions. Id
 * picks a static field with a switch, and Convert matches an id against the same four fields.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderESsoPropertyDataType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("a5143760-7451-4583-a2c2-10870d04d8b6");
		private static readonly ObjectId String = new ObjectId("15a78006-ca1e-4fb2-8474-2c6731414f7a");
		private static readonly ObjectId Xml = new ObjectId("6fbaaeed-0e80-48f5-a7bc-2156efe4f8f4");
		private static readonly ObjectId Binary = new ObjectId("fbeac12e-e446-44a9-9b0a-56067bc48a0e");
		#endregion	
		
		#region Methods
		/// <summary>
		/// String, Xml, Binary and Unknown each give their own shared field, and other values give
		/// null.
		/// </summary>
		public static ObjectId Id(this ESsoPropertyDataType type)
		{
			switch (type)
			{
				case ESsoPropertyDataType.Unknown:
					return ExtenderESsoPropertyDataType.Unknown;
				case ESsoPropertyDataType.String:
					return ExtenderESsoPropertyDataType.String;
				case ESsoPropertyDataType.Xml:
					return ExtenderESsoPropertyDataType.Xml;
				case ESsoPropertyDataType.Binary:
					return ExtenderESsoPropertyDataType.Binary;
				default:
					return null;
			}
		}

		internal static ESsoPropertyDataType Convert(ObjectId id)
		{
			if (id == ExtenderESsoPropertyDataType.Unknown) return ESsoPropertyDataType.Unknown;
			if (id == ExtenderESsoPropertyDataType.String) return ESsoPropertyDataType.String;
			if (id == ExtenderESsoPropertyDataType.Xml) return ESsoPropertyDataType.Xml;
			if (id == ExtenderESsoPropertyDataType.Binary) return ESsoPropertyDataType.Binary;
			// Fallback after four failed comparisons, so an unmatched id reads as Unknown rather
			// than null.
			return ESsoPropertyDataType.Unknown;
		}
		#endregion

	}
}
