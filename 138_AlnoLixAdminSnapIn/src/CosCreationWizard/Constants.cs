/*
 * Declares three small internal enums for the creation wizard: the SQL authentication choice
 * (Windows or NamePwd), how the SQL server is chosen (Type or Select), and the SQL file kind
 * (Script or MDF).
 */
#region Using Directives

using System;

#endregion // Using Directives

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	#region internal enum SQLAuthenticationType

	internal enum SQLAuthenticationType
	{
		Windows,
		NamePwd
	}

	#endregion // internal enum SQLAuthenticationType

	#region internal enum SelectSQLServerType

	internal enum SelectSQLServerType
	{
		Type,
		Select
	}

	#endregion // internal enum SelectSQLServerType

	#region internal enum SQLFileType

	internal enum SQLFileType
	{
		Script,
		MDF
	}

	#endregion // internal enum SQLFileType
}
