/*
 * Keeps stored items as ProjectAttachmentData entries of the owning project. Reads query the
 * project's attachment collection directly. A write adds a new attachment, fills it and checks it
 * in, while a delete checks an attachment out, deletes it and checks it in. Errors in these steps
 * are rethrown as storage save or delete exceptions that wrap the original exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects;

using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Storage
{
  internal class RepositoryStorage : IStorage
  {
    private Project _project;

    public RepositoryStorage(Project project)
    {
      ArgumentValidator.IsNotNull("project", project);
      _project = project;
    }

    public EProjectStorageType Type
    {
      get { return EProjectStorageType.Repository; }
    }

    [Log]
    public IEnumerable<IStoredItem> Items
    {
      get 
      {
        return _project.ProjectAttachmentDatas;
      }
    }

    [Log]
    public IStoredItem Find(string id)
    {
      ArgumentValidator.IsNotNullOrEmpty("id", id);

      return _project.ProjectAttachmentDatas.FirstOrDefault(a => a.Identifier == id);
    }

    [Log]
    public IEnumerable<IStoredItem> Find(IEnumerable<string> ids)
    {
      ArgumentValidator.IsNotNull("ids", ids);

      // Join matches each attachment's Id against the given ids. Results follow the attachment
      // order, unknown ids are skipped, and an id given twice yields its attachment twice.
      return _project.ProjectAttachmentDatas.Cast<IStoredItem>().Join(ids, a => a.Id, id => id, (a, id) => a);
    }

    [Log]
    public IStoredItem Store(string name, Stream stream)
    {
      ArgumentValidator.IsNotNullOrEmpty("name", name);
      ArgumentValidator.IsNotNull("stream", stream);

      byte[] data;
      try
      {
        // The stream is read fully into a byte array so that the byte overload can record its
        // length, and any read error becomes a StorageSaveException.
        data = stream.ToArray();
      }
      catch (Exception ex)
      {
        throw new StorageSaveException(GetType(), ex, "Error reading attachment stream to save.");
      }

      return Store(name, data);
    }

    [Log]
    public IStoredItem Store(string name, byte[] stream)
    {
      ArgumentValidator.IsNotNullOrEmpty("name", name);
      ArgumentValidator.IsNotNull("stream", stream);

      try
      {
        var aData = _project.ProjectAttachmentDatas.Add();

        // A fresh ObjectId string becomes the attachment's identifier, the creation time is kept
        // in UTC, and the creator is the project metadata's user name.
        aData.Identifier = ObjectId.NewId().ToString();
        aData.Created = DateTime.Now.ToUniversalTime();
        aData.CreatedBy = _project.Metadata.UserName;
        aData.DataSize = stream.Length;
        aData.Filename = name;
        aData.Stream = stream;

        // Check-in comes after every field is set, and the checked-in attachment itself is
        // returned as the stored item.
        aData.Checkin(true);

        return aData;
      }
      catch (Exception ex)
      {
        throw new StorageSaveException(GetType(), ex, "Error storing attachment {0} to repository.", name);
      }
    }

    [Log]
    public void Delete(IStoredItem item)
    {
      ArgumentValidator.IsNotNull("item", item);

      // Only ProjectAttachmentData items can be deleted, and any other IStoredItem is refused
      // before the repository is touched.
      var page = item as ProjectAttachmentData;
      if (page == null)
        throw new StorageDeleteException(GetType(), "Attachment {0} ({1}) does not belong to this storage system.", item.Name, item.Id);

      try
      {
        // Delete is wrapped in a checkout and a check-in, in that order, and an exception at any
        // of the three steps becomes a StorageDeleteException.
        page.Checkout(true);
        page.Delete(true);
        page.Checkin(true);
      }
      catch (Exception ex)
      {
        throw new StorageDeleteException(GetType(), ex, "Failed to delete attachment {0} ({1}) from the storage.", item.Name, item.Id);
      }
    }

    [Log]
    public void Delete(string id)
    {
      ArgumentValidator.IsNotNullOrEmpty("id", id);

      // The lookup uses Identifier, the value that Store assigns, and an unknown id throws instead
      // of being ignored.
      var attach = _project.ProjectAttachmentDatas.FirstOrDefault(a => a.Identifier == id);
      if (attach == null)
        throw new StorageDeleteException(GetType(), "Attachment {0} does not exist.", id);

      Delete(attach);
    }

    [Log]
    public void Refresh()
    {
      _project.ProjectAttachmentDatas.RefreshRecursive();
    }

    public void Dispose()
    {
    }
  }
}
