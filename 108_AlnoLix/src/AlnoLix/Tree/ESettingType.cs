/*
 * Lists ten setting types plus Unknown, numbered 0 to 10, each with an EnumMetaIdentification GUID
 * beside its integer.
 */
namespace AlnoLix.Tree
{
    public enum ESettingType
	{
		[EnumMetaIdentification("2B05E958-F3E6-468A-B4E4-9593DD9BD6A0")]
		Unknown = 0,

		[EnumMetaIdentification("AF15FCF6-973E-44E7-9209-33C4394BD15C")]
		Global = 1,

		[EnumMetaIdentification("B66CE67C-7608-4B1F-A636-4A89EBCF4F63")]
		Reporting = 2,

		[EnumMetaIdentification("D684BA41-38AF-4115-9FA4-8D8980EA1568")]
		ReportingReport = 3,

		[EnumMetaIdentification("7F9D18B0-0D2D-49EB-AF9C-D63E8F322A74")]
		Project = 4,

		[EnumMetaIdentification("348AE9DC-456C-42D7-8484-6A1EAE12ED7D")]
		Application = 5,

		[EnumMetaIdentification("887FDBAF-3EE4-4A53-9622-19E58CB91D07")]
		VisualFramework = 6,

		[EnumMetaIdentification("CCA1B59F-2348-4A85-AF0D-10771BA73A6B")]
		GlobalSecurity = 7,

		[EnumMetaIdentification("FAB0A682-B2E6-4FCE-BD84-20F13A2BA98B")]
		Planning = 8,

		/// <summary>
		/// ReportingFolder and Dashboard come after Planning in value order rather than beside
		/// Reporting, so a value range does not mark related areas.
		/// </summary>
		[EnumMetaIdentification("759DAC2A-8883-4D23-ABD2-C5DD6F5DB294")]
		ReportingFolder = 9,
		
		[EnumMetaIdentification("5640F600-0DFA-4FA2-90A2-E4D490B82662")]
		Dashboard = 10,
    }
}
