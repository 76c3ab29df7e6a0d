using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;

namespace EltaNor.Panes
{
	#region interface ICommandCreator<TCommand>

	/// <summary>
	/// Daný CommandCreator vytvoří nové příkazy pro panel a definuje, jaké zdroje se pro ně použijí.
	/// </summary>
	/// <typeparam name="TCommand">
	/// Pokud je TCommand součást enumu <see cref="ListView">ListViewCommands</see>,
	///	pak pro nové Command jsou použity texty předdefinované v ListViewCommands.
	/// 
	/// Pokud je TCommand CommandIndexes, jsou použity zadané texty.
	/// </typeparam>
	public interface ICommandCreator<TCommand> where TCommand : struct
	{
		#region predefined resources

		/// <summary>
		/// Overloads without a tooltip take the remaining texts from predefined resources.
		/// </summary>
		void AddCommand(TCommand command, string name);

		void AddCommand(TCommand command, string name, Keys shortcutKeys);

		void AddCommand(TCommand command, string name, Images icon);

		void AddCommand(TCommand command, string name, Images icon, Keys shortcutKeys);

		#endregion
		#region specified resources

		/// <summary>
		/// These overloads take the tooltip as given instead of a predefined text.
		/// </summary>
		void AddCommand(TCommand command, string name, string tooltip, Images icon);

		/// <summary>
		/// The shortcut keys are used together with the given tooltip and icon.
		/// </summary>
		void AddCommand(TCommand command, string name, string tooltip, Images icon, Keys shortcutKeys);

		#endregion

		/// <summary>
		/// Pro danou command změní uvedené texty.
		/// </summary>
		void ModifyCommand(ListViewCommands command, string name, string tooltip, Images icon);

		/// <summary>
		/// Pro danou command změní uvedené texty.
		/// </summary>
		void ModifyCommand(ListViewCommands command, string name, string tooltip, Images icon, Keys shortcutKeys);
	}

	#endregion
}
