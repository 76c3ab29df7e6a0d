/*
 * Saves and reloads metadata objects that need no repository. A visualization manifest goes
 * through Save and Load, data source settings go through Serialize and Deserialize, and an image
 * type is detected from a stream's bytes. Each round trip builds a fresh instance and compares its
 * properties after reading.
 */
using System;
using System.IO;
using System.Text;
using ZalneZa.Repository.Metadata.Objects;
using Xunit;

namespace ZalneZa.Repository.Core.Tests
{
    /// <summary>
    /// Pieces of the metadata object model (060) that work without a repository.
    /// </summary>
    public class MetadataObjectsTests
    {
        [Fact]
        public void AVisualizationManifestBuiltWithoutANameIsSavedAndReadBack()
        {
            var manifest = new ProjectVisualizationObjectManifest { Version = new Version(1, 2), Author = "Ann", JavaScriptEntryPoint = "chart.js" };

            var loaded = new ProjectVisualizationObjectManifest();
            // Save's output is fed directly into Load on a new manifest; both manifest tests pass
            // false as Load's second argument.
            loaded.Load(manifest.Save(), false);

            Assert.Null(loaded.Name);
            Assert.Equal(new Version(1, 2), loaded.Version);
            Assert.Equal("chart.js", loaded.JavaScriptEntryPoint);
        }

        [Fact]
        public void AManifestNameChangedAgainInTheSameCultureIsReadAndSavedWithTheNewText()
        {
            var manifest = new ProjectVisualizationObjectManifest { Name = "Chart", Version = new Version(1, 0), Author = "Ann", JavaScriptEntryPoint = "chart.js" };
            // Name is set a second time before saving, so the test checks that the replacement
            // text, not the first one, is both kept and saved.
            manifest.Name = "Bar chart";

            var loaded = new ProjectVisualizationObjectManifest();
            loaded.Load(manifest.Save(), false);

            Assert.Equal("Bar chart", manifest.Name);
            Assert.Equal("Bar chart", loaded.Name);
        }

        [Fact]
        public void DataSourceSettingsKeepTheCommandTimeoutAndAFractionalRecoveryInterval()
        {
            var settings = new ProjectDataSourceSettingsBase { ServerName = "olap1", CommandTimeOut = 90, ConnectionRecoveryInterval = TimeSpan.FromSeconds(1.5) };

            var loaded = new ProjectDataSourceSettingsBase();
            // Deserialize reports success through its return value, so the assert also catches a
            // parse that failed without throwing.
            Assert.True(loaded.Deserialize(settings.Serialize()));

            Assert.Equal(90, loaded.CommandTimeOut);
            // A value of 1.5 seconds checks that sub-second precision of the interval survives the
            // serialized form.
            Assert.Equal(TimeSpan.FromSeconds(1.5), loaded.ConnectionRecoveryInterval);
        }

        [Fact]
        public void AnSvgImageIsRecognizedFromItsStream()
        {
            var svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"10\" height=\"10\"><rect width=\"10\" height=\"10\" fill=\"red\"/></svg>";
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(svg)))
            {
                // Only the stream's content is given, with no file name, so the type must be
                // detected from the data.
                Assert.Equal(ProjectSharedMediaImageType.Svg, ProjectSharedMediaHelper.FromFileData(stream));
            }
        }
    }
}
