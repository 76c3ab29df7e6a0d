/*
 * Exception with code 1224 and a resource message formatted with a name. The constructors differ
 * only in whether an inner cause is attached.
 */
using System;

using ZalneZa.Common.Extenders;
using AlnoLix.Resource;

namespace AlnoLix.Tools.Configuration
{
	[Serializable]
	public class RegistrationServiceCertificateException : DWCoreException
	{
		public RegistrationServiceCertificateException(string name) :
			base(1224, Strings_Exceptions.Exp_RegistrationServiceCertificateException.RFormat(name))
		{
		}

		public RegistrationServiceCertificateException(string name, Exception inner) :
			base(1224, inner, Strings_Exceptions.Exp_RegistrationServiceCertificateException.RFormat(name))
		{
		}
	}
}
