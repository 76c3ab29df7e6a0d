using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace SolviTix.Repository.FsSsoProvider.Tests
{
    /// <summary>
    /// The provider's user interface as the repository's administration loads it: by its file name, through
    /// ISsoProviderUi, with the host's log, cryptography, messages and help.
    /// </summary>
    public class FsSsoProviderUiTests
    {
        /// <summary>Plays the administration host's part: records the messages the provider shows.</summary>
        private class Host : ISsoProviderLog, ISsoCryptography, ISsoProviderMessage, ISsoProviderHelp
        {
            public readonly List<Tuple<string, string[]>> Errors = new List<Tuple<string, string[]>>();
            public void LogCritical(int id, Exception e) { }
            public void LogError(int id, Exception e) { }
            public void LogCritical(int id, string message) { }
            public void LogError(int id, string message) { }
            public void LogWarning(int id, string message) { }
            public void LogInfo(int id, string message) { }
            public void LogDebug(int id, string message) { }
            public string Encrypt(string plainText) { return plainText; }
            public string Decrypt(string cryptedText) { return cryptedText; }
            public void ShowInfo(string message) { }
            public void ShowInfo(string message, string[] details) { }
            public void ShowWarning(string message) { }
            public void ShowWarning(string message, string[] details) { }
            public void ShowError(string message) { Errors.Add(Tuple.Create(message, new string[0])); }
            public void ShowError(string message, string[] details) { Errors.Add(Tuple.Create(message, details)); }
            public void ShowHelpTopic(string helpTopic) { }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TheSettingsTestAgainstAnAbsentFederationServerIsReportedAsFailed()
        {
            Assembly plugin = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(FsSsoProviderUiTests).Assembly.Location), SsoDefinition.DorverenFsSsoProvider));
            var ui = (ISsoProviderUi)Activator.CreateInstance(plugin.GetTypes().Single(t => !t.IsAbstract && typeof(ISsoProviderUi).IsAssignableFrom(t)), true);
            var host = new Host();
            ui.Logger = host;
            ui.Cryptography = host;
            ui.Messages = host;
            ui.Help = host;
            Assert.True(ui.Configure(string.Empty));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string server = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/ifs";
            listener.Stop();

            bool shown = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                shown = true;
                Find<TextBox>(dialog, "textServer").Text = server;
                Find<TextBox>(dialog, "textUser").Text = "admin";
                Find<TextBox>(dialog, "textPassword").Text = "secret";
                Find<Button>(dialog, "buttonTest").PerformClick();
                dialog.DialogResult = DialogResult.Cancel;
            };
            timer.Start();

            Assert.False(ui.ShowSettingsDialog());

            Assert.True(shown);
            Tuple<string, string[]> error = host.Errors.Single();
            Assert.Equal("Test failed.", error.Item1);
            Assert.Equal("The configuration service of the federation server '" + server + "' cannot be reached.", error.Item2[0]);
            Assert.True(error.Item2.Length > 1);
        }
    }
}
