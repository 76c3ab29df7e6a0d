/*
 * Oracle connection privilege levels: Default is 0, then SYSDBA and SYSOPER.
 */
namespace AlnoLix.ServerAPI {
	public enum OracleDBAPrivileg {
		Default = 0,
		SYSDBA = 1,
		SYSOPER = 2,
	}
}
