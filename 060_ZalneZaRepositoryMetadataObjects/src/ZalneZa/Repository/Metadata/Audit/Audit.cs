/*
 * These audit enums are numbered from 0 with no Unknown member. An unset value therefore reads as
 * Repository for both level enums, Merge for the mode and Cust1S72 for the column.
 */
namespace ZalneZa.Repository.Metadata.Audit
{
	public enum AuditSecurityLevel
	{
		Repository = 0,
		Project,
		ReportCatalog,
		DashboardCatalog,
		Olap,
		Consolidation,
		VisualFramework,
		UserManagement
	}

	public enum AuditImportLevel
	{
		Repository = 0,
		Project,
		Olap,
		UserManagement,
	}

	public enum AuditImportMode
	{
		Merge = 0,
		Overwrite,
		New
	}

	public enum AuditCustomColumn
	{
		Cust1S72 = 0,
		Cust2S72,
		Cust3S72,
		Cust1S200,
		Cust2S200,
		Cust3S200,
		Cust1S500,
		Cust2S500,
		Cust3S500,
		Cust1S2000,
		Cust2S2000,
		Cust3S2000,
		CustText1,
		CustText2
	}
}
