/*
 * Translates between EProjectListType members and fixed ObjectId values in both directions, with
 * one static readonly field per member. The public Id extension picks the field with a switch. The
 * internal Convert compares an id with == against the same fields in declaration order and returns
 * the first match. Because both methods read the same fields, Convert(t.Id()) gives back t for
 * each of the twelve listed members.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEProjectListType
	{
		public static ObjectId Id(this EProjectListType type)
		{
			switch(type)
			{
				case EProjectListType.Unknown : return Unknown;
				case EProjectListType.onVisionClientList : return onVisionClientList;
				case EProjectListType.OLAPList : return OLAPList;
				case EProjectListType.MDXList : return MDXList;
				case EProjectListType.SQLList : return SQLList;
				case EProjectListType.StringHierarchyList : return StringHierarchyList;
				case EProjectListType.SerductList : return SerductList;
				case EProjectListType.RelationalList : return RelationalList;
				case EProjectListType.BISList : return BISList;
				case EProjectListType.LogicBloxNativeList : return LogicBloxNativeList;
				case EProjectListType.CustomList : return CustomList;
				case EProjectListType.SliceList : return SliceList;
				// A value not covered by a case, such as an integer cast to the enum, returns null
				// instead of an id.
				default : return null;
			}
		}
		
		/// <summary>
		/// Reads an id back into the enum; whether two ids count as equal is decided by ObjectId's
		/// == operator.
		/// </summary>
		internal static EProjectListType Convert(ObjectId id)
		{
			if(id==Unknown)
				return EProjectListType.Unknown;
			if(id==onVisionClientList)
				return EProjectListType.onVisionClientList;
			if(id==OLAPList)
				return EProjectListType.OLAPList;
			if(id==MDXList)
				return EProjectListType.MDXList;
			if(id==SQLList)
				return EProjectListType.SQLList;
			if(id==StringHierarchyList)
				return EProjectListType.StringHierarchyList;
			if(id==SerductList)
				return EProjectListType.SerductList;
			if(id==RelationalList)
				return EProjectListType.RelationalList;
			if(id==BISList)
				return EProjectListType.BISList;
			if(id==LogicBloxNativeList)
				return EProjectListType.LogicBloxNativeList;
			if(id==CustomList)
				return EProjectListType.CustomList;
			if(id==SliceList)
				return EProjectListType.SliceList;
			// Anything left over ends as Unknown, so an unrecognized id cannot be told apart from
			// the Unknown id itself.
			return EProjectListType.Unknown;
		}
		
		#region fields

		/// <summary>
		/// Each id must stay distinct from the others and unchanged, since Convert matches by
		/// equality and ids produced earlier by Id resolve only through these values.
		/// </summary>
		private static readonly ObjectId Unknown = new ObjectId("0037aac9-8827-42f7-acb5-f021990fffaa");
		private static readonly ObjectId onVisionClientList = new ObjectId("fb69d237-cd01-40ba-9ed0-9494126ba42c");
		private static readonly ObjectId OLAPList = new ObjectId("3ea59973-615b-458d-9be0-4a446e652001");
		private static readonly ObjectId MDXList = new ObjectId("cdf73717-9b45-40cb-b555-0810c78f44e6");
		private static readonly ObjectId SQLList = new ObjectId("af8a6724-c323-4f69-8ed0-1c74420c358f");
		private static readonly ObjectId StringHierarchyList = new ObjectId("712d0a66-dc65-4bd9-bcbd-600897a3a9fa");
		private static readonly ObjectId SerductList = new ObjectId("fa82c92e-6a99-4ba3-8e74-26b944de7917");
		private static readonly ObjectId RelationalList = new ObjectId("d39c466d-c997-434d-a300-b7cc44c2f353");
		private static readonly ObjectId BISList = new ObjectId("6df3f77d-057b-468e-af1c-1726e9ea7d24");
		private static readonly ObjectId LogicBloxNativeList = new ObjectId("1b3eef97-41e6-49fe-8f08-975bb7e160c3");
		private static readonly ObjectId CustomList = new ObjectId("52093501-de82-453b-b7f2-9117cf674a60");
		private static readonly ObjectId SliceList = new ObjectId("e5e66925-a737-4f30-80ee-78d1508a5312");

		#endregion fields
	}
}
