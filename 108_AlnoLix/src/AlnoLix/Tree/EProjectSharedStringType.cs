/*
 * Lists fourteen kinds of shared string plus Unknown, numbered 0 to 14, covering names of reports,
 * folders, books, schedules and dashboard parts. Each member carries an EnumMetaIdentification
 * GUID in addition to its integer.
 */
namespace AlnoLix.Tree
{
    public enum EProjectSharedStringType
	{
		/// <summary>
		/// Zero is the default, so an unassigned value is Unknown.
		/// </summary>
		[EnumMetaIdentification("D995FD01-757F-44B4-AD0F-FBA2D973EE55")]
		Unknown = 0,

		[EnumMetaIdentification("B751F37B-A4FD-490A-86FA-12FCC48A65BA")]
		Reportname = 1,

		[EnumMetaIdentification("CE625EFD-D58B-4ADC-A818-18049343F871")]
		Foldername = 2,

		[EnumMetaIdentification("F5E8D3EB-6AC9-4600-A651-5AEB61312F5C")]
		POVname = 3,

		[EnumMetaIdentification("01B8C6F6-AAF9-45DA-B35C-E369EB25D760")]
		VisualFrameworkString = 4,

		[EnumMetaIdentification("EB6E1709-16B9-4799-A84C-6B4B3DE9EAC6")]
		BookFolderName = 5,

		[EnumMetaIdentification("7DCE17A1-BD56-43AB-B633-4D14A3B24AFD")]
		BookName = 6,

		[EnumMetaIdentification("F18D0336-1FBB-4CFA-A29B-CC405ABA9D13")]
		ScheduleName = 7,

		[EnumMetaIdentification("7BA2856E-C4EB-4CFE-8483-02060888E2B8")]
		ObjectDescription = 8,

		/// <summary>
		/// Members from here through 12 are all dashboard names; each is a separate value, not a
		/// sub-flag of one dashboard member.
		/// </summary>
		[EnumMetaIdentification("988CE709-7976-45CC-8F3F-D765C9C76153")]
		DashboardFolderName = 9,

		[EnumMetaIdentification("F442CC87-8A33-4E62-8BAF-F0F6B8B7561D")]
		DashboardName = 10,

		[EnumMetaIdentification("6E7F57E0-AEDC-4C48-9719-01FFBAC834AA")]
		DashboardThemeName = 11,

		[EnumMetaIdentification("497C4DE7-C830-4F16-8D9D-55478AB41CE6")]
		DashboardWidgetName = 12,

		[EnumMetaIdentification("E40A7B98-910C-47CF-A0C9-9A164D6EF22D")]
		ContentConnectionName = 13,

		[EnumMetaIdentification("F397AE2B-ECF3-49ED-81C7-0B09EB3A1E9E")]
		ApplicationProcessName = 14,
    }
}
