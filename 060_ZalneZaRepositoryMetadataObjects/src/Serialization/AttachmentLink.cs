/*
 * Carries one attachment's fields between export and import; StoredItem names the archived data
 * entry and is set only for full-mode archives.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Storage;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	internal class AttachmentLink
	{
		public AttachmentLink()
		{

		}

		public string Name { get; set; }
		public string Alias { get; set; }
		public string Address { get; set; }
		public string Reference { get; set; }
		public string ExtraData { get; set; }
		public AttachmentStoredItem StoredItem { get; set; }
	}

}
