using System;

namespace EvroLix.Application
{
    /// <summary>
    /// The native client's dialogs.
    /// </summary>
    public interface IDialogCallback
    {
        void ShowLicenseDialog();
        /// <summary>
        /// column and row are zero-based; the values are written back when it returns true.
        /// </summary>
        bool ShowFormulaWizard(IntPtr ocx, int column, int row, ref string formula, ref string format, ref bool locked, bool forceShowText);
    }
}
