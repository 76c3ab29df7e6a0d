/*
 * Names the areas a setting belongs to, such as global, reporting, project, application and
 * planning, each member with a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The type of a setting.
	/// </summary>	
	public enum ESettingType
	{
		/// <summary>
		/// Unknown is set to 0 explicitly, so default(ESettingType) is Unknown.
		/// </summary>
		[EnumMetaIdentification("2B05E958-F3E6-468A-B4E4-9593DD9BD6A0")]
		Unknown = 0,
		[EnumMetaIdentification("AF15FCF6-973E-44E7-9209-33C4394BD15C")]
		Global,
		[EnumMetaIdentification("B66CE67C-7608-4B1F-A636-4A89EBCF4F63")]
		Reporting,
		[EnumMetaIdentification("D684BA41-38AF-4115-9FA4-8D8980EA1568")]
		ReportingReport,
		[EnumMetaIdentification("7F9D18B0-0D2D-49EB-AF9C-D63E8F322A74")]
		Project,
		[EnumMetaIdentification("348AE9DC-456C-42D7-8484-6A1EAE12ED7D")]
		Application,
		[EnumMetaIdentification("887FDBAF-3EE4-4A53-9622-19E58CB91D07")]
		VisualFramework,
		[EnumMetaIdentification("CCA1B59F-2348-4A85-AF0D-10771BA73A6B")]
		GlobalSecurity,
		[EnumMetaIdentification("FAB0A682-B2E6-4FCE-BD84-20F13A2BA98B")]
		Planning,
		/// <summary>
		/// ReportingFolder is 9, the last value; it and ReportingReport (3) are values distinct
		/// from Reporting (2).
		/// </summary>
		[EnumMetaIdentification("759DAC2A-8883-4D23-ABD2-C5DD6F5DB294")]
		ReportingFolder,
	}
}
