using System;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Marks a class as the implementation of a metadata object type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MetadataObjectImplementationAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a class as the implementation of a metadata object collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MetadataCollectionImplementationAttribute : Attribute
    {
    }
}
