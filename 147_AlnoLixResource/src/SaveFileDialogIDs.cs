using System.Resources;

namespace AlnoLix.Resource
{
    /// <summary>
    /// Save-dialog keys. The filter resource must keep the "text|pattern" form, or setting
    /// FileDialog.Filter throws ArgumentException.
    /// </summary>
    public class SaveFileDialogIDs
    {
        /// <summary>
        /// Export registration information
        /// </summary>
        public const string ExportRegistration_Title = "ExportRegistration_Title";
        /// <summary>
        /// Property registration file (*.ini)|*.ini
        /// </summary>
        public const string ExportRegistration_Filter = "ExportRegistration_Filter";
    }
}
