/*
 * Implements IStorage over a file system abstraction chosen by the constructor: the one-argument
 * form creates a local Windows file system, and the four-argument form creates an S3 one from the
 * bucket, region and keys. Each operation checks its arguments with ArgumentValidator and then
 * returns null or has no further effect, and Type reports Unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects;

using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Storage
{
  internal class FileSystemStorage : IStorage
  {
    private IFileSystem _fileSystem;

    public FileSystemStorage(string rootFolder)
    {
      ArgumentValidator.IsNotNullOrEmpty("rootFolder", rootFolder);

      _fileSystem = FileSystemFactory.CreateWindows();
    }

    /// <summary>
    /// bucket, region and keys are handed straight to the S3 factory, and only rootFolder is
    /// validated here.
    /// </summary>
    public FileSystemStorage(string bucket, string region, SecurityKeys keys, string rootFolder)
    {
      ArgumentValidator.IsNotNullOrEmpty("rootFolder", rootFolder);

      _fileSystem = FileSystemFactory.CreateS3(bucket, region, keys);
    }

    public EProjectStorageType Type
    {
      get { return EProjectStorageType.Unknown; }
    }

    [Log]
    public IEnumerable<IStoredItem> Items
    {
      get
      {
        return null;
      }
    }

    [Log]
    public IStoredItem Find(string id)
    {
      ArgumentValidator.IsNotNull("id", id);

      return null;
    }

    [Log]
    public IEnumerable<IStoredItem> Find(IEnumerable<string> ids)
    {
      ArgumentValidator.IsNotNullOrEmpty("ids", ids);

      return null;
    }

    [Log]
    public IStoredItem Store(string name, byte[] stream)
    {
      // Both Store overloads require a non-empty name and a non-null data source before returning.
      ArgumentValidator.IsNotNullOrEmpty("name", name);
      ArgumentValidator.IsNotNull("stream", stream);

      return null;
    }

    [Log]
    public IStoredItem Store(string name, Stream stream)
    {
      ArgumentValidator.IsNotNullOrEmpty("name", name);
      ArgumentValidator.IsNotNull("stream", stream);

      return null;
    }

    [Log]
    public void Delete(IStoredItem item)
    {
      ArgumentValidator.IsNotNull("item", item);
    }

    [Log]
    public void Delete(string id)
    {
      ArgumentValidator.IsNotNullOrEmpty("id", id);
    }

    [Log]
    public void Refresh()
    {
    }

    public void Dispose()
    {
    }
  }
}
