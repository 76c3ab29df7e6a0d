using System.Windows.Forms;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration.Usercontrols
{
    /// <summary>
    /// The wizard's last page: the solutions chosen for deployment and whether each was deployed, read
    /// from Helper.Dorveren10DeployedSolutionList when the page is made (the wizard clears that list
    /// right after).
    /// </summary>
    public partial class DeploymentSummary : UserControl
    {
        public DeploymentSummary()
        {
            InitializeComponent();
            foreach (SolutionDetail solution in Helper.Dorveren10DeployedSolutionList)
            {
                ListViewItem item = lvSummary.Items.Add(solution.Title);
                item.SubItems.Add(solution.IsChecked ? "Deployed" : "Not deployed");
            }
        }
    }
}
