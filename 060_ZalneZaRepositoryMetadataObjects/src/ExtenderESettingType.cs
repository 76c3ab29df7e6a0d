/*
 * Maps the ten ESettingType members, from Unknown through Dashboard, to fixed ObjectId values and
 * back. Id is a public extension that switches on the member and returns the matching static
 * field. Convert is internal and checks an id against those fields one by one with ==, in
 * declaration order. Both directions read the same ten fields, so changing one field's value
 * changes the id Id produces and the id Convert recognizes at once.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderESettingType
	{
		public static ObjectId Id(this ESettingType type)
		{
			switch(type)
			{
				case ESettingType.Unknown : return Unknown;
				case ESettingType.Global : return Global;
				case ESettingType.Reporting : return Reporting;
				case ESettingType.ReportingReport : return ReportingReport;
				case ESettingType.Project : return Project;
				case ESettingType.Application : return Application;
				case ESettingType.VisualFramework : return VisualFramework;
				case ESettingType.GlobalSecurity : return GlobalSecurity;
				case ESettingType.ReportingFolder : return ReportingFolder;
				case ESettingType.Dashboard : return Dashboard;
				// Members not handled above, including values cast from integers, return null
				// instead of an id.
				default : return null;
			}
		}
		
		/// <summary>
		/// The chain of checks stops at the first equal field, so its order matters only if two
		/// fields ever held the same id.
		/// </summary>
		internal static ESettingType Convert(ObjectId id)
		{
			if(id==Unknown)
				return ESettingType.Unknown;
			if(id==Global)
				return ESettingType.Global;
			if(id==Reporting)
				return ESettingType.Reporting;
			if(id==ReportingReport)
				return ESettingType.ReportingReport;
			if(id==Project)
				return ESettingType.Project;
			if(id==Application)
				return ESettingType.Application;
			if(id==VisualFramework)
				return ESettingType.VisualFramework;
			if(id==GlobalSecurity)
				return ESettingType.GlobalSecurity;
			if(id==ReportingFolder)
				return ESettingType.ReportingFolder;
			if(id==Dashboard)
				return ESettingType.Dashboard;
			// Unmatched ids fall back to Unknown.
			return ESettingType.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("2b05e958-f3e6-468a-b4e4-9593dd9bd6a0");
		private static readonly ObjectId Global = new ObjectId("af15fcf6-973e-44e7-9209-33c4394bd15c");
		private static readonly ObjectId Reporting = new ObjectId("b66ce67c-7608-4b1f-a636-4a89ebcf4f63");
		private static readonly ObjectId ReportingReport = new ObjectId("d684ba41-38af-4115-9fa4-8d8980ea1568");
		private static readonly ObjectId Project = new ObjectId("7f9d18b0-0d2d-49eb-af9c-d63e8f322a74");
		private static readonly ObjectId Application = new ObjectId("348ae9dc-456c-42d7-8484-6a1eae12ed7d");
		private static readonly ObjectId VisualFramework = new ObjectId("887fdbaf-3ee4-4a53-9622-19e58cb91d07");
		private static readonly ObjectId GlobalSecurity = new ObjectId("cca1b59f-2348-4a85-af0d-10771ba73a6b");
		private static readonly ObjectId ReportingFolder = new ObjectId("759dac2a-8883-4d23-abd2-c5dd6f5db294");
		private static readonly ObjectId Dashboard = new ObjectId("5640f600-0dfa-4fa2-90a2-e4d490b82662");

		#endregion fields
	}
}
