using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Ixritra.PM.Security
{
	/// <summary>
	/// The server certificate check the Ixritra web services set for their outgoing https
	/// calls: a certificate is taken when it has no policy error, as without a handler.
	/// </summary>
	public class CertificatePolicy
	{
		private CertificatePolicy()
		{
		}

		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}
	}
}
