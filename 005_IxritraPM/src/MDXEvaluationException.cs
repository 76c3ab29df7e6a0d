/*
 * Signals a failure while evaluating an MDX expression. It has a message-only constructor, a
 * wrapping constructor, and the protected serialization constructor that rebuilds the serializable
 * exception from stored data.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Ixritra.PM
{
	/// <summary>
	/// Exception raised while evaluating an MDX expression.
	/// </summary>
	[Serializable()]
	public class MDXEvaluationException : System.ApplicationException
	{
		protected MDXEvaluationException(SerializationInfo data, StreamingContext context):base(data, context)
		{
		}

		public MDXEvaluationException(string message) : base(message)
		{
		}

		public MDXEvaluationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
