/*
 * Declares package enums: the public kind of application package, and an internal tag marking an
 * entry as text, XML or binary.
 */
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;

using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content
{
    /// <summary>Defines the application package type.</summary>
    public enum ApplicationPackageType
    {
        /// <summary>Undefined type.</summary>
        Unknown = 0,

        /// <summary>A full application package.</summary>
        Full = 1,

        /// <summary>An incremental update package for an application.</summary>
        IncrementalUpdate = 2,

        /// <summary>A cumulative update package for an application.</summary>
        CumulativeUpdate = 3,

        /// <summary>A customization package with no informational value.</summary>
        Customization = 4
    }

    /// <summary>
    /// The values are set explicitly from 0, so Text is the default of an unset field.
    /// </summary>
    internal enum PackageEntryType
    {
        Text = 0,
        Xml = 1,
        Binary = 2
    }
}
