/*
 * Gathers integer identifiers for log entries as constants. Below 100 they are single ids for
 * general areas; from 100 upward each First constant is the lower bound of a larger block of ids.
 */
namespace ZalneZa.Common
{
	public class LogId
	{
		// General LogIds from 0-100
		public const int Infrastructure                   = 1;
		public const int InfrastructureSecurity           = 2;
		public const int InfrastructureCommunication      = 3;

		/// <summary>
		/// Ids are grouped by area, with unassigned gaps between the groups: 1 to 3 for
		/// infrastructure, 20 and 21 for framework, 24 to 36 for runtime and object errors, and 50
		/// and 51 for function tracing.
		/// </summary>
		public const int FrameworkConfiguration           = 20;
		public const int FrameworkProfile                 = 21;

		public const int Session                          = 24;

		public const int MessageStack                     = 25;
		public const int UriMishmash                      = 26;
		public const int AssemblyFileMissing              = 27;
		public const int CreatingObjectByReflection       = 28;
		public const int ServiceNotSupported              = 29;
		public const int DatabaseDriverNotFound           = 30;
		public const int ExceptionSerialization           = 31;
		public const int ReferencedAssemblyFileMissing    = 32;

		public const int Registry                         = 33;
		public const int ObjectNotFound                   = 33;
		public const int ObjectAlreadyExist               = 34;
		public const int ObjectReadOnly                   = 35;
		public const int SettingValue                     = 36;

		public const int EnterFunction                    = 50;
		public const int LeaveFunction                    = 51;

		public const int UnsupportedDatabaseSchema        = 52;
		public const int DatabaseObjectNameTooLong        = 53;
		public const int DatabaseStrategy                 = 54;
		public const int DatabaseSchemaError              = 55;

		public const int ServiceProxy                     = 60;

		public const int Context                          = 70;

		public const int Security                         = 80;
		public const int Authentication                   = 81;
		public const int SecurityOAuth                    = 82;

		public const int FileSystem                       = 90;
		public const int AmazonFileSystem                 = 91;
		public const int WindowsFileSystem                = 92;

		public const int Helpers                          = 99;

		/// <summary>
		/// From here the constants are spaced 100 apart up to 600, so, for example, ids 200 to 299
		/// lie between FirstConfigId and FirstAuditId. FirstDbAccessId then jumps to 1000.
		/// </summary>
		public const int FirstLogId                       = 100;
		public const int FirstConfigId                    = 200;
		public const int FirstAuditId                     = 300;
		public const int FirstRequestTrackingId           = 400;
		public const int FirstContentId                   = 500;
		public const int FirstServiceToolsId              = 600;


		public const int FirstDbAccessId                  = 1000;

		/// <summary>
		/// LastSystemId closes the numbered range at 1999, which leaves ids 1000 to 1999 at or
		/// above FirstDbAccessId.
		/// </summary>
		public const int LastSystemId                     = 1999;
	}
}
