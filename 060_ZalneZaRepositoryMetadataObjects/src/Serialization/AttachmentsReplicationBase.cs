using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Initializer;
using ZalneZa.Repository.Metadata.Storage;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Base class for export and import of attachments
	/// </summary>
	public abstract class AttachmentsReplicationBase : IDisposable
	{
		/// <summary>
		/// Archive format version written into the manifest. Import rejects any manifest whose
		/// version is higher than this.
		/// </summary>
		public const int CurrentVersion = 1;
		/// <summary>
		/// Storages opened here are cached per alias ID and disposed with this object. Storages
		/// from the external resolver are never cached or disposed here.
		/// </summary>
		private Dictionary<ObjectId, IStorage> _storageCache = null;
		private Func<ProjectStorageAlias, IStorage> _storageResolver;

		/// <summary> Initializes a new instance of the <see cref="AttachmentsReplicationBase"/> class. </summary>
		/// <param name="storageResolver">An external storage resolution function. It will be called whenever a storage needs to be resolved during the import or when project's cached storage can not be used.</param>
		protected AttachmentsReplicationBase(Func<ProjectStorageAlias, IStorage> storageResolver) 
		{
			_storageResolver = storageResolver;
			_storageCache = new Dictionary<ObjectId, IStorage>();
		}

		/// <summary> Returns the storage for the given attachment. </summary>
		protected IStorage GetStorage(ProjectAttachment attachment)
		{
			// When a resolver is given, it is called on every request and the project's own alias
			// storage is never used.
			IStorage storage = _storageResolver != null ? GetStorageByExternalResolver(attachment) : GetOrCreateStorage(attachment);

			if (storage == null)
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_StorageSystemNotAccessible.RFormat(attachment.ProjectStorageAlias.Name));
			}
			return storage;
		}


		/// <summary> Returns the stored item for given attachment. </summary>
		protected IStoredItem GetStoredItem(ProjectAttachment attachment)
		{
			IStorage storage = GetStorage(attachment);
			IStoredItem storedItem;
			try 
			{
				storedItem = storage.Find(attachment.Address);
				// A missing item is reported as a ReplicationException, which the catch below does
				// not wrap.
				if (storedItem == null)
				{
					throw new ReplicationException(this.GetType(), Strings_Exceptions.Exp_AttachmentDataNotAccessible.RFormat(attachment.Name));
				}
			}
			catch (StorageException ex)
			{
				throw new AttachmentsReplicationException(this.GetType(), ex, Strings_Exceptions.Exp_AttachmentDataNotAccessible.RFormat(attachment.Name));
			}
			return storedItem;
		}

		private IStorage GetOrCreateStorage(ProjectAttachment attachment)
		{
			IStorage storage;
			// One storage is opened per alias ID and then reused for every attachment of that
			// alias.
			if (!_storageCache.TryGetValue(attachment.ProjectStorageAliasID, out storage))
			{
				try
				{
					storage = attachment.ProjectStorageAlias.GetStorage();
					_storageCache.Add(attachment.ProjectStorageAliasID, storage);
				}
				catch (StorageException ex)
				{
					throw new AttachmentsReplicationException(this.GetType(), ex, Strings_Exceptions.Exp_StorageSystemNotAccessible.RFormat(attachment.ProjectStorageAlias.Name));
				}
			}
			return storage;
		}

		private IStorage GetStorageByExternalResolver(ProjectAttachment attachment)
		{
			try
			{
				var storage = _storageResolver(attachment.ProjectStorageAlias);
				return storage;
			}
			catch (StorageException ex)
			{
				throw new AttachmentsReplicationException(this.GetType(), ex, Strings_Exceptions.Exp_StorageSystemNotAccessible.RFormat(attachment.ProjectStorageAlias.Name));
			}
		}

		/// <summary> Reads the stored item data from the attachment's storage. </summary>
		protected byte[] ReadStoredItemData(ProjectAttachment attachment, IStoredItem storedItem)
		{
			try
			{
				// The whole item is read into memory, so each attachment has to fit in a byte
				// array.
				using (Stream itemStream = storedItem.OpenRead())
				{
					return itemStream.ToArray();
				}
			}
			catch (Exception ex)
			{
				Type type = this.GetType();
				string message =
					Strings_Exceptions.Exp_CannotReadStorageData.RFormat(attachment.Name, attachment.ProjectStorageAlias.Name);
				throw new AttachmentsReplicationException(type, message, ex);
			}
		}


		/// <inheritdoc/>
		public virtual void Dispose()
		{			
			// Only cached storages are disposed. After Dispose the cache is empty, and a later
			// call would open new storages.
			foreach (IStorage storage in _storageCache.Values)
			{
				storage.Dispose();
			}
			_storageCache.Clear();
		}
	}
}
