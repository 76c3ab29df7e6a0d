using System;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Provides information about an error that occurred during importing attachments
	/// </summary>
	public class AttachmentImportErrorInfo 
	{
		/// <summary>Initializes a new instance of the <see cref="AttachmentImportErrorInfo"/> class.</summary>
		/// <param name="attachmentName">Name of the attachment</param>
		/// <param name="exception">The exception that occured</param>
		public AttachmentImportErrorInfo(string attachmentName, Exception exception)
		{
			// Both values are stored as given, and either may be null.
			AttachmentName = attachmentName;
			Exception = exception;
		}
	
		/// <summary>Gets name of the attachment whose import caused the error.</summary>
		public string AttachmentName { get; private set; }

		/// <summary>Gets the exception that occured during the import.</summary>
		public Exception Exception { get; private set; }
	}
}
