using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace EvroLix.WebConfiguration.Security.Certificates
{
	/// <summary>
	/// This class implements the ICertificatePolicy interface which is used to check the validity of certificates for
	/// secure (https) connections. Certificates with a problem are rejected and the problem is recorded.
	/// </summary>
	public class CertificatePolicy : ICertificatePolicy
	{
		/// <summary>
		/// The server name is kept only as state passed in at construction; no shown member reads
		/// it back.
		/// </summary>
		public CertificatePolicy(string serverName)
		{
			m_strServerName = serverName;
		}

		#region ICertificatePolicy Members

		private CertificateProblem certificateProblem = CertificateProblem.CertUNDEFINED;
		private bool m_blnIsCertificateValidateCalled;
		private string m_strServerName;
		private string m_strIssuedTo;

		/// <summary>
		/// Implementation of the ICertificatePolicy definition.
		/// </summary>
		/// <param name="srvPoint"></param>
		/// <param name="certificate"></param>
		/// <param name="request"></param>
		/// <param name="certificateProblem"></param>
		/// <returns>true, if certificate settings are ok, otherwise false.</returns>
		public bool CheckValidationResult(ServicePoint srvPoint,
			X509Certificate certificate,
			WebRequest request,
			int certificateProblem)
		{
			// This is set before the problem check, so IsCertificateValidateCalled becomes true
			// whether the certificate passes or fails. That lets a caller tell "never checked"
			// apart from a check that ran.
			m_blnIsCertificateValidateCalled = true;
			if (certificateProblem != 0)
			{
				// A nonzero code is cast to the enum without a range check. A code with no named
				// member is still stored, and GetCertificateProblemCodeName reports it as
				// "Unknown".
				this.certificateProblem = (CertificateProblem)certificateProblem;

				// Extract CN (Common Name) from certificate subject, to determine whom the certificate is issued for.
				string strCN = SecurityHelper.ExtractCnValue(certificate.Subject);
				// IssuedTo is only updated when a problem occurs. After a later successful check
				// it still holds the CN from the last failing certificate.
				m_strIssuedTo = strCN;

				// Returning false makes the request reject the certificate, so the https
				// connection fails.
				return false;
			}

			// A zero code means no problem, and this replaces any earlier failure code on the same
			// instance.
			this.certificateProblem = CertificateProblem.CertOK;
			return true;
		}

		/// <summary>
		/// Returns the current certificate problem. A value of CertificateProblem.CertOK indicates that no certificate
		/// problem has occured.
		/// </summary>
		public CertificateProblem CertificateProblem
		{
			get { return certificateProblem; }
		}

		/// <summary>
		/// Returns corresponding problem name for a certificate problem code.
		/// </summary>
		/// <param name="problem"></param>
		/// <returns></returns>
		public static string GetCertificateProblemCodeName(CertificateProblem problem)
		{
			// Enum.GetName returns null for a value with no named member, such as a raw problem
			// code not declared in CertificateProblem.
			string strRetVal = System.Enum.GetName(typeof(CertificateProblem), problem);
			if (strRetVal == null)
			{
				return "Unknown";
			}

			return strRetVal;
		}

		/// <summary>
		/// Indicates whether the one of the CheckValidationResult methods was called or not.
		/// </summary>
		public bool IsCertificateValidateCalled
		{
			get
			{
				return m_blnIsCertificateValidateCalled;
			}
		}

		/// <summary>
		/// Returns the server name of which the certificate is issued to if a problem with the
		/// certificate has occured.
		/// </summary>
		/// <remarks>
		/// This property is not reliable, if a certificate problem has occured for another reason than the certificate is
		/// issued to another server.
		/// </remarks>
		public string IssuedTo
		{
			get
			{
				return m_strIssuedTo;
			}
		}

		#endregion
	}
}
