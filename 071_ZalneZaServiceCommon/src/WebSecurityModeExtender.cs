using ZalneZa.Common.Extenders;
using ZalneZa.Service.Common.Resources;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Provides extender methods for <see cref="WebSecurityMode"/> enumeration.
	/// </summary>
	public static class WebSecurityModeExtender
	{
		/// <summary>
		/// Returns localized caption of the specified web security mode.
		/// </summary>
		/// <param name="mode">Web security mode.</param>
		/// <returns>
		/// The localized caption of the specified web security mode.
		/// </returns>
		public static string Caption(this WebSecurityMode mode)
		{
			// The resource key is built from the enum member name, for example
			// "WebSecurityMode_Windows_Name"; renaming a member requires renaming its resource
			// entry too.
			return Strings.ResourceManager.GetString("WebSecurityMode_{0}_Name", mode);
		}

		/// <summary>
		/// Returns localized description of the specified web security mode.
		/// </summary>
		/// <param name="mode">Web security mode.</param>
		/// <returns>
		/// The localized description of the specified web security mode.
		/// </returns>
		public static string Description(this WebSecurityMode mode)
		{
			// Same key convention as Caption, with a "_Description" suffix.
			return Strings.ResourceManager.GetString("WebSecurityMode_{0}_Description", mode);
		}
	}
}
