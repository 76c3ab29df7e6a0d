/*
 * Defines the connection-string builder's exceptions. A base type passes an error number and a
 * message to DWCoreException. A subclass raised for a disallowed parameter uses number 1900 and a
 * resource message, and passes the parameter name as an argument.
 */
using System;
using SysException = System.Exception;
using Resource = AlnoLix.Resource.Strings_Exceptions;

namespace AlnoLix.Tools
{
	[Serializable]
	public class DWCoreConnectionStringBuilderException : DWCoreException 
	{
		/// <summary>
		/// The public constructor fixes the error number at 1999; subclasses choose their own
		/// number through the protected overloads.
		/// </summary>
		public DWCoreConnectionStringBuilderException(string message) : base(1999, message) { }
		protected DWCoreConnectionStringBuilderException(int errorNumber, string message) : base(errorNumber, message) { }
		protected DWCoreConnectionStringBuilderException(int errorNumber, string message, params object[] args) : base(errorNumber, message, args) { }


	}

	/// <summary>Wird geworfen, wenn Connectionstring unzulässige Elemente enthält.</summary>
	[Serializable]
	public class InvalidConnectionStringParameterException : DWCoreConnectionStringBuilderException
	{
		/// <summary>Elemente, die im ConnectionString aber nicht enthalten sein dürfen</summary>
		public InvalidConnectionStringParameterException(string parameter) : base (1900, AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreConnectionStringBuilder_InvalidParameter, parameter) { }
	}
}
