/*
 * Holds one storage alias as written to an attachments archive, its name and storage type, and as
 * read back from Aliases.xml.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Storage;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	internal class AttachmentAlias
	{
		public AttachmentAlias()
		{

		}

		public string Name { get; set; }
		public EProjectStorageType StorageType { get; set; }
	}
}
