using System.Resources;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Open-dialog keys. The filter resource must keep the "text|pattern" form FileDialog.Filter
	/// requires.
	/// </summary>
	public class OpenFileDialogIDs
	{
		/// <summary>
		/// Import registration information
		/// </summary>
		public const string ImportRegistration_Title = "ImportRegistration_Title";
		/// <summary>
		/// Property registration file (*.ini)|*.ini
		/// </summary>
		public const string ImportRegistration_Filter = "ImportRegistration_Filter";
	}
}
