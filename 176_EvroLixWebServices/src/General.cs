using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using EvroLix.ReportDialogs.PropertyBags;
using EvroLix.WebServices;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Helper Class containing some general functions
    /// </summary>
    public class General
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public General()
        {
        }

        /// <summary>
        /// Returns a SimplePage object initialized to print missing/no or unknown reports
        /// </summary>
        /// <returns>Simple Cover Page prelude for missing reports</returns>
        public SimplePage GetDefaultFolderPrintCoverPage()
        {
            // its not a real news, but this code was formerly embedded into several places within the *.wsdl and *.asmx
            // sources - seperating into a own class should make it easier to maintain and replace the default
            // coverpage for folders by a dynamic TORVODEX report at some time
            SimplePage coverPage = new SimplePage();
            // No specific report is used, so SpecificReport stays null and the page falls back to
            // the folder name.
            coverPage.UseSpecificReport = false;
            coverPage.SpecificReport = null;
            coverPage.UseFolderName = true;
            // The text is empty, so the folder name is the only content, centred both ways.
            coverPage.PageText = "";
            coverPage.HorizontalAlignment = HorizontalAlignment.Center;
            coverPage.VerticalAlignment = VerticalAlignment.Center;

            return coverPage;
        }
    }
}
