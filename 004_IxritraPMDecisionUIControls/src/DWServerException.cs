/*
 * Carries a numeric error code alongside its message, and keeps both through serialization and
 * restoration.
 */
using System;

namespace Ixritra.PM.Decision.UIControls
{
	[Serializable]
	public class DWServerException : ApplicationException, System.Runtime.Serialization.ISerializable
	{
		private int _errorCode = 0;
		private string _message;

		public DWServerException(int errorCode, string errorMessage)
			: base(errorMessage)
		{
			_errorCode = errorCode;
			_message = errorMessage;
		}

		protected DWServerException(System.Runtime.Serialization.SerializationInfo data, System.Runtime.Serialization.StreamingContext context)
			: base(data, context)
		{
			// The code comes from the entry added in GetObjectData, while "Message" is the entry
			// the base exception serialization writes from the text given to the base constructor.
			_errorCode = data.GetInt32("ErrorCode");
			_message = data.GetString("Message");
		}

		public int ErrorCode
		{
			get
			{ return _errorCode; }
		}

		public override string Message
		{
			get
			{ return _message; }
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo data, System.Runtime.Serialization.StreamingContext context)
		{
			// The base call stores the standard exception fields, including Message, so only the
			// code is added here.
			base.GetObjectData (data, context);
			data.AddValue("ErrorCode", _errorCode);
		}
	}
}
