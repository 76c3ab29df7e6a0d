namespace AlnoLix.ServerAPI {
	/// <summary>
	/// Values 0 to 2 map to the default, dedicated and shared server modes.
	/// </summary>
	public enum OracleConnectionType {
		// Summary:
		//     Default connection.
		Default = 0,
		//
		// Summary:
		//     Dedicated connection.
		Dedicated = 1,
		//
		// Summary:
		//     Shared connection.
		Shared = 2,
	}
}
