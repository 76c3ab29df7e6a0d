/*
 * Reads an attachments archive: a zip holding Manifest.xml, Links.xml, Aliases.xml and raw data
 * entries under Data/. The constructor opens the zip and parses the manifest at once. The
 * manifest's mode then decides whether each link carries a stored item. XML is decoded as UTF-8
 * and parsed with XmlLoader. A zip or XML format error, a missing entry or a missing required
 * element is raised as an AttachmentsReplicationException.
 */
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Loads the attachments data from a .Zip output with an Xml header file.
	/// </summary>
	internal class AttachmentsReader : AttachmentsReaderWriterBase, IDisposable
	{
		public const int CurrentVersion = 1;
		private FileDecompressor _archive;

		/// <summary>
		/// Initializes a new instance of <see cref="AttachmentsReader"/> class that reads zip compressed attachments from a .zip file.
		/// Automatically reads the manifest.
		/// </summary>
		/// <param name="input">The input stream.</param>		
		public AttachmentsReader(Stream input)
		{
			// Only InvalidDataException from opening the zip is translated; other exceptions pass
			// through unchanged.
			try
			{
				_archive = new FileDecompressor(input);			
			}
			catch (InvalidDataException ex)
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_ImportAttachmentsInvalidFormat, ex);
			}			
			// Reading the manifest here makes Manifest available before any link is read, which
			// ReadLink needs in order to know the mode.
			this.Manifest = ReadManifest();					
		}


		/// <summary>
		/// Gets the manifest for the loaded attachments.
		/// </summary>
		public AttachmentsManifest Manifest { get; private set; }

		/// <summary>
		/// Gets the links.
		/// </summary>
		public IEnumerable<AttachmentLink> GetLinks()
		{
			var result = new List<AttachmentLink>();
			// The whole Links.xml entry is decoded and parsed in one go. Links are collected into
			// a list, so the sequence is fully read before the caller sees it.
			string xmlData = Encoding.GetString(GetZipEntry("Links.xml"));
			XmlLoader loader = CreateXmlLoader(xmlData);
			// The root must be Links; each child element is handed to ReadLink, which checks that
			// it is a Link.
			CheckCurrentNode(loader, "Links");
			loader.ForEachChildElement(() =>
			{
				AttachmentLink link = ReadLink(loader);
				result.Add(link);
			});
			return result;
		}

		/// <summary>
		/// Gets the aliases.
		/// </summary>
		public IEnumerable<AttachmentAlias> GetAliases()
		{
			var result = new List<AttachmentAlias>();
			// Same shape as GetLinks, for Aliases.xml with root Aliases and Alias children.
			string xmlData = Encoding.GetString(GetZipEntry("Aliases.xml"));
			XmlLoader loader = CreateXmlLoader(xmlData);
			CheckCurrentNode(loader, "Aliases");
			loader.ForEachChildElement(() =>
			{
				AttachmentAlias alias = ReadAlias(loader);
				result.Add(alias);
			});
			return result;
		}

		/// <summary>
		/// Gets the raw data of a stored item.
		/// </summary>
		public byte[] GetData(ObjectId identifier)
		{
			// Data entries live under Data/ and are named by the identifier's string form, the
			// same identifier a link's StoredItem carries.
			return GetZipEntry("Data/" + identifier);
		}

		#region Unpacking functions

		private AttachmentsManifest ReadManifest()
		{
			string xmlData = Encoding.GetString(GetZipEntry("Manifest.xml"));
			// Only the manifest loader is asked to load a version, which becomes Manifest.Version.
			XmlLoader loader = CreateXmlLoader(xmlData, true);
			CheckCurrentNode(loader, "Manifest");			
			// Mode, CreationTime and Creator are required; CreationTime is parsed with
			// DateTime.Parse.
			var manifest = new AttachmentsManifest
			{
				Version = loader.CustomVersion,
				Mode = ReadRequiredElement<ExportAttachmentsMode>(loader, "Mode"),
				CreationTime = DateTime.Parse(ReadRequiredElement<string>(loader, "CreationTime")),
				Creator = ReadRequiredElement<string>(loader, "Creator")
			};			
			return manifest;
		}

		private AttachmentLink ReadLink(XmlLoader loader)
		{
			CheckCurrentNode(loader, "Link");
			AttachmentStoredItem storedItem = null;
			// The StoredItem child is read only for full-mode archives; in other modes the link's
			// StoredItem stays null.
			if (Manifest.Mode == ExportAttachmentsMode.Full)
			{
				storedItem = ReadStoredItem(loader);
			}

			// All five text elements are required, so a link missing any of them throws and is not
			// returned.
			var link = new AttachmentLink
			{
				Name = ReadRequiredElement<string>(loader, "Name"),
				Alias = ReadRequiredElement<string>(loader, "Alias"),
				Address = ReadRequiredElement<string>(loader, "Address"),
				ExtraData = ReadRequiredElement<string>(loader, "ExtraData"),
				Reference = ReadRequiredElement<string>(loader, "Reference"),
				StoredItem = storedItem
			};			
			return link;
		}

		private AttachmentStoredItem ReadStoredItem(XmlLoader loader)
		{
			// The selected scope is disposed only after Name and Identifier are read, so both are
			// read inside the StoredItem element.
			using (SelectRequiredElement(loader, "StoredItem"))
			{
				return new AttachmentStoredItem
				{
					Name = ReadRequiredElement<string>(loader, "Name"),
					Identifier = ReadRequiredElement<ObjectId>(loader, "Identifier")
				};
			}
		}

		private AttachmentAlias ReadAlias(XmlLoader loader)
		{
			CheckCurrentNode(loader, "Alias");			
			var alias = new AttachmentAlias
			{
				Name = ReadRequiredElement<string>(loader, "Name"),
				StorageType = ReadRequiredElement<EProjectStorageType>(loader, "StorageType")
			};			
			return alias;
		}

		#endregion

		#region Helper functions

		private void CheckCurrentNode(XmlLoader loader, string name)
		{
			if (!loader.IsAtNode(name))
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_Import_CannotFindRootXmlElement.RFormat(name));
			}
		}


		private byte[] GetZipEntry(string entryName)
		{
			try
			{
				// Any failure from the decompressor, not only a missing entry, is reported as a
				// missing-entry error naming the entry.
				return _archive.UnzipEntry(entryName);
			}
			catch (Exception ex)
			{
				Type type = this.GetType();
				string message = Strings_Exceptions.Exp_ImportAttachmentsMissingEntry.RFormat(entryName);
				throw new AttachmentsReplicationException(type, message, ex);
			}
		}


		private XmlLoader CreateXmlLoader(string xml, bool loadVersion = false)
		{
			try
			{
				return new XmlLoader(xml, loadVersion);
			}
			catch (XmlException ex)
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_ImportAttachmentsInvalidFormat, ex);
			}
		}


		private IDisposable SelectRequiredElement(XmlLoader loader, string name)
		{
			bool result;
			IDisposable scope = loader.SelectAutoElement(name, out result);
			if (!result)
			{
				// The message names both the wanted element and the node the loader is on.
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_Import_CannotFindXmlElement.RFormat(name, loader.NodeName));
			}
			return scope;
		}

		private T ReadRequiredElement<T>(XmlLoader loader, string elementName)
		{
			T value;
			// When ReadElement returns false, this throws with the element name and the current
			// node name.
			if (!loader.ReadElement<T>(elementName, out value))
			{
				throw new AttachmentsReplicationException(this.GetType(), Strings_Exceptions.Exp_Import_CannotReadXmlElement.RFormat(elementName, loader.NodeName));
			}
			return value;
		}

		#endregion
		
		#region Disposing

		/// <summary>
		/// Performs custom destruction by closing the .zip, .xml and input files.
		/// </summary>
		public void Dispose()
		{			
			// Dispose can be called more than once; the decompressor is released once and then
			// cleared.
			if (_archive != null)
			{
				_archive.Dispose();
				_archive = null;
			}
		}

		#endregion
	}

}
