/*
 * Application exception carrying a message and optional inner exception; the protected constructor
 * lets this [Serializable] type be rebuilt from serialized data.
 */
using System;

namespace Ixritra.PM
{
	[Serializable]
	public class DataSetException : ApplicationException
	{
		protected DataSetException
			(
			System.Runtime.Serialization.SerializationInfo data,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(data, context)
		{
		}

		public DataSetException(string message) : base(message)
		{
		}

		public DataSetException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
