using EltaNor.Common;
using EltaNor.Controls;

namespace EvroLix.Forms.ContentPackageWizard
{
    /// <summary>
    /// Wizard page that chooses the style reports of the package; all of it is the base page's.
    /// </summary>
    internal class StylesPage : StructureBaseControl
    {
        internal StylesPage(ref WizardPagesData pageData, IApplicationConnection sourceConnection,
                            ReportingStructureMode modeFolder, ReportingStructureMode modeReport)
            : base(ref pageData, sourceConnection, modeFolder, modeReport)
        {
        }
    }
}
