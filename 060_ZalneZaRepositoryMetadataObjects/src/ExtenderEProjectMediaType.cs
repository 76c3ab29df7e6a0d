/*
 * Encodes EProjectMediaType values as ObjectId constants and decodes them again. The six fields
 * are private, so Id and Convert are the only way to reach them. Id selects a field with a switch,
 * and Convert finds the member whose field equals the given id.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEProjectMediaType
	{
		#region Constants
		/// <summary>
		/// The six ids are built once at type initialisation, and Id hands out these instances
		/// directly.
		/// </summary>
		private static readonly ObjectId Unknown = new ObjectId("c7080d53-01d6-4987-80e7-c3af218dc672");
		private static readonly ObjectId Animation = new ObjectId("60b47eca-0ad1-4ef3-9619-8435f85bb967");
		private static readonly ObjectId Icon = new ObjectId("9028b31e-bff3-4ac9-9517-3f7f609c97d4");
		private static readonly ObjectId Movie = new ObjectId("883fa76a-3603-4506-91fb-f517bc17acc9");
		private static readonly ObjectId Picture = new ObjectId("0cebbd67-7b86-48be-9e53-67f54f60db80");
		private static readonly ObjectId Sound = new ObjectId("05959cf2-9330-42a5-b9b1-38852c235c93");
		#endregion	
		
		#region Methods
		public static ObjectId Id(this EProjectMediaType type)
		{
			switch (type)
			{
				case EProjectMediaType.Unknown:
					return ExtenderEProjectMediaType.Unknown;
				case EProjectMediaType.Animation:
					return ExtenderEProjectMediaType.Animation;
				case EProjectMediaType.Icon:
					return ExtenderEProjectMediaType.Icon;
				case EProjectMediaType.Movie:
					return ExtenderEProjectMediaType.Movie;
				case EProjectMediaType.Picture:
					return ExtenderEProjectMediaType.Picture;
				case EProjectMediaType.Sound:
					return ExtenderEProjectMediaType.Sound;
				default:
					// Null here marks an enum value that has no id, for instance one produced by a
					// cast.
					return null;
			}
		}

		internal static EProjectMediaType Convert(ObjectId id)
		{
			if (id == ExtenderEProjectMediaType.Unknown) return EProjectMediaType.Unknown;
			if (id == ExtenderEProjectMediaType.Animation) return EProjectMediaType.Animation;
			if (id == ExtenderEProjectMediaType.Icon) return EProjectMediaType.Icon;
			if (id == ExtenderEProjectMediaType.Movie) return EProjectMediaType.Movie;
			if (id == ExtenderEProjectMediaType.Picture) return EProjectMediaType.Picture;
			if (id == ExtenderEProjectMediaType.Sound) return EProjectMediaType.Sound;
			// An id that equals none of the six fields is read as Unknown.
			return EProjectMediaType.Unknown;
		}
		#endregion
	}
}
