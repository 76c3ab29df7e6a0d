using System;
using System.Linq;
using System.Windows.Forms;
using QuateTo.SplashScreen;
using QuateTo.Tools;
using QuateTo.Tools.Authentication;
using Xunit;

namespace QuateTo.Controls.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void LoginControlAndMessageBoxOpenInAForm()
        {
            COSLoginControlProviders providers = new COSLoginControlProviders();
            providers.Add(new COSLoginControlProvider("Basic", Guid.Empty, null, true, true, string.Empty, null));
            using (Form form = new Form())
            {
                COSLoginControl login = new COSLoginControl("QuateTo.Controls.Tests", "repository", providers);
                form.Controls.Add(login);
                form.Show();
                Application.DoEvents();

                Assert.Equal("Basic", login.SelectedSsoProvider.Name);
                Assert.False(login.ValidateAuthInfo());
                login.UserName = "admin";
                Assert.True(login.ValidateAuthInfo());
                Assert.Equal(AuthenticationType.BasicAuthentication, login.CurrentCredentials.Authentication);
                Assert.Equal("admin", login.CurrentCredentials.UserName);

                string boxTitle = null;
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.OfType<CommonBox>().FirstOrDefault();
                    if (box == null)
                    {
                        return;
                    }
                    answer.Stop();
                    boxTitle = box.Text;
                    AllControls(box).OfType<Button>().First(b => b.Visible && b.Text == "No").PerformClick();
                };
                answer.Start();
                CommonBoxResult result = CommonBox.ShowWarning("Delete", "Delete the repository?", CommonBoxButtons.YesNo, null);

                Assert.Equal(CommonBoxResult.No, result);
                Assert.Equal("Delete", boxTitle);
            }
        }

        [Fact]
        public void AboutFormOpensWithSupportInfo()
        {
            using (AboutForm about = new AboutForm())
            {
                about.ApplicationCategory = "Repository";
                about.SupportInfo = new SupportInfoBuilder();
                about.SupportInfo.InfoModes.Add(SupportInfoMode.Environment);
                about.Show();
                Application.DoEvents();

                Assert.NotNull(about.AboutImage);
                Assert.Contains("Machine: " + Environment.MachineName, AllControls(about).OfType<RichTextBox>().Single().Text);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }
    }
}
