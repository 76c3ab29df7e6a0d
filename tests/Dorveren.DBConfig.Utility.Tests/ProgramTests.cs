/*
 * Runs the database-configuration utility's entry point and its script runner against a SQL Server
 * address the tests treat as unreachable, checking exit codes, return values and the texts of the
 * message boxes shown. Those boxes are modal and block the call under test. So a WinForms timer,
 * started before the call, ticks inside their message loop and closes every open form, recording
 * its title and text in a shared list. The small Cast extension turns the non-generic
 * FormCollection into a typed sequence for that loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dorveren.DBConfig.Utility.Tests
{
    public class ProgramTests
    {
        /// <summary>Runs the program's Main (under Xvfb) and answers each message box it shows with OK, keeping their texts.</summary>
        private static int RunMain(List<string> messages, params string[] args)
        {
            // A WinForms timer ticks in the message boxes' own loop on this thread (a threading timer's scheduler thread
            // can hang Mono's shutdown).
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) => CloseMessageBoxes(messages);
                timer.Start();
                // The entry point takes a string[] args, so the array is wrapped as the single
                // element of the parameter array. The int cast expects Main to return int. The
                // call blocks until Main ends, while the timer keeps closing its boxes.
                return (int)typeof(DBScriptManager).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
        }

        private static void CloseMessageBoxes(List<string> messages)
        {
            // Copies the open forms first, so later closes cannot change the collection while it
            // is being enumerated. Cast here takes no type argument, so it is the extension at the
            // bottom of this file.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
            {
                // Reads the box's private text field by reflection. When the form lacks that
                // field, text is null and the entry is just the title followed by a colon and a
                // space.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                // Every open form is recorded, not only message boxes, so tests check with
                // Contains rather than against an exact list.
                lock (messages) messages.Add(form.Text + ": " + text?.GetValue(form));
                // The close is posted rather than run, so it happens after this tick returns. A
                // form still open at the next tick is recorded again.
                form.BeginInvoke(new Action(form.Close));
            }
        }

        [Fact]
        public void TestEndsWithTheServersErrorAndExitCodeOneWhenSqlServerIsNotReachable()
        {
            List<string> messages = new List<string>();

            // 'localhost,1' is SQL Server's host-and-port form and is the address this test
            // expects to be unreachable.
            int exitCode = RunMain(messages, "test", "DorverenTestDb", "localhost,1");

            Assert.Equal(1, exitCode);
            // Only the box title is checked, because the text after the colon is whatever error
            // the connection reported.
            Assert.Contains(messages, m => m.StartsWith("Dorveren Workspace Installation Wizard: "));
        }

        [Fact]
        public void ScriptsWhoseConfigurationXmlIsMissingAreReportedAsFailed()
        {
            List<string> messages = new List<string>();
            // A unique temp folder with an empty dbscripts subfolder, so the configuration XML the
            // runner looks for is absent.
            string extractLocation = Path.Combine(Path.GetTempPath(), "dbconfig-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(extractLocation, "dbscripts"));
            try
            {
                bool failureInDbUpgarde;
                bool returnValue;
                // Same timer pattern as RunMain, written inline because RunScripts is called
                // directly rather than through Main.
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => CloseMessageBoxes(messages);
                    timer.Start();
                    returnValue = new DBUtils().RunScripts("DorverenTestDb", "localhost,1", extractLocation, true, false, out failureInDbUpgarde);
                }

                Assert.False(returnValue);
                Assert.Contains(messages, m => m.Contains("Could not find the configuration xml file"));
            }
            finally
            {
                // Deletes the folder and everything in it whether or not the assertions passed.
                Directory.Delete(extractLocation, true);
            }
        }
    }

    /// <summary>
    /// Gives FormCollection a Cast with no type argument, so it does not clash with LINQ's
    /// Cast&lt;T&gt;, which this file does not import.
    /// </summary>
    internal static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms) yield return form;
        }
    }
}
