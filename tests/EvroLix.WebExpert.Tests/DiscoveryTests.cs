using System.Linq;
using System.Resources;
using System.Windows.Forms;
using EvroLix.WebConfiguration.Configuration;
using EvroLix.WebExpert.Forms.ConfigurationWizard;
using Xunit;

namespace EvroLix.WebExpert.Tests
{
    public class DiscoveryTests
    {
        // The IFS discovery page, in the dialog that the IFS page's Discover button opens: no configuration service
        // answers here, so the search ends (after its 20 s) in the page's own "discovery failed" box.
        [Fact]
        public void DiscoveryWithNoAnswerEndsInTheUnsuccessfulBox()
        {
            string caption = new ResourceManager("EvroLix.WebExpert.Resources.Strings", typeof(frmDorverenFsDiscover).Assembly).GetString("Cap_IFS_DiscoveryFailed");
            bool boxShown = false;
            using (frmDorverenFsDiscover dialog = new frmDorverenFsDiscover { SettingsBag = new SettingsBag() })
            {
                int ticks = 0;
                Timer watch = new Timer { Interval = 500 };
                watch.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                    if (box == null && ++ticks < 90)
                        return;
                    boxShown = box != null;
                    if (box != null)
                        box.DialogResult = DialogResult.OK;
                    dialog.DialogResult = DialogResult.Cancel;
                };
                watch.Start();
                try
                {
                    dialog.ShowDialog();
                }
                finally
                {
                    watch.Stop();
                }
            }
            Assert.True(boxShown);
        }
    }
}
