using System.Windows.Forms;

namespace Dorveren.Configuration.Usercontrols
{
    public partial class WebPartConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebPartConfiguration"/> class.
        /// </summary>
        public WebPartConfiguration()
        {
            // Builds an empty scrolling panel that SiteCollectionWebPartsListing docks to fill.
            InitializeComponent();
        }
    }
}
