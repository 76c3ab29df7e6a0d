/*
 * Provides the two-way mapping between EProjectStatusType and its stored ObjectId keys. Eight
 * private static fields act as the table. Id returns the field for a member through a switch, and
 * Convert walks the same eight fields with == to find the member for an id. Nothing else sees the
 * fields, so adding a status means adding a field, a case label in Id and a check in Convert; miss
 * one and the new value maps to null one way or to Unknown the other.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEProjectStatusType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("97a16f1a-ce24-4d25-85de-dfb17d07f301");
		private static readonly ObjectId Normal = new ObjectId("d4830bb1-3009-4d21-b606-a379603af5d8");
		private static readonly ObjectId Offline = new ObjectId("c5ccf312-305c-4e44-ac05-673b048289f9");
		private static readonly ObjectId NotConfigured = new ObjectId("530c23c0-373d-42ed-8a16-4e03ffa03998");
		private static readonly ObjectId PartiallyConfigured = new ObjectId("57c6e8ed-46c1-4d89-a7c5-618e7ca8d7a7");
		private static readonly ObjectId Corrupted = new ObjectId("af5170fc-e0c6-4f00-9af9-b4f76002d585");
		private static readonly ObjectId Importing = new ObjectId("03ce360f-661e-43b1-a21c-a62bdd05aaf8");
		private static readonly ObjectId NotSoaCompliant = new ObjectId("bd60af13-b9b7-4a11-b6e2-8dd181eadc6c");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Returns the shared field, so callers get the same ObjectId instance for a status on
		/// every call. Values outside the eight labels fall to default.
		/// </summary>
		public static ObjectId Id(this EProjectStatusType type)
		{
			switch (type)
			{
				case EProjectStatusType.Unknown:
					return ExtenderEProjectStatusType.Unknown;
				case EProjectStatusType.Normal:
					return ExtenderEProjectStatusType.Normal;
				case EProjectStatusType.Offline:
					return ExtenderEProjectStatusType.Offline;
				case EProjectStatusType.NotConfigured:
					return ExtenderEProjectStatusType.NotConfigured;
				case EProjectStatusType.PartiallyConfigured:
					return ExtenderEProjectStatusType.PartiallyConfigured;
				case EProjectStatusType.Corrupted:
					return ExtenderEProjectStatusType.Corrupted;
				case EProjectStatusType.Importing:
					return ExtenderEProjectStatusType.Importing;
				case EProjectStatusType.NotSoaCompliant:
					return ExtenderEProjectStatusType.NotSoaCompliant;
				default:
					return null;
			}
		}

		/// <summary>
		/// Checks follow declaration order and stop at the first equal field. An id that reaches
		/// the NotSoaCompliant check has already been compared seven times.
		/// </summary>
		internal static EProjectStatusType Convert(ObjectId id)
		{
			if (id == ExtenderEProjectStatusType.Unknown) return EProjectStatusType.Unknown;
			if (id == ExtenderEProjectStatusType.Normal) return EProjectStatusType.Normal;
			if (id == ExtenderEProjectStatusType.Offline) return EProjectStatusType.Offline;
			if (id == ExtenderEProjectStatusType.NotConfigured) return EProjectStatusType.NotConfigured;
			if (id == ExtenderEProjectStatusType.PartiallyConfigured) return EProjectStatusType.PartiallyConfigured;
			if (id == ExtenderEProjectStatusType.Corrupted) return EProjectStatusType.Corrupted;
			if (id == ExtenderEProjectStatusType.Importing) return EProjectStatusType.Importing;
			if (id == ExtenderEProjectStatusType.NotSoaCompliant) return EProjectStatusType.NotSoaCompliant;
			return EProjectStatusType.Unknown;
		}
		#endregion

	}
}
