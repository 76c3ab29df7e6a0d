namespace AlnoLix.ServerAPI {
	/// <summary>
	/// Oracle Net protocol used to reach the database.
	/// </summary>
	public enum OracleProtocol {
		// Summary:
		//     Transmission Control Protocol.
		TCP = 0,
		//
		// Summary:
		//     Transmission Control Protocol over SSL.
		TCPS = 1,
		//
		// Summary:
		//     Named Pipes.
		NMP = 2,
		//
		// Summary:
		//     Inter-Procedure Communications (IPC) driver.
		IPC = 3,
	}
}
