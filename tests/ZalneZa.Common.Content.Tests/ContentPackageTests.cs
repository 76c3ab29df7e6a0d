/*
 * Tests for saving and loading application packages and the content packages they reference. Each
 * test instance works in its own temporary folder, created in the constructor and deleted
 * recursively in Dispose, because xUnit builds a new instance for every test. The helpers build a
 * "sales" application, save one Olap content package, register its path and save the application,
 * optionally signed with a content identity. The tests check the round trip and then how loading
 * refuses wrong types, missing or newer manifests, corrupted bytes, tampered signatures, and
 * expired or foreign identity files.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace ZalneZa.Common.Content.Tests
{
    public class ContentPackageTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so tests running in parallel never
        /// share a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));

        public ContentPackageTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes every file the test wrote, including any package it
            // left behind.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// This helper hides System.IO.File inside the class, which is why file reads and writes
        /// below use the full name.
        /// </summary>
        private string File(string name)
        {
            return Path.Combine(_folder, name);
        }

        private static ApplicationPackage NewApplication(ContentPackageFactory factory)
        {
            var application = new ApplicationPackage(factory);
            application.Descriptor.UniqueName = "sales";
            application.Descriptor.Caption = "Sales";
            application.Descriptor.Version = new Version(2, 1);
            return application;
        }

        /// <summary>
        /// A null identity leaves the application unsigned. The content package is saved to disk
        /// before its path is added, and the application is saved last.
        /// </summary>
        private string SaveApplicationWithOlapContent(ContentIdentity identity = null)
        {
            var factory = new ContentPackageFactory();
            var application = NewApplication(factory);
            application.Identity = identity;
            factory.CreatePackage(application, ContentPackageType.Olap).Save(File("cube.app_olap"));
            application.Packages.Add(ContentPackageType.Olap, File("cube.app_olap"));
            application.Save(File("sales.biapplication"));
            return File("sales.biapplication");
        }

        [Fact]
        public void PackageWithItsManifestIsCreatedSavedAndLoadedAgain()
        {
            var path = SaveApplicationWithOlapContent();

            var loaded = new ApplicationPackage();
            loaded.Load(path);

            Assert.Equal("sales", loaded.Descriptor.UniqueName);
            Assert.Equal("Sales", loaded.Descriptor.Caption);
            Assert.Equal(new Version(2, 1), loaded.Descriptor.Version);
            // Type is never set in NewApplication, yet the loaded package reports Full.
            Assert.Equal(ApplicationPackageType.Full, loaded.Descriptor.Type);
            Assert.Null(loaded.Identity);
            Assert.Equal(1, loaded.Packages.Count);
            Assert.Equal(ContentPackageType.Olap, loaded.Packages[ContentPackageType.Olap].Type);
            // No entries are added to the Olap package, so it loads with none.
            Assert.Empty(loaded.Packages[ContentPackageType.Olap].Entries);
        }

        [Fact]
        public void ContentPackageWhoseManifestDoesNotMatchIsRefused()
        {
            var factory = new ContentPackageFactory();
            var application = NewApplication(factory);
            factory.CreatePackage(application, ContentPackageType.Olap).Save(File("cube.app_olap"));

            // The file holds an Olap manifest, so opening it as a Repository package is refused
            // with a message containing "is expected".
            var wrongType = Assert.Throws<PackageException>(() => factory.CreatePackage(application, ContentPackageType.Repository).Load(File("cube.app_olap")));
            Assert.Contains("is expected", wrongType.Message);

            // A zip with no manifest entry is refused as a format error rather than a manifest
            // error.
            WriteZip(File("plain.zip"), "readme.txt", "no manifest");
            Assert.Throws<PackageFormatException>(() => factory.CreatePackage(application, ContentPackageType.Olap).Load(File("plain.zip")));

            // The handwritten manifest is valid apart from its Version of 2, so the load fails
            // only on the version check.
            WriteZip(File("newer.app_olap"), "##Descriptor.xml",
                "<ContentPackageManifest><Version>2</Version><Type>" + ContentPackageType.Olap.Identity + "</Type><ContentType>Full</ContentType></ContentPackageManifest>");
            var tooNew = Assert.Throws<PackageException>(() => factory.CreatePackage(application, ContentPackageType.Olap).Load(File("newer.app_olap")));
            Assert.Contains("too new", tooNew.Message);
        }

        [Fact]
        public void ApplicationPackageWithoutDescriptorOrPackagesIsNotSaved()
        {
            var application = NewApplication(new ContentPackageFactory());
            // With no content packages added, saving fails as a format error.
            Assert.Throws<PackageFormatException>(() => application.Save(File("empty.biapplication")));

            application.Descriptor.Caption = null;
            // The application still has no packages here but now fails with a manifest error, so
            // the descriptor is checked before the package list.
            Assert.Throws<PackageManifestException>(() => application.Save(File("nameless.biapplication")));
        }

        [Fact]
        public void CorruptedOrForeignApplicationPackageIsRefused()
        {
            var path = SaveApplicationWithOlapContent();

            // A content package file is not an application package and is refused as a format
            // error.
            Assert.Throws<PackageFormatException>(() => new ApplicationPackage().Load(File("cube.app_olap")));

            var bytes = System.IO.File.ReadAllBytes(path);
            // The gzip manifest follows the header (string, version) and the three structure records.
            var manifestStart = 1 + Encoding.Unicode.GetByteCount("ZalneZaApplicationPackage") + 4 + 4 + 3 * 12;
            // The offset is 1 + 50 (25 UTF-16 characters) + 4 + 4 + 36 = 95, so byte 115, twenty
            // bytes into the manifest, has all its bits inverted by the XOR with 0xFF.
            bytes[manifestStart + 20] ^= 0xFF;
            System.IO.File.WriteAllBytes(path, bytes);
            Assert.Throws<PackageManifestException>(() => new ApplicationPackage().Load(path));
        }

        [Fact]
        public void SignedPackageIsVerifiedOnLoadAndATamperedOneRefused()
        {
            // The identity is saved and loaded again, so the package is signed with an identity
            // that has been through its file format.
            var identity = ContentIdentity.Create("sales-content", "Sales Ltd");
            identity.Save(File("sales.cid"));
            var saved = new ContentIdentity();
            saved.Load(File("sales.cid"));
            var path = SaveApplicationWithOlapContent(saved);

            var loaded = new ApplicationPackage();
            loaded.Load(path);
            Assert.Equal("sales-content", loaded.Identity.Identity);
            Assert.Equal("Sales Ltd", loaded.Identity.Issuer);

            var bytes = System.IO.File.ReadAllBytes(path);
            // Inverting the last byte leaves the package readable but breaks its signature check.
            bytes[bytes.Length - 1] ^= 0xFF;
            System.IO.File.WriteAllBytes(path, bytes);
            var tampered = Assert.Throws<ContentIdentityVerificationException>(() => new ApplicationPackage().Load(path));
            Assert.Contains("tampered", tampered.Message);
        }

        [Fact]
        public void ExpiredOrForeignContentIdentityIsRefused()
        {
            var application = NewApplication(new ContentPackageFactory());
            // An identity that expired a day ago is refused when saving, before any package is
            // loaded.
            application.Identity = ContentIdentity.Create("sales-content", "Sales Ltd", DateTime.UtcNow.AddDays(-1));
            var expired = Assert.Throws<ContentIdentityException>(() => application.Save(File("expired.biapplication")));
            Assert.Contains("expired", expired.Message);

            System.IO.File.WriteAllText(File("other.cid"), "not an identity");
            var foreign = Assert.Throws<ContentIdentityException>(() => new ContentIdentity().Load(File("other.cid")));
            Assert.Contains("Invalid header", foreign.Message);

            // The right header string in UTF-16 is followed by version 2, so only the version
            // check refuses the file.
            using (var writer = new BinaryWriter(System.IO.File.Create(File("newer.cid")), Encoding.Unicode))
            {
                writer.Write("ZalneZaContentIdentity");
                writer.Write(2);
            }
            var newer = Assert.Throws<ContentIdentityException>(() => new ContentIdentity().Load(File("newer.cid")));
            Assert.Contains("too new", newer.Message);
        }

        /// <summary>
        /// Entries are written as UTF-16 text. The writer is disposed before the archive, so the
        /// entry is flushed before the zip is closed.
        /// </summary>
        private static void WriteZip(string path, string entryName, string text)
        {
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open(), Encoding.Unicode))
            {
                writer.Write(text);
            }
        }
    }
}
