using System;
using System.IO;
using System.DirectoryServices;
using System.Net;
using System.Security;

using EvroLix.WebConfiguration.Security.Certificates;
using EltaNor.WindowsSecurity;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// Provide some function for common security task
	/// </summary>
    public sealed class SecurityHelper
	{
		// no ctor for SecurityHelper
        private SecurityHelper()
		{
		}

		/// <summary>
		/// Check if the permissions are granted
		/// </summary>
		/// <param name="bits">permission</param>
		/// <param name="bitsExpected">Expected permission</param>
		/// <returns>true : checked false : failed</returns>
		internal static bool checkPermissions(UInt32 bits, UInt32 bitsExpected)
		{
			// Every bit of bitsExpected must be set in bits, and extra bits are ignored. For
			// example, bits 0x7 passes with bitsExpected 0x5 but fails with 0x9. A bitsExpected of
			// 0 always passes.
			if ((bits & bitsExpected) == bitsExpected)
				return true;

			return false;
		}
		/// <summary>
		/// for all members of group, check their permission against rightsExpected
		/// </summary>
		/// <param name="sd"></param>
		/// <param name="group"></param>
		/// <param name="rightsExpected"></param>
		/// <returns></returns>
		internal static bool areAllGroupMembersValid(EltaNor.WindowsSecurity.SecurityDescriptor sd, string group, UInt32 rightsExpected)
		{
			bool valid = true;
			string[] members = EltaNor.WindowsSecurity.Win32.GetLocalGroupMembers(group);

			// A null member list or a group with no members counts as valid.
			if ((null != members) && (members.Length > 0))
			{
				UInt32 rights;
				bool hasRights;

				foreach(string member in members)
				{
					rights = sd.GetEffectiveRightsFromAcl(member);
					hasRights = checkPermissions(rights, rightsExpected);
					if (false == hasRights)
					{
						valid = false;
						// The first member without the expected rights decides the result, so the
						// remaining members are not checked.
						break;
					}
				}
			}
			
			return valid;
		}

		/// <summary>
		/// Get the identity of the not impersonated code of the IIS application
		/// </summary>
		/// <param name="iisapp"></param>
		/// <returns></returns>
        internal static Sid getIISNotImpersonatedCodeIdentity(IISApplication iisapp)
		{
			return  iisapp.GetNotImpersonatedCodeIdentity(iisapp);
		}

		/// <summary>
		/// Extract CN value from certificate subject
		/// </summary>
		/// <param name="certificateSubject"></param>
		/// <returns>CN value</returns>
		internal static string ExtractCnValue(string certificateSubject)
		{
			string[] notSplitted = certificateSubject.Split(new Char[]{','});

			foreach (string str in notSplitted)
			{
				if (String.Compare("CN=",str.Substring(0,3),true) == 0 )
				{
					return str.Remove(0,3);
				}
			}
			// Returned when no comma-separated part begins with "CN=", which is compared
			// case-insensitively.
			return "";
		}

		/// <summary>
		/// Validates URL
		/// </summary>
		/// <param name="url">URL</param>
		/// <param name="serverName">Server name</param>
		/// <param name="policy">Returns Certificate Policy class object</param>
		/// <returns>Validation result</returns>
		public static UrlTestResult ValidateUrl(string url, string serverName, 
			out CertificatePolicy policy)
		{
			policy = null;

			// store the current connecdtion policy
			System.Net.ICertificatePolicy certPolicy = ServicePointManager.CertificatePolicy;

			// create our own policy object
			policy = new CertificatePolicy(serverName);
			
			// instruct the system to use it
			ServicePointManager.CertificatePolicy = policy;
			
			// create a web request
			System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) WebRequest.Create(url);
			// The connection is not kept open after this single probe request.
			request.KeepAlive = false;
			
			// The policy set above applies to the whole process until the finally block restores
			// it, so any other request made in the meantime also goes through it.
			try
			{	// issue a get response from the url
				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse) request.GetResponse();
				// read its content just to make sure it works
				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream );
				reader.ReadToEnd();
				reader.Close();
				responseStream.Dispose();
				
				return UrlTestResult.OK;
			}
			catch (Exception )
			{			
				// The policy was never consulted, so the failure came before any certificate
				// check. Plain HTTP URLs always end up here on any error, including error status
				// responses.
				if (!policy.IsCertificateValidateCalled)
					return UrlTestResult.ServerOrPortOrDomainError;
				else if (policy.CertificateProblem != CertificateProblem.CertOK)
				{
					if (policy.CertificateProblem == CertificateProblem.CertCN_NO_MATCH)
						return UrlTestResult.ServerNameAndCertificateNameMismatch;
					else
						return UrlTestResult.UndefinedCertificateError;
				}
				
				// In case CertificateProblem is "CertOK" exception was thrown but certificate is OK
				// treat it as valid
				return UrlTestResult.OK;
			}
			finally
			{
				ServicePointManager.CertificatePolicy = certPolicy;
			}
		}
	}
}
