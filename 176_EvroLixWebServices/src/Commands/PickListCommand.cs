namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// A pick list command.
	/// </summary>
	public abstract class PickListCommand : InstanceDependantCommand
	{
		/// <summary>
		/// Initializes a new instance of the PickListCommand.
		/// </summary>
		protected PickListCommand()
			: base()
		{
		}
	}
}
