using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting report types
	/// </summary>	
	public enum EReportingReportType
	{
		/// <summary>
		/// Unknown is zero, the default for an unset field of this type.
		/// </summary>
		[EnumMetaIdentification("E565E392-8833-4265-8C09-80801AE3513D")]
		Unknown,
		/// <summary>
		/// Member names keep their exact casing; renaming one changes its name as text even though
		/// the identification attribute stays.
		/// </summary>
		[EnumMetaIdentification("C737993A-CB9F-4050-97AB-0B3CFA01357E")]
		onVisionReport,
		[EnumMetaIdentification("13138E5C-2AC5-4926-8A0C-DB184894F661")]
		AdHocReport,
		[EnumMetaIdentification("EDCC4CC5-85AE-4411-87EE-A0D1608C32D1")]
		ReportLink,
		[EnumMetaIdentification("0116BFD1-6C64-41C5-ADA1-58ACF0DF6B33")]
		onVisionAdHocReport,
		[EnumMetaIdentification("8F938604-6BF4-4478-BB38-C27C6CC4E3D3")]
		ExcelReport,
		[EnumMetaIdentification("95E9C87C-830C-4D91-906B-8394A8BA5F9E")]
		ExcelReportTemplate,
		[EnumMetaIdentification("60533F12-7E7E-4401-85F8-7AF5C7803B79")]
		TemplateReport,
		[EnumMetaIdentification("8E02A5AB-79F4-4ADA-94E4-A242D78837A2")]
		StyleReport,
		[EnumMetaIdentification("59948948-6B83-49D6-92AB-CEEDC6393966")]
		AleaViewReport,
		[EnumMetaIdentification("74F9AE71-B553-4FC9-96C8-F50020BF1708")]
		RelationalAdHocReport,
		[EnumMetaIdentification("E6C7C507-40BD-41C1-9C33-07693D19EF67")]
		ReportSnapshot,
		/// <summary>
		/// The last member; new report types go after it so the implicit numeric values of existing
		/// members stay unchanged.
		/// </summary>
		[EnumMetaIdentification("7EADE996-B590-47B6-8E6A-CA1503B50A93")]
		DatalinkAdHocReport,
		// The report kinds of older catalogs that 036's convertors (the 5.2 and 10.1 steps) read and write; no type row stands for them.
		ManipulationReport = 100,
		ViewReport = 101,
		StyleMenu = 102,
		CustomReport = 103,
  }
}
