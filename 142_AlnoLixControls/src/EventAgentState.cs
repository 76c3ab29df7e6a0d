/*
 * Agent states: Error is -1, Any is 0, and the rest run from 1 to 4.
 */
namespace AlnoLix.Controls
{
	public enum EventAgentState
	{
		Error = -1,
		Any = 0,
		Running = 1,
		Paused = 2,
		Stopped = 3,
		Deactivated = 4
	}
}
