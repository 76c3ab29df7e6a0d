/*
 * Starts the command-line tool under Mono as a child process and checks its exit code, its
 * standard error and, for the wizard, the layout of its windows. Run executes modes that end by
 * themselves inside a fresh temporary folder and waits for the exit. The wizard test instead waits
 * briefly, takes the X window tree from xwininfo while the dialog is still open, kills the
 * process, and then checks the authentication choices. Indent and Geometry read that tree's lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace EvroLix.WebExpert.Tests
{
    /// <summary>Runs EvroLix.WebExpert.exe as the README starts it, in an empty folder (no IIS here).</summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Returns the exit code and gives back both captured streams; the temporary working folder
        /// is deleted whether the run succeeds or fails.
        /// </summary>
        private static int Run(string arguments, out string output, out string error)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(CommandLineTests).Assembly.Location), "EvroLix.WebExpert.exe");
            string folder = Path.Combine(Path.GetTempPath(), "webexpert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
                {
                    WorkingDirectory = folder,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // MONO_IOMAP=all makes Mono resolve file paths without regard to case and with
                // backslashes.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process process = Process.Start(start))
                {
                    // Standard error is drained asynchronously while standard output is read, so
                    // neither pipe can fill up and block the child.
                    var stderr = process.StandardError.ReadToEndAsync();
                    output = process.StandardOutput.ReadToEnd();
                    // A one-minute bound keeps a hung tool from stalling the test run.
                    Assert.True(process.WaitForExit(60000), "the tool did not end within a minute");
                    error = stderr.Result;
                    return process.ExitCode;
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AutomaticModeEndsOnTheMissingWebServerAndItsAnalysis()
        {
            string output, error;
            int code = Run("ConfigMode=Auto", out output, out error);

            Assert.Equal(1, code);
            // The automatic set-up stops where no IIS web site is found ...
            Assert.Contains("IIS has no web site.", error);
            // ... and the environment analysis that follows reports IIS 7's administration assembly as absent,
            // in 174's words (its Strings), not by the message's ID.
            Assert.Contains("MicrosoftWebManagementAssemblyNotFoundException", error);
            Assert.Contains(@"The IIS 7 administration assembly (InetSrv\Microsoft.Web.Administration.dll) was not found.", error);
        }

        [Fact]
        public void WizardOpens()
        {
            // Mono reports this kernel (6.x) as Windows 6, so the wizard checks IIS 7's components under the
            // InetStp key; Mono's machine registry here holds that key without them.
            string registry = Path.Combine(Path.GetTempPath(), "webexpert-registry-" + Guid.NewGuid().ToString("N"));
            // Builds Mono's file-based registry layout with the components key present but empty.
            Directory.CreateDirectory(Path.Combine(registry, "LocalMachine", "software", "microsoft", "inetstp", "components"));
            string exe = Path.Combine(Path.GetDirectoryName(typeof(CommandLineTests).Assembly.Location), "EvroLix.WebExpert.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" ConfigMode=Wizard")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            try
            {
                using (Process process = Process.Start(start))
                {
                    var stderr = process.StandardError.ReadToEndAsync();
                    // The wizard is a dialog: the tool runs until the user closes it.
                    bool ended = process.WaitForExit(15000);
                    // The window tree is taken only while the process still runs, since its
                    // windows are gone once it has exited.
                    string[] windows = ended ? new string[0] : WindowTree();
                    if (!ended)
                        process.Kill();
                    // Waiting after Kill ensures the process is gone before the registry folder it
                    // reads is deleted.
                    process.WaitForExit();
                    // If the tool ended on its own, its standard error becomes the failure
                    // message.
                    Assert.False(ended, stderr.Result);
                    // The authentication page's four choices lie apart and inside the page (each window by its text,
                    // placed within its parent, as Mono's X windows show them).
                    List<Rectangle> choices = new List<Rectangle>();
                    foreach (string text in new[] { "Anonymous authentication", "Windows authentication", "Dorveren SSO", "Dorveren Federation Services" })
                    {
                        // Each xwininfo line names its window in quotes followed by a colon, so
                        // this finds the window titled with the choice's text.
                        int line = Array.FindIndex(windows, l => l.Contains("\"" + text + "\":"));
                        Assert.True(line >= 0, text + " is not shown");
                        int page = line;
                        // Walks upward to the nearest line with a smaller indent, which is the
                        // parent in xwininfo's tree; for example, a choice indented 12 spaces
                        // stops at the first line above it indented fewer than 12.
                        while (Indent(windows[--page]) >= Indent(windows[line])) { }
                        Rectangle choice = Geometry(windows[line]);
                        // A child's offsets are relative to its parent, so the parent's rectangle
                        // is placed at the origin before the containment check.
                        Assert.True(new Rectangle(Point.Empty, Geometry(windows[page]).Size).Contains(choice), text + " lies outside the page");
                        // Each choice is checked against every choice found before it, so all four
                        // must be pairwise apart.
                        Assert.DoesNotContain(choices, other => other.IntersectsWith(choice));
                        choices.Add(choice);
                    }
                }
            }
            finally
            {
                Directory.Delete(registry, true);
            }
        }

        /// <summary>
        /// Lists every window under the root, one per line, indented by depth and carrying its
        /// geometry.
        /// </summary>
        private static string[] WindowTree()
        {
            ProcessStartInfo start = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string tree = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return tree.Split('\n');
            }
        }

        private static int Indent(string line)
        {
            // The count of leading whitespace characters, which gives a line's depth in the tree.
            return line.Length - line.TrimStart().Length;
        }

        private static Rectangle Geometry(string line)
        {
            // Reads xwininfo's "WxH+X+Y" geometry; for example " 200x20+10+40" gives a rectangle
            // at (10, 40) that is 200 wide and 20 high, and the offsets may be negative.
            Match match = Regex.Match(line, @"\s(\d+)x(\d+)\+(-?\d+)\+(-?\d+)");
            return new Rectangle(int.Parse(match.Groups[3].Value), int.Parse(match.Groups[4].Value), int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
        }

        [Fact]
        public void UnknownConfigModeShowsTheSupportedParameters()
        {
            string output, error;
            int code = Run("ConfigMode=Bogus", out output, out error);

            Assert.Equal(1, code);
            Assert.Contains("The command line parameters are not valid.", error);
        }
    }
}
