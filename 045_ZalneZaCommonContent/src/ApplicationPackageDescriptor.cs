/*
 * Holds the package's descriptive metadata and moves it to and from the manifest's Descriptor
 * element. Save refuses to write an invalid descriptor, while Load applies whatever it reads and
 * checks nothing.
 */
using System;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content
{
  public sealed class ApplicationPackageDescriptor
  {
    internal ApplicationPackageDescriptor()
    {
      // New descriptors default to Full and the current UTC time until loaded or set.
      Type = ApplicationPackageType.Full;
      CreationDate = DateTime.UtcNow;
    }

    public string UniqueName { get; set; }
    public string Caption { get; set; }
    public string Description { get; set; }
    public ApplicationPackageType Type { get; set; }
    public Version Version { get; set; }
    public VersionRange DependsOnVersion { get; set; }
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// UniqueName, Caption and Version are always required. Any type other than Full also needs
    /// DependsOnVersion, so a non-Full descriptor with a Version but no DependsOn is invalid.
    /// </summary>
    public bool IsValid
    {
      get
      {
        if (string.IsNullOrEmpty(UniqueName) || string.IsNullOrEmpty(Caption))
        {
          return false;
        }

        if (Version == null)
        {
          return false;
        }

        if (Type != ApplicationPackageType.Full && DependsOnVersion == null)
        {
          return false;
        }

        return true;
      }
    }

    internal void Save(XmlBuilder builder)
    {
      if (!IsValid)
      {
        throw new PackageManifestException(GetType(), "Application package descriptor is invalid.");
      }

      builder.BeginElement("Descriptor");
      builder.AddElement<string>("UniqueName", UniqueName);
      builder.AddElement<string>("Caption", Caption);
      builder.AddElement<string>("Description", Description);
      builder.AddElement<ApplicationPackageType>("Type", Type);
      builder.AddElement<Version>("Version", Version);
      if (DependsOnVersion != null)
      {
        // The range is stored as its ToString text and parsed back with VersionRange.TryParse, so
        // a round trip depends on those two agreeing.
        builder.AddElement<string>("DependsOn", DependsOnVersion.ToString());
      }
      builder.AddElement<DateTime>("CreationDate", CreationDate);
      builder.EndElement();
    }

    internal void Load(XmlLoader loader)
    {
      // The Descriptor element must exist. UnselectElement at the end restores the loader's
      // position for Packages.Load, which uses the same loader next.
      if (!loader.SelectElement("Descriptor"))
      {
        throw new PackageManifestException(GetType(), "Invalid manifest structure. Descriptor is missing.");
      }

      loader.ReadElement<string>("UniqueName", value => UniqueName = value);
      loader.ReadElement<string>("Caption", value => Caption = value);
      loader.ReadElement<string>("Description", value => Description = value);
      loader.ReadElement("Type", (ApplicationPackageType value) => Type = value);
      loader.ReadElement("Version", (Version value) => Version = value);
      loader.ReadElement<string>("DependsOn", value => DependsOnVersion = VersionRange.TryParse(value));
      loader.ReadElement("CreationDate", (DateTime value) => CreationDate = value);

      loader.UnselectElement();
    }

  }
}
