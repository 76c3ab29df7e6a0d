namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// A BookPrintCommand command.
	/// </summary>
	public abstract class BookPrintCommand : InstanceDependantCommand
	{
		/// <summary>
		/// Initializes a new instance of the BookPrintCommand.
		/// </summary>
		protected BookPrintCommand()
			: base()
		{
		}
	}
}
