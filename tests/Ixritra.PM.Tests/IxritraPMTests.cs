/*
 * Covers several shared services: the web service licence-key check, tracing of failed SQL to a
 * file, the trace settings dialog, provider removal in GenericConnection, the memory trace writer
 * and CircularStream. Tests that depend on trace output call SetupTracing first, which sets
 * tracing up under a lock without saving settings. The dialog test drives a modal Windows Forms
 * dialog from a timer, because ShowDialog does not return until the dialog closes. The trace-file
 * test restores the shared file writer in a finally block because it changes TraceFormat's static
 * settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Ixritra.PM;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.IO;
using Ixritra.PM.Web.Services;
using Xunit;

namespace Ixritra.PM.Tests
{
	public class IxritraPMTests
	{
		/// <summary>
		/// Serializes calls to TraceFormat.SetupTracing across tests.
		/// </summary>
		private static readonly object s_setupLock = new object();

		// Tracing is set up once per process, as a program does; settings are not saved.
		private static void SetupTracing()
		{
			lock (s_setupLock)
			{
				TraceFormat.SetupTracing(false, false, false, "Ixritra.PM.Tests");
			}
		}

		/// <summary>
		/// Sets the static SecurityKeyLocation from inside a subclass of IxritraWebService.
		/// </summary>
		private class LicensedService : IxritraWebService
		{
			public static void SetKeyLocation(string location)
			{
				SecurityKeyLocation = location;
			}
		}

		[Fact]
		public void WebServiceRefusesWhenTheLicenceKeyIsRefused()
		{
			SetupTracing();
			// The constructor's key check reads this location, and here it fails.
			LicensedService.SetKeyLocation(@"HKEY_LOCAL_MACHINE\SOFTWARE\Ixritra\SecurityKey");
			// A web service is created inside a request.
			HttpContext.Current = new HttpContext(
				new HttpRequest("IxritraService.asmx", "http://localhost/IxritraService.asmx", string.Empty),
				new HttpResponse(new StringWriter()));

			// The failed check is reported as a SoapException thrown from the constructor.
			SoapException error = Assert.Throws<SoapException>(() => new LicensedService());
			// Cleared so later code in the process does not see a request.
			HttpContext.Current = null;

			Assert.Contains("Security key check failed.", error.Message);
		}

		[Fact]
		public void FailedGenericCommandIsWrittenToTheTraceFile()
		{
			SetupTracing();
			// A unique temp file per run keeps runs from sharing a trace file.
			string traceFile = Path.Combine(Path.GetTempPath(), "ixritra-trace-" + Guid.NewGuid().ToString("N") + ".log");
			DetailedTraceFileWriter fileWriter = TraceFormat.DetailedTraceListener.FileWriter;
			fileWriter.BaseFileName = traceFile;
			fileWriter.Enabled = true;
			// Verbose level makes sure the failure is written to the file.
			TraceFormat.Level = TraceLevel.Verbose;
			try
			{
				GenericCommand command = new GenericCommand("SELECT name FROM planning", DatabaseType.SqlServer);
				// Any exception type is accepted; the test only needs the command to fail so its
				// trace is written.
				Assert.ThrowsAny<Exception>(() => command.ExecuteNonQuery());

				string trace = File.ReadAllText(traceFile);
				Assert.Contains("The following SQL failed to execute.  SQL=[SELECT name FROM planning]", trace);
				Assert.Contains("GenDatabase", trace);
			}
			finally
			{
				// The writer is disabled and closed before the delete so the file is no longer
				// held open.
				fileWriter.Enabled = false;
				fileWriter.Close();
				File.Delete(traceFile);
			}
		}

		[Fact]
		public void TraceSettingsDialogAppliesTheChosenLevelAndDetails()
		{
			// The dialog TraceFormat's key hook opens, on a listener of its own that saves nothing: the level and an
			// output detail are chosen and confirmed with OK, a timer acting once the dialog shows.
			var listener = new DetailedTraceListener(new TraceSwitch("TraceDialogTest", "Trace dialog test"), false, false, "Ixritra.PM.Tests");
			// The starting value is recorded so the test flips it whatever the default is.
			bool writeClass = listener.WriteClass;
			Exception failure = null;
			using (var dialog = new DetailedTraceDialog(listener))
			using (var timer = new Timer { Interval = 100 })
			{
				// The tick runs on the UI thread inside the dialog's message loop; stopping the
				// timer first makes it act once.
				timer.Tick += (sender, e) =>
				{
					timer.Stop();
					try
					{
						((ComboBox)dialog.Controls.Find("o_traceLevel", true)[0]).SelectedItem = TraceLevel.Verbose.ToString();
						((CheckedListBox)dialog.Controls.Find("o_outputDetailsList", true)[0]).SetItemChecked(7, !writeClass);
						dialog.AcceptButton.PerformClick();
					}
					catch (Exception ex)
					{
						failure = ex;
						dialog.Close();
					}
				};
				timer.Start();
				DialogResult result = dialog.ShowDialog();
				// Checked before the result so a failed control lookup shows instead of a wrong
				// dialog result.
				Assert.Null(failure);
				Assert.Equal(DialogResult.OK, result);
			}
			Assert.Equal(TraceLevel.Verbose, listener.Level);
			Assert.Equal(!writeClass, listener.WriteClass);
		}

		[Fact]
		public void ConnectionStringWithTheProviderLastOpensWithoutIt()
		{
			// The Provider entry stands last, with no semicolon after it.
			GenericConnection connection = new GenericConnection("Data Source=db;Initial Catalog=planning;User ID=pm;Password=secret;Provider=SQLOLEDB");

			// The database type is still taken from the connection string.
			Assert.Equal(DatabaseType.SqlServer, connection.DatabaseType);
			// Lower-casing catches any spelling of the Provider key.
			Assert.DoesNotContain("provider", connection.NativeConnection.ConnectionString.ToLower());
		}

		[Fact]
		public void MemoryTraceBufferShowsTheLinesJustWritten()
		{
			DetailedTraceMemoryWriter writer = new DetailedTraceMemoryWriter();
			writer.Enabled = true;
			writer.WriteLine("Planning loaded.", new DetailedTraceData { Category = "Planning" });

			Assert.Contains("Planning loaded.", writer.GetBufferContents());
		}

		[Fact]
		public void CircularStreamRereadsAndOverwritesItsData()
		{
			// A circular stream over an empty MemoryStream, with 10 as its capacity.
			CircularStream stream = new CircularStream(new MemoryStream(), 10);
			byte[] data = Encoding.ASCII.GetBytes("abcdef");
			stream.Write(data, 0, data.Length);
			byte[] buffer = new byte[10];

			// Read to the end, then go back to the start by Position and read again.
			stream.Position = 0;
			// Six bytes were written, so the read returns 6 even though the buffer holds 10.
			Assert.Equal(6, stream.Read(buffer, 0, buffer.Length));
			stream.Position = 0;
			Assert.Equal(6, stream.Read(buffer, 0, buffer.Length));

			// Overwriting the first bytes keeps the length.
			stream.Seek(0, SeekOrigin.Begin);
			stream.Write(Encoding.ASCII.GetBytes("XY"), 0, 2);
			// Writing inside the existing data does not grow it: the length stays 6.
			Assert.Equal(6, stream.Length);
			stream.Seek(0, SeekOrigin.Begin);
			int read = stream.Read(buffer, 0, buffer.Length);
			// "XY" replaces "ab", so the six bytes read back as "XYcdef".
			Assert.Equal("XYcdef", Encoding.ASCII.GetString(buffer, 0, read));
		}
	}
}
