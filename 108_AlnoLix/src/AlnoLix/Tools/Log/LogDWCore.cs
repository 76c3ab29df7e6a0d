namespace AlnoLix.Tools.Log
{
	public enum LogDWCore
	{
		/// <summary>
		/// Error:  Cannot connect to log repository: %
		/// </summary>
		CriticalError = 1,
		/// <summary>
		/// Error:  Error: Unable to write log : %
		/// </summary>
		Error = 2,
		/// <summary>
		/// Warning: WMDB operation returned no data.
		/// </summary>
		Warning = 3,
		/// <summary>
		/// Values below 100 are severities. The higher values are categories grouped by hundreds,
		/// and the members with implicit values follow the one before them: Logout is 201 and Login
		/// is 202.
		/// </summary>
		Info = 100,
		/// <summary>
		/// Implicitly 101.
		/// </summary>
		Debug,
		System = 150,
		Configuration = 200,
		Logout,
		Login,
		LoginAs,
		BadLogin,
		Replication,
		DeadlockRetry,
		//Sql Server Fastload report generation
		FastLoadTableCount = 400,
		FastLoadTableNotFound = 401,
		//Transaction Duration
		TransactionDuration = 500,
		//SQL Server Command logging
		SqlServerCommand = 501,
		SqlServerCommandFinished = 502,
		//Oracle Command Logging
		OracleCommand = 511,
		OracleCommandFinished = 512,
		/// <summary>
		/// 600 and up cover security and transfer events.
		/// </summary>
		InsertUserSecurityFailed = 600,
		TransferCOSData = 700,
		//VF P&P
		VFPump = 800,
		//Parameter Cache
		Cache = 900
	}
}
