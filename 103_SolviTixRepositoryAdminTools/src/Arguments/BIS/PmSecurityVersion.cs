/*
 * Declares two enum values, Security22 and Security23, naming the supported security versions.
 */
namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
	enum PmSecurityVersion
	{
		Security22,

		Security23
	}
}
