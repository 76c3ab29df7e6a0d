using QuaneRaControls;

namespace EltaNor.Panes
{
	#region interface ICommandRegistrator

	/// <summary>
	/// Nástroj umožňující registraci příkazů a menu pro panel
	/// </summary>
	/// <typeparam name="TCommand">
	/// Pokud je TCommand součást enumu <see cref="ListView">ListViewCommands</see>,
	///	pak pro nové Command jsou použity texty předdefinované v ListViewCommands.
	/// 
	/// Pokud je TCommand CommandIndexes, jsou použity zadané texty.
	/// </typeparam>
	public interface ICommandRegistrator<TCommand>
		where TCommand : struct
	{
		/// <summary>
		/// Registers a predefined list view command next to the pane's own TCommand items.
		/// </summary>
		void AddItem(ListViewCommands command);
		void AddItem(TCommand command);

		/// <summary>
		/// Přídá do list-view separator mezi itemy
		/// </summary>
		void AddSeparator();

		/// <summary>
		/// Items added after this call go into the named submenu until the matching EndSubMenu
		/// call.
		/// </summary>
		void BeginSubMenu(string name);
		/// <summary>
		/// Closes the submenu most recently opened by BeginSubMenu.
		/// </summary>
		void EndSubMenu();
	}

	#endregion
}
