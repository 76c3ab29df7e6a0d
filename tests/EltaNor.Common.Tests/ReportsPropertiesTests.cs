/*
 * Checks the per-report properties kept in the local folder of the plain reports, a folder that
 * ReportsProperties finds through the application's registry key under the current user. Each test
 * instance uses a random ShortVersion, which makes its key unique. The constructor and Dispose
 * both drop the shared static instance, so no test sees another's, and Dispose also deletes the
 * key and the folder. CreateReportsPropertiesInstance is called only after the registry value is
 * written.
 */
using System;
using System.IO;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.Plain;
using Microsoft.Win32;
using QuateTo.Tools;
using Xunit;

namespace EltaNor.Common.Tests
{
    public class ReportsPropertiesTests : IDisposable
    {
        // The application whose registry key holds the local folder of the plain reports.
        private sealed class AppInfo : IApplicationInfo
        {
            public string RegistryRoot { get; set; }
            public string ShortVersion { get; set; }
            public ApplicationType Type { get { return ApplicationType.Desktop; } }
            public Version Version { get { return new Version(1, 0); } }
            public JavaVersionDescriptor PreferredJavaVersion { get { return null; } }
            /// <summary>
            /// Both version strings repeat ShortVersion, the unique part of the key.
            /// </summary>
            public string VersionWithSR { get { return ShortVersion; } }
            public string LongVersion { get { return ShortVersion; } }
            public string Path { get { return null; } }
            public string DWRootPath { get { return null; } }
            public string Company { get { return null; } }
            public string CompanyWeb { get { return null; } }
            public string CompanyEmail { get { return null; } }
            public string Name { get { return null; } }
            public string LongName { get { return null; } }
            public string Category { get { return null; } }
            public string Description { get { return null; } }
            public string Copyright { get { return null; } }
            public string ShortCopyright { get { return null; } }
        }

        /// <summary>
        /// ShortVersion is appended after the trailing dash, giving a key such as
        /// Software\EltaNorReportsPropertiesTests- followed by 32 hex digits.
        /// </summary>
        private readonly string _root = "Software\\EltaNorReportsPropertiesTests-";
        private readonly AppInfo _app = new AppInfo { ShortVersion = Guid.NewGuid().ToString("N") };
        private readonly string _folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eltanor-plain-" + Guid.NewGuid().ToString("N"));

        public ReportsPropertiesTests()
        {
            _app.RegistryRoot = _root;
            // The instance is static, so one left over by an earlier test is dropped before this
            // test creates its own.
            ReportsProperties.DropReportsPropertiesInstance();
        }

        public void Dispose()
        {
            ReportsProperties.DropReportsPropertiesInstance();
            // Passing false keeps the delete from throwing when the test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(_root + _app.ShortVersion, false);
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void ReportPropertyOfAUserWithoutLocalFolderIsAbsent()
        {
            // No LocalFolder value is written here, and the lookup below gives null.
            ReportsProperties.CreateReportsPropertiesInstance(_app);

            Assert.Null(ReportsProperties.GetReportsProperties.GetReportProperty("Sales\\Q1.rep"));
        }

        [Fact]
        public void RemovedReportPropertyStaysRemovedAfterAnotherIsSet()
        {
            Directory.CreateDirectory(_folder);
            // The local folder is read from the LocalFolder value of the General key under axlc in
            // the application's key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_root + _app.ShortVersion + "\\axlc\\General"))
                key.SetValue("LocalFolder", _folder);
            ReportsProperties.CreateReportsPropertiesInstance(_app);
            ReportsProperties properties = ReportsProperties.GetReportsProperties;

            properties.SetReportProperty(_folder + "\\Q1.rep", "First quarter", WritebackMode.Default, new DateTime(2024, 1, 1));
            // The removal comes between two sets, so the test shows that writing Q2 does not bring
            // Q1 back.
            properties.RemoveReportProperty(_folder + "\\Q1.rep");
            properties.SetReportProperty(_folder + "\\Q2.rep", "Second quarter", WritebackMode.Default, new DateTime(2024, 4, 1));

            Assert.Null(properties.GetReportProperty(_folder + "\\Q1.rep"));
            Assert.Equal("Second quarter", properties.GetReportProperty(_folder + "\\Q2.rep").Description);
        }
    }
}
