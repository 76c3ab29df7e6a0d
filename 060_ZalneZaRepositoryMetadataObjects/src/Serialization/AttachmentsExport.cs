using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Storage;
using ZalneZa.Repository.Resources;
using System.IO;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Replication of the attachment data to a .Zip archive with Xml header file.
	/// </summary>
	internal class AttachmentsExport : AttachmentsReplicationBase
	{
		/// <summary>
		/// The writer is disposed in Dispose, which completes the archive. Export alone does not
		/// finish the output.
		/// </summary>
		private AttachmentsWriter _archive;
		private Project _project;
		private AttachmentsExportConfiguration _configuration;

		/// <summary>
		/// Initializes a new instance of <see cref="AttachmentsExport"/> that writes the exported attachments
		/// to the specified <paramref name="output"/> stream.
		/// </summary>
		/// <param name="output">The output stream.</param>
		/// <param name="project">The project.</param>
		/// <param name="configuration">Configuration for attachment export.</param>
		/// <param name="storageResolver">An external storage resolution function. 
		/// It will be called whenever a storage needs to be resolved during the import (project's cached storage is not used).</param>
		public AttachmentsExport(Stream output, Project project, AttachmentsExportConfiguration configuration, Func<ProjectStorageAlias, IStorage> storageResolver) : base(storageResolver)
		{		
			ArgumentValidator.IsNotNull("output", output);
			ArgumentValidator.IsNotNull("project", project);
			ArgumentValidator.IsNotNull("configuration", configuration);
			_project = project;
			_configuration = configuration;						
			_archive = new AttachmentsWriter(output);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AttachmentsExport"/> that writes the exported attachments
		/// to the specified <paramref name="output"/> stream.
		/// </summary>
		/// <param name="output">The output stream.</param>
		/// <param name="project">The project.</param>
		/// <param name="configuration">Configuration for attachment export.</param>
		public AttachmentsExport(Stream output, Project project, AttachmentsExportConfiguration configuration) : this(output, project, configuration, null)
		{
		}

		/// <summary>
		/// Performs the attachment export.
		/// </summary>
		public AttachmentsExportResult Export()
		{
			// The manifest goes first. Links are written with their data, then all project
			// aliases, even aliases no selected attachment uses.
			AppendManifest();
			AppendLinks();
			AppendAliases();
			var exportResult = new AttachmentsExportResult();
			// SelectedAttachments is enumerated again just to count the entries, and the count
			// includes every selected attachment.
			exportResult.ExportedCount = SelectedAttachments.Count();
			return exportResult;
		}

		#region Packing functions

		private void AppendManifest()
		{
			var manifest = new AttachmentsManifest();
			manifest.CreationTime = DateTime.Now.ToUniversalTime();
			manifest.Creator = _project.CurrentUser.Name;
			manifest.Mode = _configuration.Mode;
			manifest.Version = CurrentVersion;
			_archive.Add(manifest);
		}

		private void AppendLinks()
		{						
			foreach (var attachment in SelectedAttachments)
			{				
				AttachmentLink link = CreateLinkItem(attachment);	
				// Only Full mode copies file bytes. Otherwise the archive holds only the link,
				// with its original address.
				if (_configuration.Mode == ExportAttachmentsMode.Full)
				{
					byte[] data;					
					// Each data entry gets a new ID as its archive name, so two attachments whose
					// files have the same name do not collide.
					var storedItem = CreateStoredItem(attachment, out data);					
					_archive.AddData(storedItem.Identifier, data);
					link.StoredItem = storedItem;
				}
				_archive.Add(link);
			}
		}

		private void AppendAliases()
		{
			// Every project alias is written, not just those the selected attachments reference.
			foreach (var alias in _project.ProjectStorageAliass)
			{
				AttachmentAlias serializedAlias = CreateAliasItem(alias);
				_archive.Add(serializedAlias);
			}
		}

		private AttachmentLink CreateLinkItem(ProjectAttachment attachment)
		{
			var link = new AttachmentLink
			{
				Name = attachment.Name,
				Alias = attachment.ProjectStorageAlias.Name,
				Address = attachment.Address,
				Reference = attachment.Reference,
				ExtraData = attachment.ExtraData
			};
			return link;
		}

		private AttachmentAlias CreateAliasItem(ProjectStorageAlias alias)
		{
			var serializedAlias = new AttachmentAlias
			{
				Name = alias.Name,
				StorageType = alias.StorageTypeEnum
			};
			return serializedAlias;
		}

		private AttachmentStoredItem CreateStoredItem(ProjectAttachment attachment, out byte[] data)
		{
			var storedItem = GetStoredItem(attachment);
			data = ReadStoredItemData(attachment, storedItem);
			var serializedData = new AttachmentStoredItem
			{
				Identifier = ObjectId.NewId(),
				Name = storedItem.Name
			};
			return serializedData;
		}

		#endregion


		#region Disposing

		/// <summary>
		/// Disposes the attachment replication, finishing the archive write task.
		/// </summary>
		public override void Dispose()
		{		
			// Setting the field to null lets Dispose be called twice without disposing the writer
			// again.
			if (_archive != null)
			{
				_archive.Dispose();
				_archive = null;
			}
			base.Dispose();
		}

		#endregion
		
		private IEnumerable<ProjectAttachment> SelectedAttachments
		{
			get
			{
				// A null or empty selection means every attachment in the project.
				if (_configuration.Selection == null || !_configuration.Selection.Any())
				{
					return _project.ProjectAttachments;
				}
				return _configuration.Selection;
			}
		}
	}
}
