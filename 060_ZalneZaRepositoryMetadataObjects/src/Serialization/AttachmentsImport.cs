/*
 * Imports attachment links from an archive read by AttachmentsReader into a project, counting
 * outcomes in an AttachmentsImportResult. Import rejects archives newer than CurrentVersion,
 * checks edit permission and runs storage setup. It then imports each link in its own transaction.
 * A link whose name already exists is handled by the configured conflict resolution: added under a
 * unique name, overwritten in place, or skipped. Whether data bytes are copied into storage
 * depends on the archive manifest's mode, not on the import configuration.
 */
using ZalneZa.Repository.Metadata.Objects.Initializer;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Storage;
using ZalneZa.Repository.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Replication of the attachment data from a .Zip archive with Xml header file.
	/// </summary>
	internal class AttachmentsImport : AttachmentsReplicationBase
	{		
		/// <summary>
		/// Opened in the constructor, which reads the manifest at once, so a broken archive fails
		/// before Import runs.
		/// </summary>
		private AttachmentsReader _archive;
		private Project _project;		
		private AttachmentsImportConfiguration _configuration;
		/// <summary>
		/// Created once in the constructor, so a second Import call on the same instance adds to
		/// the same totals and errors.
		/// </summary>
		private AttachmentsImportResult _importResult;

		/// <summary>
		/// Initializes a new instance of <see cref="AttachmentsImport"/> that reads the exported attachments
		/// from the specified <paramref name="input"/> stream.
		/// </summary>
		/// <param name="input">The input stream.</param>
		/// <param name="project">The project into which the attachments are imported.</param>
		/// <param name="configuration">Configuration for attachment export.</param>
		/// <param name="storageResolver">An external storage resolution function. 
		/// It will be called whenever a storage needs to be resolved during the import (project's cached storage is not used).</param>
		public AttachmentsImport(Stream input, Project project, AttachmentsImportConfiguration configuration, Func<ProjectStorageAlias, IStorage> storageResolver) : base(storageResolver)
		{
			ArgumentValidator.IsNotNull("input", input);
			ArgumentValidator.IsNotNull("project", project);
			ArgumentValidator.IsNotNull("configuration", configuration);
			_project = project;					
			_configuration = configuration;
			_archive = new AttachmentsReader(input);			
			_importResult = new AttachmentsImportResult();		
		}


		/// <summary>
		/// Performs the attachment import.
		/// </summary>		
		public AttachmentsImportResult Import()
		{
			// Example: with CurrentVersion 1, a manifest version of 2 is rejected, while 0 or 1
			// proceeds.
			if (_archive.Manifest.Version > CurrentVersion)
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_AttachmentImportWrongVersion);
			}
			_project.CheckPermission(this.GetType(), PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);
			// Storage setup runs before any link is imported, since every link resolves its alias
			// by name.
			EnsureRepositoryStorageAliasExists();

			IEnumerable<AttachmentLink> serializedLinks = _archive.GetLinks();
			foreach (var link in serializedLinks)
			{
				// A failing link does not stop the run: it is counted as skipped and its exception
				// is recorded under the link name. SkippedCount therefore mixes failures with
				// links skipped by conflict resolution.
				try
				{
					ImportLink(link);
				}
				catch (Exception ex)
				{
					_importResult.SkippedCount++;
					_importResult.AddError(link.Name, ex);
				}
			}
			return _importResult;
		}


		#region Unpacking functions

		private void EnsureRepositoryStorageAliasExists()
		{
			var initializer = new ProjectInitializer(_project);
			initializer.InitializeStorageSystems();
		}

		private void ImportLink(AttachmentLink link)
		{				
			// Every link gets its own transaction; Commit is reached only when the add or conflict
			// handling returns without throwing.
			using (ITransaction transaction = _project.Metadata.BeginTransaction())
			{
				// Conflicts are found by exact, case-sensitive name equality against the project's
				// current attachments.
				var existingLink = _project.ProjectAttachments.FirstOrDefault(attachment => attachment.Name == link.Name);

				if (existingLink != null)
				{
					ImportLinkWithConflict(existingLink, link);
				}
				else
				{
					ImportLinkNormal(link);
					// Only the plain path counts as added; a renamed import counts in
					// NameChangedCount instead.
					_importResult.AddedCount++;
				}
				transaction.Commit();
			}
		}


		private void ImportLinkWithConflict(ProjectAttachment link, AttachmentLink data)
		{
			switch (_configuration.ConflictResolution)
			{
				case ImportAttachmentConflictResolution.ChangeName:
					ImportLinkNewName(data);
					_importResult.NameChangedCount++;
					break;

				case ImportAttachmentConflictResolution.Overwrite:
					OverwriteLink(link, data);
					_importResult.OverwrittenCount++;
					break;

				case ImportAttachmentConflictResolution.Skip:
					_importResult.SkippedCount++;
					break;

				default:
					// An unknown resolution value throws, and Import records that as a skipped
					// link with its error.
					throw new ArgumentOutOfRangeException();
			}
		}		

		private void ImportLinkNormal(AttachmentLink data)
		{
			var link = _project.ProjectAttachments.Add();
			link.Name = data.Name;
			// The alias must be set here, before ImportStoredItem, because GetStorage resolves
			// storage through the attachment's alias.
			UpdateLinkData(link, data);
			if (IsFullImport)
			{
				var item = ImportStoredItem(link, data.StoredItem);
				// In full mode the archived address is replaced by the id of the newly stored
				// item.
				link.Address = item.Id;
			}

			link.CheckinRecursive(true);
		}

		private void ImportLinkNewName(AttachmentLink data)
		{
			bool autoCreateUniqueNames = _project.Metadata.Repository.CreateUniqueNames;
			try
			{
				// Unique naming is turned on only for this add. The previous setting is restored
				// in finally, even when the add throws.
				_project.Metadata.Repository.CreateUniqueNames = true;
				ImportLinkNormal(data);
			}
			finally
			{
				_project.Metadata.Repository.CreateUniqueNames = autoCreateUniqueNames;
			}
		}

		private void OverwriteLink(ProjectAttachment link, AttachmentLink data)
		{
			// The name stays as it is, since the match was by name. Only alias, reference, extra
			// data and either the stored data or the address are replaced.
			link.Checkout(true);				
			link.ProjectStorageAlias = FindAlias(data.Alias);
			link.Reference = data.Reference;
			link.ExtraData = data.ExtraData;

			if (IsFullImport)
			{
				ReplaceStoredItemData(link, data.StoredItem);
			}
			else
			{
				link.Address = data.Address;
			}
			link.Checkin(true);
		}

		private IStoredItem ImportStoredItem(ProjectAttachment link, AttachmentStoredItem storedItem)
		{
			IStorage storage = GetStorage(link);
			// The bytes come from the archive entry named by the stored item's identifier.
			byte[] data = _archive.GetData(storedItem.Identifier);
			return storage.Store(storedItem.Name, data);
		}

		private void UpdateLinkData(ProjectAttachment attachment, AttachmentLink data)
		{
			attachment.ProjectStorageAlias = FindAlias(data.Alias);
			attachment.Address = data.Address;
			attachment.Reference = data.Reference;
			attachment.ExtraData = data.ExtraData;
		}

		private void ReplaceStoredItemData(ProjectAttachment link, AttachmentStoredItem storedItem)
		{
			IStorage storage = GetStorage(link);
			byte[] data = _archive.GetData(storedItem.Identifier);
			link.Replace(storage, storedItem.Name, data);
		}

		private ProjectStorageAlias FindAlias(string aliasName)
		{
			var alias = _project.ProjectStorageAliass.FirstOrDefault(item => item.Name == aliasName);
			if (alias == null)
			{
				// Aliases are matched by exact name. An alias the project lacks aborts this link,
				// which Import then counts as skipped.
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_StorageAliasNotExists.RFormat(aliasName));
			}
			return alias;
		}

		#endregion

		#region Disposing

		/// <summary>
		/// Releases the archive reader first, then lets the base class dispose its cached storages.
		/// </summary>
		public override void Dispose()
		{		
			if (_archive != null)
			{
				_archive.Dispose();				
				_archive = null;
			}
			base.Dispose();
		}

		#endregion

		/// <summary>
		/// Follows the archive's manifest: a full archive always re-stores data, and any other mode
		/// keeps the exported address.
		/// </summary>
		private bool IsFullImport { get { return _archive.Manifest.Mode == ExportAttachmentsMode.Full; } }
	}
}
