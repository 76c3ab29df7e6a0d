/*
 * Keeps the two-way mapping between the thirteen EReportingReportType members and their ObjectId
 * keys. Id returns one of thirteen private static fields through a switch. Convert tests an
 * incoming id against those fields in the same order as the switch and returns the first member
 * whose field is equal. The fields, case labels and checks form one table spread over three
 * places. A member added to only one of them breaks the round trip: Id would give null, or Convert
 * would give Unknown.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A static class so that Id can extend the enum, while Convert stays internal to this
	/// assembly.
	/// </summary>
	public static class ExtenderEReportingReportType
	{
		#region Constants
		/// <summary>
		/// Each of these thirteen fields is created once when the class initialises and is returned
		/// as is by Id. Every caller asking for a given member therefore receives the same ObjectId
		/// reference.
		/// </summary>
		private static readonly ObjectId Unknown = new ObjectId("e565e392-8833-4265-8c09-80801ae3513d");
		private static readonly ObjectId onVisionReport = new ObjectId("c737993a-cb9f-4050-97ab-0b3cfa01357e");
		private static readonly ObjectId AdHocReport = new ObjectId("13138e5c-2ac5-4926-8a0c-db184894f661");
		private static readonly ObjectId ReportLink = new ObjectId("edcc4cc5-85ae-4411-87ee-a0d1608c32d1");
		private static readonly ObjectId onVisionAdHocReport = new ObjectId("0116bfd1-6c64-41c5-ada1-58acf0df6b33");
		private static readonly ObjectId ExcelReport = new ObjectId("8f938604-6bf4-4478-bb38-c27c6cc4e3d3");
		private static readonly ObjectId ExcelReportTemplate = new ObjectId("95e9c87c-830c-4d91-906b-8394a8ba5f9e");
		private static readonly ObjectId TemplateReport = new ObjectId("60533f12-7e7e-4401-85f8-7af5c7803b79");
		private static readonly ObjectId StyleReport = new ObjectId("8e02a5ab-79f4-4ada-94e4-a242d78837a2");
		private static readonly ObjectId AleaViewReport = new ObjectId("59948948-6b83-49d6-92ab-ceedc6393966");
		private static readonly ObjectId RelationalAdHocReport = new ObjectId("74f9ae71-b553-4fc9-96c8-f50020bf1708");
		private static readonly ObjectId ReportSnapshot = new ObjectId("e6c7c507-40bd-41c1-9c33-07693d19ef67");
		private static readonly ObjectId DatalinkAdHocReport = new ObjectId("7eade996-b590-47b6-8e6a-ca1503b50a93");
		#endregion	
		
		#region Methods
		/// <summary>
		/// A thirteen-way switch. Values it does not name, for example an integer cast into the
		/// enum, reach default and return null.
		/// </summary>
		public static ObjectId Id(this EReportingReportType type)
		{
			switch (type)
			{
				case EReportingReportType.Unknown:
					return ExtenderEReportingReportType.Unknown;
				case EReportingReportType.onVisionReport:
					return ExtenderEReportingReportType.onVisionReport;
				case EReportingReportType.AdHocReport:
					return ExtenderEReportingReportType.AdHocReport;
				case EReportingReportType.ReportLink:
					return ExtenderEReportingReportType.ReportLink;
				case EReportingReportType.onVisionAdHocReport:
					return ExtenderEReportingReportType.onVisionAdHocReport;
				case EReportingReportType.ExcelReport:
					return ExtenderEReportingReportType.ExcelReport;
				case EReportingReportType.ExcelReportTemplate:
					return ExtenderEReportingReportType.ExcelReportTemplate;
				case EReportingReportType.TemplateReport:
					return ExtenderEReportingReportType.TemplateReport;
				case EReportingReportType.StyleReport:
					return ExtenderEReportingReportType.StyleReport;
				case EReportingReportType.AleaViewReport:
					return ExtenderEReportingReportType.AleaViewReport;
				case EReportingReportType.RelationalAdHocReport:
					return ExtenderEReportingReportType.RelationalAdHocReport;
				case EReportingReportType.ReportSnapshot:
					return ExtenderEReportingReportType.ReportSnapshot;
				case EReportingReportType.DatalinkAdHocReport:
					return ExtenderEReportingReportType.DatalinkAdHocReport;
				default:
					// Null tells the caller the value has no key, while Convert answers an
					// unmatched id with Unknown instead.
					return null;
			}
		}

		/// <summary>
		/// Uses sequential == tests rather than a lookup. An id that reaches the
		/// DatalinkAdHocReport check has already been compared twelve times, so the cost grows with
		/// the member count.
		/// </summary>
		internal static EReportingReportType Convert(ObjectId id)
		{
			if (id == ExtenderEReportingReportType.Unknown) return EReportingReportType.Unknown;
			if (id == ExtenderEReportingReportType.onVisionReport) return EReportingReportType.onVisionReport;
			if (id == ExtenderEReportingReportType.AdHocReport) return EReportingReportType.AdHocReport;
			if (id == ExtenderEReportingReportType.ReportLink) return EReportingReportType.ReportLink;
			if (id == ExtenderEReportingReportType.onVisionAdHocReport) return EReportingReportType.onVisionAdHocReport;
			if (id == ExtenderEReportingReportType.ExcelReport) return EReportingReportType.ExcelReport;
			if (id == ExtenderEReportingReportType.ExcelReportTemplate) return EReportingReportType.ExcelReportTemplate;
			if (id == ExtenderEReportingReportType.TemplateReport) return EReportingReportType.TemplateReport;
			if (id == ExtenderEReportingReportType.StyleReport) return EReportingReportType.StyleReport;
			if (id == ExtenderEReportingReportType.AleaViewReport) return EReportingReportType.AleaViewReport;
			if (id == ExtenderEReportingReportType.RelationalAdHocReport) return EReportingReportType.RelationalAdHocReport;
			if (id == ExtenderEReportingReportType.ReportSnapshot) return EReportingReportType.ReportSnapshot;
			if (id == ExtenderEReportingReportType.DatalinkAdHocReport) return EReportingReportType.DatalinkAdHocReport;
			// Fallback for any id equal to none of the thirteen fields.
			return EReportingReportType.Unknown;
		}
		#endregion

	}
}
