/*
 * Defines an exception for the admin tools repository code; every constructor passes its arguments
 * straight to DWCoreException and adds no fields or behavior.
 */
using System;
using System.Runtime.Serialization;
using AlnoLix.Tools;

namespace SolviTix.Repository.AdminTools
{
	/// <summary>
	/// Being internal, it can only be named inside this assembly, so outside code can catch it only
	/// as its base type.
	/// </summary>
	internal class AdminToolsException : DWCoreException
	{
		public AdminToolsException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The params overloads hand the message and argument array to the base unchanged; any use
		/// of the arguments happens there.
		/// </summary>
		public AdminToolsException(string message, params object[] args)
			: base(message, args)
		{
		}

		public AdminToolsException(Exception inner, string message)
			: base(inner, message)
		{
		}

		public AdminToolsException(Exception inner, string message, params object[] args)
			: base(inner, message, args)
		{
		}

		/// <summary>
		/// Type overloads forward the type with the message, optionally with an inner exception as
		/// the cause.
		/// </summary>
		public AdminToolsException(Type type, string message)
			: base(type, message)
		{
		}

		public AdminToolsException(Type type, string message, params object[] args)
			: base(type, message, args)
		{
		}

		public AdminToolsException(Type type, Exception inner, string message)
			: base(type, inner, message)
		{
		}

		public AdminToolsException(Type type, Exception inner, string message, params object[] args)
			: base(type, inner, message, args)
		{
		}

		/// <summary>
		/// The integer id is passed through as given; no range is checked here.
		/// </summary>
		public AdminToolsException(Type type, int id, string message)
			: base(type, id, message)
		{
		}

		public AdminToolsException(Type type, int id, string message, params object[] args)
			: base(type, id, message, args)
		{
		}

		public AdminToolsException(Type type, int id, Exception inner, string message)
			: base(type, id, inner, message)
		{
		}

		public AdminToolsException(Type type, int id, Exception inner, string message, params object[] args)
			: base(type, id, inner, message, args)
		{
		}

		/// <summary>
		/// These id overloads without a Type are protected, so only derived exceptions can call
		/// them.
		/// </summary>
		protected AdminToolsException(int id, string message)
			: base(id, message)
		{
		}

		protected AdminToolsException(int id, string message, params object[] args)
			: base(id, message, args)
		{
		}

		protected AdminToolsException(int id, Exception inner, string message)
			: base(id, inner, message)
		{
		}

		protected AdminToolsException(int id, Exception inner, string message, params object[] args)
			: base(id, inner, message, args)
		{
		}

		/// <summary>
		/// Serialization constructor that the runtime calls with this signature when rebuilding the
		/// exception from SerializationInfo.
		/// </summary>
		protected AdminToolsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
