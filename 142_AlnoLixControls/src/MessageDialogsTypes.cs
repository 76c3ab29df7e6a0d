using System;

namespace AlnoLix.Controls
{
	/// <summary>
	///		Definitions for the Enum of MessageDialogTypes
	/// </summary>
	public enum MessageDialogsTypes
	{
		/// <summary>
		/// No member is 0, so a default-initialised value matches neither dialog type.
		/// </summary>
		SaveDialog
            = 1,

		DataSourceExportError
            =2,
	}
}
