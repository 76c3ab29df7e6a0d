using System;
using System.Runtime.Serialization;

namespace Ixritra.PM.Data
{
	/// <summary>
	/// The exception type for MDX exceptions.
	/// </summary>
	[Serializable()]
	public class MDXException : ApplicationException, ISerializable
	{
		private string _mdx;

		/// <summary>
		/// Required constructor for objects that are exception types.
		/// </summary>
		/// <param name="data">The serialized object data about the exception being thrown.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected MDXException( SerializationInfo data, StreamingContext context )
			: base( data, context )
		{
			// The serialization constructor reads "MDX", so GetObjectData must write the same key.
			this._mdx = data.GetString( "MDX" );
		}

		/// <summary>
		/// Constructor that returns an exception with a message.
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		public MDXException( string message )
			: base( message )
		{
			// empty
		}

		/// <summary>
		/// Constructor that returns an exception with a message with an inner exception.
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		/// <param name="innerException">The exception causing this exception.</param>
		public MDXException( string message, Exception innerException ) : 
			base( message, innerException )
		{
			// empty
		}

		/// <summary>
		/// Constructor that returns an exception with a message.
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		/// <param name="mdx">The MDX string causing the exception.</param>
		public MDXException( string message, string mdx )
			: base( message )
		{
			this._mdx = mdx;
		}

		/// <summary>
		/// Constructor that returns an exception with a message with an inner exception.
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		/// <param name="mdx">The MDX string causing the exception.</param>
		/// <param name="innerException">The exception causing this exception.</param>
		public MDXException( string message, string mdx, Exception innerException ) : 
			base( message, innerException )
		{
			this._mdx = mdx;
		}


		/// <summary>
		/// Returns the MDX string causing the exception.
		/// </summary>
		public string MDX
		{
			get
			{
				return this._mdx;
			}
		}

		/// <summary>
		/// Returns the message, including the MDX causing the exception.
		/// </summary>
		public override string Message
		{
			get
			{
				// Message always appends the MDX; when none was given, the brackets are left
				// empty, as " MDX=[]".
				string message = base.Message + " MDX=[" + _mdx + "]";
				return message;
			}
		}

		/// <summary>
		/// Gets the information required to serialize the specified object.
		/// </summary>
		/// <param name="data">An implementation of the ISerializable interface. This object contains the instance data that will be used in the deserialization of the object.</param>
		/// <param name="context">An implementation of the ISerializable interface. This object contains information about the source of the serialized object.</param>
		void ISerializable.GetObjectData( SerializationInfo data, StreamingContext context )
		{
			// Base data is written first so that Message, the inner exception and the stack
			// survive along with the MDX.
			base.GetObjectData( data, context );
			data.AddValue( "MDX", _mdx );

		}
	}
}
