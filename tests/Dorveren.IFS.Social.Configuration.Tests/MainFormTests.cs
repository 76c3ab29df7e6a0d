/*
 * Shows the social configuration form on a farm that lacks the collaboration site. A timer closes
 * every other open form, such as the message box that showing the form raises, and records its
 * title. The test then checks that title, the error written to the private output text box, and
 * that the configure button stays disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dorveren.IFS.Social.Configuration.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void TheFormReportsInItsOutputThatTheCollaborationSiteIsNotThere()
        {
            List<string> boxes = new List<string>();
            MainForm form = new MainForm();
            using (var timer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList())
                    {
                        lock (boxes) boxes.Add(box.Text);
                        box.BeginInvoke(new Action(box.Close));
                    }
                };
                // Show runs the form's loading, whose modal box blocks here until the timer closes
                // it.
                form.Show();
            }

            string output = ((TextBox)typeof(MainForm).GetField("txtOutput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text;
            Assert.Contains("Dorveren IFS Social Configuration", boxes);
            Assert.Contains("Error:Dorveren Social Site was not found.", output);
            Assert.False(((Button)typeof(MainForm).GetField("btnConfigure", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled);
            form.Dispose();
        }
    }
}
