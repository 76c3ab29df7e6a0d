/*
 * Exception for an enum argument whose value is not one of the enum's members. Its constructors
 * take no message, a given message, or build one from the argument name, the bad value and the
 * enum type. The protected constructor and GetObjectData let it cross serialization boundaries; it
 * stores nothing beyond the base class.
 */
#region Using Declarations

using System;
using System.Resources;
using System.Runtime.Serialization;

#endregion //Using Declarations

namespace Ixritra.PM
{
    /// <summary>
    /// Exception to throw for invalid enum values
    /// </summary>
    [Serializable]
    public class InvalidEnumValueException : ApplicationException, ISerializable 
	{

		#region Construction

		/// <summary>
		/// Deserialization constructor 
		/// </summary>
		/// <param name="data">SerializationInfo</param>
		/// <param name="context">Streaming context</param>
		protected InvalidEnumValueException(SerializationInfo data, StreamingContext context)
			: base(data, context)
		{
		}

		/// <summary>
		/// Creates an invalid enum exception with no parameters set.
		/// </summary>
		public InvalidEnumValueException()
		{
		}
    
		/// <summary>
		/// Creates an invalid enum exception with a message
		/// </summary>
		/// <param name="message">The message.</param>
		public InvalidEnumValueException(string message) : base(message, null) 
		{
		}


		/// <summary>
		/// Creates an invalid enum exception with a message
		/// </summary>
		/// <param name="argumentName">Name of the enum variable</param>
		/// <param name="invalidValue">value that is invalid</param>
		/// <param name="enumClass">enum type</param>
		public InvalidEnumValueException(string argumentName, string invalidValue, 
			System.Type enumClass)
			: base(string.Format(DefaultMessageTemplate, invalidValue,
								 argumentName, enumClass.ToString()), null) 
		{
		}


		#endregion

		#region Serialization

		/// <summary>
		/// Serializes this object (converts it to a byte stream) for use
		/// when passing the object across the wire or another process boundary.
		/// </summary>
		/// <param name="data">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[System.Security.Permissions.SecurityPermission(
			 System.Security.Permissions.SecurityAction.Demand, 
			 Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo data, StreamingContext context)
		{
			// No additional serialization is required.
			base.GetObjectData(data, context);
		}


		/// <summary>
		/// {0} is the bad value, {1} the argument name (used three times) and {2} the enum type.
		/// For argumentName mode, invalidValue 7 and typeof(DayOfWeek) the text is: Enum argument
		/// value '7' is not valid for mode.  mode should be a value from System.DayOfWeek., then a
		/// new line and Parameter name: mode.
		/// </summary>
		private static readonly string DefaultMessageTemplate = "Enum argument value " + 
			"'{0}' is not valid for {1}.  {1} should be a value from {2}.\r\nParameter name: {1}";

		#endregion // Serialization

	}
}
