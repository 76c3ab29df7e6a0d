/*
 * Lets an SSO provider raise log messages through the WriteLog event.
 */
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
	public delegate void OnSsoProviderLog(object sender, SsoProviderLogEventArgs e);

	[ComVisible(false)]
	public interface ISsoProviderLog
	{
		event OnSsoProviderLog WriteLog;
	}
}
