/*
 * Pairs each EProjectCacheType member with a fixed ObjectId. Id returns the matching static field,
 * and Convert does the reverse by testing an id against those five fields one after another.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEProjectCacheType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("76cea6d1-f008-4313-a02f-bd2a8c3f03a7");
		private static readonly ObjectId All = new ObjectId("2222b31f-8906-433d-bc1c-a24739a8962a");
		private static readonly ObjectId Group = new ObjectId("67c26025-22af-4b5b-bd49-74c8acbaf7a1");
		private static readonly ObjectId Role = new ObjectId("ab15a0d5-0522-436f-a31a-4c1e7f031009");
		private static readonly ObjectId User = new ObjectId("167c5fa2-8813-479e-bffa-ce11a1838ffd");
		#endregion	
		
		#region Methods
		/// <summary>
		/// For example, Role maps to the Role field, and a value outside the five labels gets null.
		/// </summary>
		public static ObjectId Id(this EProjectCacheType type)
		{
			switch (type)
			{
				case EProjectCacheType.Unknown:
					return ExtenderEProjectCacheType.Unknown;
				case EProjectCacheType.All:
					return ExtenderEProjectCacheType.All;
				case EProjectCacheType.Group:
					return ExtenderEProjectCacheType.Group;
				case EProjectCacheType.Role:
					return ExtenderEProjectCacheType.Role;
				case EProjectCacheType.User:
					return ExtenderEProjectCacheType.User;
				default:
					return null;
			}
		}

		/// <summary>
		/// Five checks run in the order Unknown, All, Group, Role, User. An id equal to none of
		/// them returns Unknown, so the result is always a named member.
		/// </summary>
		internal static EProjectCacheType Convert(ObjectId id)
		{
			if (id == ExtenderEProjectCacheType.Unknown) return EProjectCacheType.Unknown;
			if (id == ExtenderEProjectCacheType.All) return EProjectCacheType.All;
			if (id == ExtenderEProjectCacheType.Group) return EProjectCacheType.Group;
			if (id == ExtenderEProjectCacheType.Role) return EProjectCacheType.Role;
			if (id == ExtenderEProjectCacheType.User) return EProjectCacheType.User;
			return EProjectCacheType.Unknown;
		}
		#endregion
	}
}
