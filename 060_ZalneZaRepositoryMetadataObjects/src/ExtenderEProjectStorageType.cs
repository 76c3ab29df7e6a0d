/*
 * Pairs the two EProjectStorageType members with fixed ObjectId values. Id returns the field for a
 * member, or null for any other value, and Convert maps an id back, treating anything unmatched as
 * Unknown.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEProjectStorageType
	{
		public static ObjectId Id(this EProjectStorageType type)
		{
			switch(type)
			{
				case EProjectStorageType.Unknown : return Unknown;
				case EProjectStorageType.Repository : return Repository;
				default : return null;
			}
		}
		
		internal static EProjectStorageType Convert(ObjectId id)
		{
			if(id==Unknown)
				return EProjectStorageType.Unknown;
			if(id==Repository)
				return EProjectStorageType.Repository;
			// Ids matching neither field also land here.
			return EProjectStorageType.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("4f5f828c-da00-42b0-921c-e645c0ede88d");
		private static readonly ObjectId Repository = new ObjectId("49048849-4809-43f5-b0c7-7f37d137848f");

		#endregion fields
	}
}
