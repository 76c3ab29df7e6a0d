/*
 * Maps each EMetaDataType member to a fixed ObjectId and back, so the five data types can be
 * stored and looked up as repository ids. Id is the public extension for the enum-to-id direction,
 * and the internal Convert reverses it by comparing an id against the same static fields.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEMetaDataType
	{
		public static ObjectId Id(this EMetaDataType type)
		{
			switch(type)
			{
				case EMetaDataType.Unknown : return Unknown;
				case EMetaDataType.Datetime : return Datetime;
				case EMetaDataType.Float : return Float;
				case EMetaDataType.Integer : return Integer;
				case EMetaDataType.String : return String;
				// Any value outside the five listed members yields null rather than an id.
				default : return null;
			}
		}
		
		internal static EMetaDataType Convert(ObjectId id)
		{
			if(id==Unknown)
				return EMetaDataType.Unknown;
			if(id==Datetime)
				return EMetaDataType.Datetime;
			if(id==Float)
				return EMetaDataType.Float;
			if(id==Integer)
				return EMetaDataType.Integer;
			if(id==String)
				return EMetaDataType.String;
			// An id equal to none of the fields falls back to Unknown instead of signalling an
			// error.
			return EMetaDataType.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("3bba6540-1fcd-41a6-b10e-fdd956f7753f");
		private static readonly ObjectId Datetime = new ObjectId("a992250b-c51c-4a83-8461-6ffe8a478292");
		private static readonly ObjectId Float = new ObjectId("c4abe8aa-fc44-41cf-b8f6-2fbabe480132");
		private static readonly ObjectId Integer = new ObjectId("10736b28-21ee-48f8-8609-47e81993db67");
		private static readonly ObjectId String = new ObjectId("6dc39932-7c48-4978-94a6-3d91ffcb61ae");

		#endregion fields
	}
}
