/*
 * Pairs each EReportingBookReportType member with a fixed ObjectId, so the enum can be turned into
 * an id and an id back into the enum. Id switches on the value and Convert tests the id against
 * the same six static fields, so the two stay inverse for every listed member.
 */
using System;
using System.Xml.Serialization;

using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents an extender for the ZalneZa.Repository.Metadata.Objects.EReportingBookReportType.
	/// </summary>
	public static class ExtenderEReportingBookReportType
	{
		/// <summary>
		/// Each field is read by both Id and Convert, so changing one value changes the mapping in
		/// both directions.
		/// </summary>
		private static readonly ZalneZa.Common.ObjectId Unknown = new ZalneZa.Common.ObjectId("c9fa6c10-20e7-4d22-a5ff-51a92df9124d");
		private static readonly ZalneZa.Common.ObjectId Standard = new ZalneZa.Common.ObjectId("7031140a-6a0f-4a42-80c9-20ff78b0c7b1");
		private static readonly ZalneZa.Common.ObjectId Cover = new ZalneZa.Common.ObjectId("676f9b13-2998-4591-a45c-7101815ce5bf");
		private static readonly ZalneZa.Common.ObjectId Commentary = new ZalneZa.Common.ObjectId("f34c0adb-885f-4eb0-9a51-a4627eabe72e");
		private static readonly ZalneZa.Common.ObjectId Toc = new ZalneZa.Common.ObjectId("e0f1783b-feb2-4820-a34b-09fbc4a3fe72");
		private static readonly ZalneZa.Common.ObjectId BurstControl = new ZalneZa.Common.ObjectId("31661115-6ccc-4ba0-9375-8589f3dcb262");
		
		/// <summary>
		/// Returns the Id of the ZalneZa.Repository.Metadata.Objects.EReportingBookReportType.
		/// </summary>
		/// <param name="type">the ZalneZa.Repository.Metadata.Objects.EReportingBookReportType.</param>
		/// <returns>ZalneZa.Common.ObjectId.</returns>
		public static ZalneZa.Common.ObjectId Id(this EReportingBookReportType type)
		{
			// Values outside the six cases reach default and return null.
			switch (type)
			{
				case EReportingBookReportType.Unknown:
					return Unknown;
				case EReportingBookReportType.Standard:
					return Standard;
				case EReportingBookReportType.Cover:
					return Cover;
				case EReportingBookReportType.Commentary:
					return Commentary;
				case EReportingBookReportType.Toc:
					return Toc;
				case EReportingBookReportType.BurstControl:
					return BurstControl;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// The Toc field's id fails the first four checks and returns EReportingBookReportType.Toc
		/// at the fifth.
		/// </summary>
		internal static EReportingBookReportType Convert(ZalneZa.Common.ObjectId id)
		{
			if (id == Unknown) {return EReportingBookReportType.Unknown;}
			if (id == Standard) {return EReportingBookReportType.Standard;}
			if (id == Cover) {return EReportingBookReportType.Cover;}
			if (id == Commentary) {return EReportingBookReportType.Commentary;}
			if (id == Toc) {return EReportingBookReportType.Toc;}
			if (id == BurstControl) {return EReportingBookReportType.BurstControl;}
			// Unmatched ids fall back to Unknown, so the result cannot tell an unrecognised id
			// from the Unknown id.
			return EReportingBookReportType.Unknown;
		}
	}
}
