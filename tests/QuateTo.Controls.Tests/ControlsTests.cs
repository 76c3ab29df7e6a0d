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

                // The message box shows its text and buttons apart inside it.
                string boxTitle = null;
                Exception failure = null;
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
                    failure = Record.Exception(() =>
                    {
                        AssertInsideAndApart(box, "rtxtMessage", "btnButton1", "btnButton2");
                        Assert.Equal("Delete the repository?", box.Controls.Find("rtxtMessage", true).Single().Text);
                    });
                    AllControls(box).OfType<Button>().First(b => b.Visible && b.Text == "No").PerformClick();
                };
                answer.Start();
                CommonBoxResult result = CommonBox.ShowWarning("Delete", "Delete the repository?", CommonBoxButtons.YesNo, null);

                Assert.Equal(CommonBoxResult.No, result);
                Assert.Equal("Delete", boxTitle);
                Assert.Null(failure);
            }
        }

        [Fact]
        public void LoginControlShowsItsBoxesAndLabelsApartInsideTheLoginForm()
        {
            using (Form form = new Form { ClientSize = new System.Drawing.Size(360, 115) })
            {
                // As 193's ReportingLoginForm holds it: docked on top of a 360 pixel wide form.
                COSLoginControl login = new COSLoginControl("QuateTo.Controls.Tests") { Dock = DockStyle.Top };
                form.Controls.Add(login);
                form.Show();
                Application.DoEvents();

                AssertInsideAndApart(form, "lblAuthentication", "cbAuthentication", "lblUsername", "tbName", "lblPassword", "tbPassword", "chbSavePwd");
                Assert.Equal("User name:", form.Controls.Find("lblUsername", true).Single().Text);
                Assert.NotEqual('\0', ((TextBox)form.Controls.Find("tbPassword", true).Single()).PasswordChar);
            }
        }

        [Fact]
        public void LoginControlWithoutAnApplicationNameCanBeMadeReadOnly()
        {
            // Without an application name the provider list stays empty, so no provider is selected.
            using (COSLoginControl login = new COSLoginControl(string.Empty, "repository"))
            {
                login.ReadOnly = true;

                Assert.True(login.ReadOnly);
                Assert.False(login.Controls.Find("cbAuthentication", true).Single().Enabled);
                Assert.Null(login.Culture);
            }
        }

        private static void AssertInsideAndApart(Form form, params string[] names)
        {
            System.Drawing.Rectangle client = form.RectangleToScreen(form.ClientRectangle);
            System.Drawing.Rectangle[] bounds = names.Select(name => form.Controls.Find(name, true).Single())
                .Select(c => { Assert.True(c.Visible, c.Name + " is hidden"); return c.Parent.RectangleToScreen(c.Bounds); }).ToArray();
            for (int i = 0; i < bounds.Length; i++)
            {
                Assert.True(client.Contains(bounds[i]), names[i] + " " + bounds[i] + " lies outside the form " + client);
                for (int j = i + 1; j < bounds.Length; j++)
                {
                    Assert.False(bounds[i].IntersectsWith(bounds[j]), names[i] + " and " + names[j] + " overlap");
                }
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

        [Fact]
        public void CrashDumpWizardStepsFromItsWelcomeToTheContactPage()
        {
            using (CrashDumpWizard wizard = new CrashDumpWizard("Sales Console", System.Diagnostics.Process.GetCurrentProcess().Id,
                ZalneZa.Common.UserInterface.CrashDump.CrashDumpType.Mini, "Crash Dump", "unhandled exception", System.IO.Path.GetTempPath(), "SalesConsole"))
            {
                wizard.Show();
                Application.DoEvents();
                // The welcome page names the program in its description.
                Assert.Contains("Sales Console", wizard.Controls.Find("lblActionDescription", true)[0].Text);

                Button next = AllControls(wizard).OfType<Button>().First(b => b.Text == "Next >");
                next.PerformClick();
                next.PerformClick();
                Application.DoEvents();

                Control address = wizard.Controls.Find("tbAddress", true)[0];
                Control name = wizard.Controls.Find("tbFullname", true)[0];
                Control page = address.Parent;
                Assert.True(address.Width > 100 && page.ClientRectangle.Contains(address.Bounds), address.Bounds + " outside " + page.ClientRectangle);
                Assert.True(page.ClientRectangle.Contains(name.Bounds) && address.Bounds.Bottom <= name.Bounds.Top);
            }
        }

        [Fact]
        public void BusyBoxClosedRightAfterItsStartDoesNotStayOpen()
        {
            var dialogThread = typeof(BusyBox).GetField("m_refThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            for (int i = 0; i < 10; i++)
            {
                BusyBox box = BusyBox.StartWithoutInterruption("Busy", "Working");
                box.CloseBusyBox();
                // The dialog thread ends when its ShowDialog returns, that is when the box has closed.
                Assert.True(((System.Threading.Thread)dialogThread.GetValue(box)).Join(5000), "box " + i + " stayed open");
            }
        }

        [Fact]
        public void ASubmenuBegunOnAnAttachedMenuSendsItsClicksToThatMenusHandler()
        {
            string clicked = null;
            MenuBuilder builder = new MenuBuilder();
            using (ContextMenuStrip menu = builder.CreateMenu(null, null, (sender, e) => clicked = "attached"))
            using (builder.CreateMenu(null, null, (sender, e) => clicked = "other"))
            {
                builder.Attach(menu);
                builder.BeginSubMenu("Sub");
                builder.AddItem("Item", 1, 0).PerformClick();
                Assert.Equal("attached", clicked);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }
    }
}
