using System;
using QuaneRaControls;

namespace EltaNor.Panes
{
	#region interface IPaneObject

	/// <summary>
	/// Pane object
	/// </summary>
	/// <remarks>Ten <see cref="PaneObject{TDocument,TCommand}"/>, který správcům nezpřístupnuje
	/// svoji plnohodnotnou implementaci, implementuje toto IPaneObject,
	/// které panely používají.
	/// </remarks>
	internal interface IPaneObject
	{
		/// <summary>
		/// Returned as a plain Enum so panes with different object type enums share this contract.
		/// </summary>
		Enum GetPaneObjectType();

		/// <summary>
		/// Podle toho, zda je nastavena vlastnost <paramref name="refreshStructure"/>,
		/// se aktualizuje struktura stromu nodu.
		/// </summary>
		/// <param name="refreshStructure">If true, the tree structure root node is also refreshed.</param>
		void Refresh(bool refreshStructure);

		#region texts

		/// <summary>
		/// Reloads displayed texts without touching the tree structure.
		/// </summary>
		void RefreshTexts();

		#endregion
		#region handling commands

		/// <summary>
		/// Returns whether the command was handled by this object.
		/// </summary>
		bool Handle<TCommand>(TCommand command)
			where TCommand : struct;

		bool Handle(ListViewCommands command);

		/// <summary>
		/// Returns the command's enabled state for the current object.
		/// </summary>
		bool Update<TCommand>(TCommand command)
			where TCommand : struct;

		bool Update(ListViewCommands command);

		#endregion
	}

	#endregion
}
