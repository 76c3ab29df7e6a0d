namespace EltaNor.DatabaseInterfaces.AleaNative {
	/// <summary>
	/// Error is -1 and Any is 0; the running states follow from 1.
	/// </summary>
	public enum EventAgentState : int {
		Error = -1,
		Any = 0,
		Running,
		Paused,
		Stopped,
		Deactivated,

		// Names the database object model (185) and the drivers give these values.
		Undefined
	}
}
