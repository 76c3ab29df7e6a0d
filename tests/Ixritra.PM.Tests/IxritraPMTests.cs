using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Services.Protocols;
using Ixritra.PM;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Web.Services;
using Xunit;

namespace Ixritra.PM.Tests
{
	public class IxritraPMTests
	{
		private static readonly object s_setupLock = new object();

		// Tracing is set up once per process, as a program does; settings are not saved.
		private static void SetupTracing()
		{
			lock (s_setupLock)
			{
				TraceFormat.SetupTracing(false, false, false, "Ixritra.PM.Tests");
			}
		}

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
			LicensedService.SetKeyLocation(@"HKEY_LOCAL_MACHINE\SOFTWARE\Ixritra\SecurityKey");
			// A web service is created inside a request.
			HttpContext.Current = new HttpContext(
				new HttpRequest("IxritraService.asmx", "http://localhost/IxritraService.asmx", string.Empty),
				new HttpResponse(new StringWriter()));

			SoapException error = Assert.Throws<SoapException>(() => new LicensedService());
			HttpContext.Current = null;

			Assert.Contains("Security key check failed.", error.Message);
		}

		[Fact]
		public void FailedGenericCommandIsWrittenToTheTraceFile()
		{
			SetupTracing();
			string traceFile = Path.Combine(Path.GetTempPath(), "ixritra-trace-" + Guid.NewGuid().ToString("N") + ".log");
			DetailedTraceFileWriter fileWriter = TraceFormat.DetailedTraceListener.FileWriter;
			fileWriter.BaseFileName = traceFile;
			fileWriter.Enabled = true;
			TraceFormat.Level = TraceLevel.Verbose;
			try
			{
				GenericCommand command = new GenericCommand("SELECT name FROM planning", DatabaseType.SqlServer);
				Assert.ThrowsAny<Exception>(() => command.ExecuteNonQuery());

				string trace = File.ReadAllText(traceFile);
				Assert.Contains("The following SQL failed to execute.  SQL=[SELECT name FROM planning]", trace);
				Assert.Contains("GenDatabase", trace);
			}
			finally
			{
				fileWriter.Enabled = false;
				fileWriter.Close();
				File.Delete(traceFile);
			}
		}
	}
}
