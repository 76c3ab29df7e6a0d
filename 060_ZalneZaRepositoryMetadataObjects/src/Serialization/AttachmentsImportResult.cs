using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
	/// <summary>
	/// Represents the result of importing of the attachments
	/// </summary>
	public class AttachmentsImportResult 
	{
		/// <summary>
		/// Errors are only added through AddError, and callers read them through Errors.
		/// </summary>
		private readonly List<AttachmentImportErrorInfo> _errors = new List<AttachmentImportErrorInfo>();	

		/// <summary>Gets the number of imported attachments that were added without any change.</summary>
		public int AddedCount { get; set; }

		/// <summary> Gets the number of imported attachments that would cause a name conflict and therefore had their name changed. </summary>
		public int NameChangedCount { get; set; }

		/// <summary>Gets the number of imported attachments that would cause an overwrite and therefore overwritten the existing attachment.</summary>
		public int OverwrittenCount { get; set; }

		/// <summary>Gets the number of imported attachments that would cause a conflict and therefore were skipped.</summary>
		public int SkippedCount { get; set; }

		/// <summary>Gets list of errors that occured during the import.</summary>
		public IList<AttachmentImportErrorInfo> Errors
		{
			get { return _errors; }
		}

		/// <summary>Gets a value indicating whether any errors occured during the import.</summary>
		public bool AnyErrors
		{
			get { return _errors.Count > 0; }
		}

		/// <summary> Gets a value indicating whether any conflicts occured during the import. </summary>
		public bool AnyConflicts
		{
			// Plain additions do not count as conflicts. Any renamed, overwritten or skipped
			// attachment does, including one skipped because of an error.
			get { return NameChangedCount > 0 || OverwrittenCount > 0 || SkippedCount > 0; }
		}

		/// <summary>
		/// Records one failed attachment. The import also adds one to SkippedCount for it.
		/// </summary>
		internal void AddError(string attachmentName, Exception exception)
		{
			_errors.Add(new AttachmentImportErrorInfo(attachmentName, exception));
		}
	}
}
