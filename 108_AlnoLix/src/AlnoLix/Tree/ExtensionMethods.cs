/*
 * Gives each report-type enum value a fixed Guid through an extension method, and defines an
 * attribute that attaches a string identifier to a field; the switch does not read that attribute.
 */
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Allowed only on fields, such as enum members.
	/// </summary>
	[Serializable, AttributeUsage(AttributeTargets.Field)]
	public class EnumMetaIdentificationAttribute : Attribute
	{
		private String id;

		public EnumMetaIdentificationAttribute(String ID) 
		{
			id = ID;
		}

		public String ID 
		{
			get { return id; }
		}
	}

	public static class ExtenderEReportingBookReportType
	{
		public static Guid Id(this EReportingBookReportType type)
		{
			switch (type)
			{
				case EReportingBookReportType.Unknown:
					return new Guid("C9FA6C10-20E7-4D22-A5FF-51A92DF9124D");
				case EReportingBookReportType.Standard:
					return new Guid("7031140A-6A0F-4A42-80C9-20FF78B0C7B1");
				case EReportingBookReportType.Cover:
					return new Guid("676F9B13-2998-4591-A45C-7101815CE5BF");
				case EReportingBookReportType.Commentary:
					return new Guid("F34C0ADB-885F-4EB0-9A51-A4627EABE72E");
				case EReportingBookReportType.Toc:
					return new Guid("E0F1783B-FEB2-4820-A34B-09FBC4A3FE72");
				case EReportingBookReportType.BurstControl:
					return new Guid("31661115-6CCC-4BA0-9375-8589F3DCB262");
				// Values outside the listed members, such as a cast integer, give Guid.Empty,
				// while Unknown has its own non-empty Guid.
				default:
					return Guid.Empty;
			}
		}
	}
}
