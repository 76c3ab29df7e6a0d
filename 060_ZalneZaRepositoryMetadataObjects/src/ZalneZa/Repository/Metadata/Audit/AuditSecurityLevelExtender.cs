using System;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Audit
{
	/// <summary>
	/// Provides the resource captions of the audit security levels.
	/// </summary>
	public static class AuditSecurityLevelExtender
	{
		/// <summary>
		/// The resource key is "AuditSecurityLevel_" followed by the enum name; a missing resource
		/// yields null.
		/// </summary>
		public static string Caption(this AuditSecurityLevel value)
		{
			return Strings_Metadata.ResourceManager.GetString(String.Format("AuditSecurityLevel_{0}", value));
		}
	}
}
