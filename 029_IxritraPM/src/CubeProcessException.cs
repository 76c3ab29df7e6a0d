using System;
using System.Runtime.Serialization;

namespace Ixritra.PM
{
	/// <summary>
	/// An exception that can be thrown during the processing of the cube.
	/// </summary>
	[Serializable]
	public class CubeProcessException : System.ApplicationException, ISerializable
	{
		#region Fields

		/// <summary>
		/// Both values are free text from the caller. The message-only constructors leave them
		/// null, and Message then shows empty brackets.
		/// </summary>
		private string _userName;
		private string _serverProcessTime;

		#endregion //Fields

		#region Construction

		/// <summary>
		/// Builds a new instance of the <see cref="CubeProcessException"/>
		/// class with the specified serialized data and context.
		/// </summary>
		/// <param name="data">The serialized data for the object.</param>
		/// <param name="context">The destination context for the serialization.
		/// </param>
		protected CubeProcessException(SerializationInfo data, StreamingContext context) : base(data, context)
		{
			// The keys must match the names written in GetObjectData. A stream written without
			// them makes GetString throw during deserialization.
			this._userName = data.GetString("UserName");
			this._serverProcessTime = data.GetString("ServerProcessTime");
		}

		/// <summary>
		/// Builds a new instance of the <see cref="CubeProcessException"/>
		/// class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public CubeProcessException(string message) : base(message)
		{
		}

		/// <summary>
		/// Builds a new instance of the <see cref="CubeProcessException"/>
		/// class with a specified error message and a reference to the inner 
		/// exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason 
		/// for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the 
		/// current exception.  If the innerException parameter is not 
		/// a null reference, the current exception is raised in a catch
		/// block that handles the inner exception.</param>
		public CubeProcessException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Builds a new instance of the <see cref="CubeProcessException"/>
		/// class with a specified error message, the user performing the
		/// cube operation and the time the server assumed the operation
		/// completed.
		/// </summary>
		/// <param name="message">The error message that explains the reason 
		/// for the exception.</param>
		/// <param name="userName">The name of the user performing the cube
		/// operation.</param>
		/// <param name="serverProcessTime">The time the server assumed
		/// the cube operation completed.</param>
		public CubeProcessException(string message, string userName, string serverProcessTime)
			: base(message)
		{
			_userName = userName;
			_serverProcessTime = serverProcessTime;
		}

		/// <summary>
		/// Builds a new instance of the <see cref="CubeProcessException"/>
		/// class with a specified error message, the user performing the
		/// cube operation, the time the server assumed the operation
		/// completed and a reference to the inner 
		/// exception that is the cause of this exception.</summary>
		/// <param name="message">The error message that explains the reason 
		/// for the exception.</param>
		/// <param name="userName">The name of the user performing the cube
		/// operation.</param>
		/// <param name="serverProcessTime">The time the server assumed
		/// the cube operation completed.</param>
		/// <param name="innerException">The exception that is the cause of the 
		/// current exception.  If the innerException parameter is not 
		/// a null reference, the current exception is raised in a catch
		/// block that handles the inner exception.</param>
		public CubeProcessException(string message, string userName, string serverProcessTime, Exception innerException)
			: base(message, innerException)
		{
			_userName = userName;
			_serverProcessTime = serverProcessTime;
		}

		#endregion //Construction

		#region Properties

		/// <summary>
		/// The name of the user performing the operation.
		/// </summary>
		public string UserName
		{
			get
			{
				return _userName;
			}
		}

		/// <summary>
		/// The time the server assumed the operation completed.
		/// </summary>
		public string ServerProcessTime
		{
			get
			{
				return _serverProcessTime;
			}
		}

		/// <summary>
		/// Gets the message of the exception, followed by the name of the
		/// user and the time of the operation.
		/// </summary>
		/// <value>A string that describes operation.</value>
		public override string Message
		{
			get
			{
				// The user and time are always appended, even when null. Example: base message
				// "Failed." with user "u1" and time "t1" gives "Failed. UserName=[u1],
				// Time=[t1].".
				string message = base.Message + 
					" UserName=[" + _userName + 
					"], Time=[" + _serverProcessTime + 
					"].";
				return message;
			}
		}

		#endregion //Properties

		#region ISerializable Members

		/// <summary>
		/// Allows an exception to control its own serialization process.
		/// </summary>
		/// <param name="data">Stores all the data needed to serialize the 
		/// specified object.</param>
		/// <param name="context">Describes the source and destination of the 
		/// serialized object.</param>
		void ISerializable.GetObjectData(SerializationInfo data, StreamingContext context)
		{
			// Base data is written first, so the protected constructor can restore the base fields
			// through base(data, context) before it reads the two extra values.
			base.GetObjectData(data, context);

			// These key names must stay in step with the ones read in the deserialization
			// constructor.
			data.AddValue("UserName", _userName);
			data.AddValue("ServerProcessTime", _serverProcessTime);
		}

		#endregion //ISerializable Members
	}
}
