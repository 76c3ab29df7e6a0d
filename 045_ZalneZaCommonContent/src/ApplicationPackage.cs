/*
 * Reads and writes a single-file application package. The file holds a Unicode header string and a
 * format version, then a table of section descriptors, then an identity block, then a
 * GZip-compressed UTF-16 XML manifest, and last the content packages' binary data. Load resets all
 * state and checks each section in turn, wrapping any failure that is not a CommonException in an
 * exception for that section. Save writes the section table and the identity twice: first as
 * placeholders while offsets are still unknown, then again once every section's start and size
 * have been recorded.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content
{
  public sealed class ApplicationPackage
  {
    public const string FileExtension = "biapplication";

    private const int PackageVersion = 1;
    private const int ManifestVersion = 1;
    private const string Header = "ZalneZaApplicationPackage";
    private const string Manifest = "ApplicationPackageManifest";

    public ApplicationPackage() : this(new ContentPackageFactory())
    {
    }

    /// <summary>
    /// Structures starts with the identity and manifest entries seeded by PackageStructures, and
    /// Version starts at the current format version.
    /// </summary>
    public ApplicationPackage(ContentPackageFactory factory)
    {
      ArgumentValidator.IsNotNull("factory", factory);

      Factory = factory;
      Descriptor = new ApplicationPackageDescriptor();
      Packages = new ContentPackages(this);
      Version = PackageVersion;
      Structures = new PackageStructures();
    }

    public ContentIdentity Identity { get; set; }
    public ApplicationPackageDescriptor Descriptor { get; private set; }
    public ContentPackages Packages { get; private set; }

    public void Load(string filePath)
    {
      ArgumentValidator.IsNotNullOrEmpty("filePath", filePath);

      try
      {
        // FileMode.Open needs an existing file; a missing file ends up wrapped as a
        // PackageException, while CommonExceptions pass through unchanged.
        using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
          LoadInternal(stream);
        }
      }
      catch (CommonException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new PackageException(GetType(), LogId.PackageDeserialization, ex, "Failed to read application package.");
      }
    }

    public void Load(Stream stream)
    {
      ArgumentValidator.IsNotNull("stream", stream);
      // Only reading is checked here, but LoadInternal also reads stream.Length and builds
      // sub-streams at absolute offsets.
      ArgumentValidator.IsTrue("stream", stream.CanRead, "The stream must support reading.");

      try
      {
        LoadInternal(stream);
      }
      catch (CommonException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new PackageException(GetType(), LogId.PackageDeserialization, ex, "Failed to read application package.");
      }
    }

    public void Save(string filePath)
    {
      ArgumentValidator.IsNotNullOrEmpty("filePath", filePath);

      try
      {
        // FileMode.Create truncates an existing file. Read access is needed because SaveInternal
        // hands a sub-stream over bytes it has already written to WriteIdentity.
        using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
        {
          SaveInternal(stream);
        }
      }
      catch (CommonException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new PackageException(GetType(), LogId.PackageSerialization, ex, "Failed to save application package.");
      }
    }

    public void Save(Stream stream)
    {
      ArgumentValidator.IsNotNull("stream", stream);
      // Writing alone is not enough: SaveInternal seeks back to rewrite the section table and
      // re-reads written bytes through a sub-stream.
      ArgumentValidator.IsTrue("stream", stream.CanRead && stream.CanWrite, "The stream must support both reading and writing.");

      try
      {
        SaveInternal(stream);
      }
      catch (CommonException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new PackageException(GetType(), LogId.PackageSerialization, ex, "Failed to save application package.");
      }
    }

    /// <summary>
    /// After a load this holds the version read from the file; Save still always writes
    /// PackageVersion.
    /// </summary>
    internal int Version { get; private set; }
    internal ContentPackageFactory Factory { get; private set; }
    internal PackageStructures Structures { get; private set; }

    private void LoadInternal(Stream stream)
    {
      // RemoveAll also drops the seeded identity and manifest entries, so after loading the table
      // holds exactly what the file lists, and a file missing either entry fails below.
      Structures.RemoveAll();
      Identity = null;
      Descriptor = new ApplicationPackageDescriptor();
      Packages = new ContentPackages(this);

      // leaveOpen is true so disposing the reader leaves the caller's stream open; the Unicode
      // encoding matches the writer used by Save.
      using (var binaryReader = new BinaryReader(stream, Encoding.Unicode, true))
      {
        try
        {
          string header = binaryReader.ReadString();
          if (header != Header)
          {
            throw new PackageFormatException(GetType(), "This is not an application package. Invalid header.");
          }

          Version = binaryReader.ReadInt32();
          // A zero or negative version counts as a bad header. A newer version gets its own
          // exception, and older or equal versions are accepted.
          if (Version <= 0)
          {
            throw new PackageFormatException(GetType(), "This is not an application package. Invalid header.");
          }
          if (Version > PackageVersion)
          {
            throw PackageVersionException.TooNew(GetType(), Version, PackageVersion);
          }
        }
        catch (CommonException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new PackageFormatException(GetType(), ex, "This is not an application package. Invalid header.");
        }

        try
        {
          // Unlike the other steps, every failure here, CommonException included, is rethrown as a
          // format exception.
          Structures.Load(binaryReader);
        }
        catch (Exception ex)
        {
          throw new PackageFormatException(GetType(), ex, "Application package is corrupted. Invalid structure.");
        }

        try
        {
          var identityStructure = Structures[PackageStructures.IdentityStructureId];

          if (identityStructure == null)
          {
            throw new PackageFormatException(GetType(), "Application package is corrupted. No identity.");
          }

          // A size of zero means the package was saved with no identity, and Identity then stays
          // null.
          if (identityStructure.Size > 0)
          {
            // The verified range runs from the end of the identity block to the end of the stream.
            // For example, StartOffset 100, Size 40 and Length 1000 give offset 140 and length
            // 860. Because Save writes the manifest directly after the identity, this is the same
            // range Save passes to WriteIdentity.
            using (var subStream = new SubStream(stream, identityStructure.StartOffset + identityStructure.Size, stream.Length - identityStructure.StartOffset - identityStructure.Size))
            {
              Identity = ContentIdentity.VerifyIdentity(binaryReader, identityStructure, subStream);
            }
          }
        }
        catch (CommonException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new PackageFormatException(GetType(), ex, "This is not an application package. Invalid structure.");
        }

        try
        {
          var manifestStructure = Structures[PackageStructures.ManifestStructureId];

          // The manifest must exist and be non-empty, because there is nothing to load without it.
          if (manifestStructure == null || manifestStructure.Size == 0)
          {
            throw new PackageFormatException(GetType(), "Application package is corrupted. No manifest.");
          }

          string text;
          // The manifest is located by its recorded offset and size, not by the reader's current
          // position.
          using (var subStream = new SubStream(stream, manifestStructure.StartOffset, manifestStructure.Size))
          {
            using (var decompressionStream = new GZipStream(subStream, CompressionMode.Decompress))
            {
              using (var memoryStream = new MemoryStream())
              {
                decompressionStream.CopyTo(memoryStream);
                // The bytes are decoded as UTF-16 to match Encoding.Unicode in SaveInternal.
                text = Encoding.Unicode.GetString(memoryStream.ToArray());
              }
            }
          }

          if (string.IsNullOrWhiteSpace(text))
          {
            throw new PackageManifestException(GetType(), "Manifest is empty.");
          }

          {
            var loader = new XmlLoader(text, true);

            // Manifests with a higher custom version are rejected; equal or lower versions are
            // read.
            if (loader.CustomVersion > ManifestVersion)
            {
              throw new PackageManifestException(GetType(), "Manifest version {0} is too new. Expected version {1} or older.", loader.CustomVersion, ManifestVersion);
            }

            // Descriptor and packages read from the same loader, in the same order that
            // SaveInternal writes them.
            Descriptor.Load(loader);
            Packages.Load(loader);
          }
        }
        catch(CommonException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new PackageManifestException(GetType(), ex, "Application package manifest is corrupted.");
        }

        try
        {
          // The content packages now read their binary data through the shared reader; failures
          // other than CommonException are reported as corrupted content.
          Packages.Load(binaryReader);
        }
        catch (CommonException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new PackageContentException(GetType(), ex, "Application package content is corrupted.");
        }
      }
    }

    private void SaveInternal(Stream stream)
    {
      try
      {
        using (var binaryWriter = new BinaryWriter(stream, Encoding.Unicode, true))
        {
          binaryWriter.Write(Header);
          binaryWriter.Write(PackageVersion);

          // This first pass writes the table without validity checks, just to reserve its space.
          // It is 4 bytes for the count plus 12 per entry, so two entries take 28 bytes. The
          // rewrite at the same offset later fits only if the entry count is unchanged.
          Structures.Save(binaryWriter, false);

          var identityStructure = Structures[PackageStructures.IdentityStructureId];

          if (identityStructure == null)
          {
            throw new PackageFormatException(GetType(), "Application package is invalid. No identity.");
          }

          // The identity block starts right after the table. When Identity is null its recorded
          // size is 0, which Load reads as no identity.
          identityStructure.RecordStart(binaryWriter.BaseStream);
          if (Identity != null)
          {
            Identity.WriteIdentity(binaryWriter, null, null);
          }
          identityStructure.RecordEnd(binaryWriter.BaseStream);

          var manifestStructure = Structures[PackageStructures.ManifestStructureId];

          if (manifestStructure == null)
          {
            throw new PackageFormatException(GetType(), "Application package is invalid. No manifest.");
          }

          var builder = new XmlBuilder(Manifest, ManifestVersion);

          Descriptor.Save(builder);
          Packages.Save(builder);

          manifestStructure.RecordStart(binaryWriter.BaseStream);
          // leaveOpen keeps the base stream open. Disposing the GZip stream flushes the remaining
          // compressed data, which must happen before RecordEnd so the size covers all of it.
          using (var compressionStream = new GZipStream(binaryWriter.BaseStream, CompressionMode.Compress, true))
          {
            var bytes = Encoding.Unicode.GetBytes(builder.Result);
            compressionStream.Write(bytes, 0, bytes.Length);
          }
          manifestStructure.RecordEnd(binaryWriter.BaseStream);

          // This check runs after the manifest is already written, so a failure here leaves a
          // partly written stream.
          if (Packages.Count == 0)
          {
            throw new PackageFormatException(GetType(), "Application package is invalid. No packages.");
          }

          Packages.Save(binaryWriter);

          // The second pass seeks back to the table start and validates every entry. Afterwards
          // the writer sits at the end of the table, which is where the identity block starts.
          Structures.Save(binaryWriter, true);

          if (Identity != null)
          { 
            // The range starts at the manifest and runs to the end of the stream. It covers the
            // same bytes Load verifies, because the manifest directly follows the identity block.
            using (var structures = new SubStream(binaryWriter.BaseStream, manifestStructure.StartOffset, binaryWriter.BaseStream.Length - manifestStructure.StartOffset))
            {
              Identity.WriteIdentity(binaryWriter, identityStructure, structures);
            }
          }
        }
      }
      catch (CommonException)
      {
        throw;
      }
      catch (Exception ex)
      {
        // Other failures are wrapped as manifest exceptions, keeping the original message.
        throw new PackageManifestException(GetType(), ex, ex.Message);
      }
    }
  }
}
