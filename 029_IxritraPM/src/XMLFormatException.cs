using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Ixritra.PM 
{
	/// <summary>
	/// Marked Serializable and given the protected serialization constructor so the exception can
	/// be serialized and rebuilt.
	/// </summary>
	[Serializable]
	public class XMLFormatException : System.ApplicationException 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XMLFormatException"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="context">The context.</param>
		protected XMLFormatException(SerializationInfo data, StreamingContext context): base(data, context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XMLFormatException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public XMLFormatException(string message): base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XMLFormatException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public XMLFormatException(string message, System.Exception innerException): base(message, innerException)
		{
		}
	}
}
