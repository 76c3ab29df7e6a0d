/*
 * Agent states: Error is -1, Any is 0, and the rest count up from 1.
 */
namespace EvroLix.WSDataProvider
{
  public enum WSEventAgentState
  {
    Error = -1,
    Any = 0,
    Running,
    Paused,
    Stopped,
    Deactivated,
    NotInitialized,
    Accepting,
    Waiting,
    Shutdown
  }
}
