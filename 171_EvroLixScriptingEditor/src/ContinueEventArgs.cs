/*
 * Event-argument classes for the editor's events. ContinueEventArgs and ReplaceAllEventArgs carry
 * a command or search status plus a writable Continue flag that a handler sets to answer the
 * raiser. CommandEventArgs carries only a command.
 */
namespace EvroLix.ScriptingEditor
{
	public class ContinueEventArgs
	{
		private Commands command;
		/// <summary>
		/// Defaults to true, so an edit goes ahead unless some handler sets it to false.
		/// </summary>
		private bool continueDefault = true;

		public ContinueEventArgs(Commands Command)
		{
			command = Command;
			continueDefault = true;
		}

		public Commands Command
		{
			get{return command;}
		}

		public bool Continue
		{
			get{return continueDefault;}
			set{continueDefault = value;}
		}
	}

  internal class ReplaceAllEventArgs
  {
		private SearchStatus command;
		/// <summary>
		/// Defaults to false, so ReplaceAll stops at a reported status unless a handler sets
		/// Continue to true.
		/// </summary>
		private bool continueDefault = false;

		public ReplaceAllEventArgs(SearchStatus Command)
		{
			command = Command;
			continueDefault = false;
		}

		public SearchStatus Command
		{
			get{return command;}
		}

		public bool Continue
		{
			get{return continueDefault;}
			set{continueDefault = value;}
		}
  }

	/// <summary>
	/// The command the editor hands to its host.
	/// </summary>
	public class CommandEventArgs : System.EventArgs
	{
		public CommandEventArgs(Commands command)
		{
			Command = command;
		}

		public Commands Command { get; private set; }
	}
}
