using System.Text;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Common base class for <see cref="AttachmentsReader"/> and <see cref="AttachmentsWriter"/>
	/// </summary>
	internal abstract class AttachmentsReaderWriterBase
	{
		/// <summary>
		/// All XML entries in the archive are encoded and decoded as UTF-8.
		/// </summary>
		protected Encoding Encoding { get { return Encoding.UTF8; } }
	}
}
