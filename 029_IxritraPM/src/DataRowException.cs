/*
 * Defines an exception for data row errors, built from a message, a message and inner exception,
 * or serialized data.
 */
using System;

namespace Ixritra.PM
{
  [Serializable]
  public class DataRowException : ApplicationException
  {
    /// <summary>
    /// Rebuilds the exception during deserialization, as serializable exceptions require.
    /// </summary>
    protected DataRowException(System.Runtime.Serialization.SerializationInfo data, System.Runtime.Serialization.StreamingContext context)
      : base(data, context)
    {
    }

    public DataRowException(string message)
      : base(message)
    {
    }

    public DataRowException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
