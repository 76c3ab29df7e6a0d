/*
 * Exception type for manager-level failures that adds no state or behaviour of its own. Every
 * constructor forwards its arguments unchanged to CommonException, in variants taking a plain
 * message, format arguments, or an inner DbException or general Exception.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
	/// <summary>
	/// <para>Exception for manager.</para>
	/// </summary>
	[Serializable]
	public class ManagerException : CommonException
	{
		public ManagerException(Type type, int eventId, string message)
			: base(type, eventId, message)
		{
		}

		public ManagerException(Type type, int eventId, string message, params object[] args)
			: base(type, eventId, message, args)
		{
		}

		public ManagerException(Type type, int eventId, DbException ex, string message)
			: base(type, eventId, ex, message)
		{
		}

		public ManagerException(Type type, int eventId, Exception ex, string message)
			: base(type, eventId, ex, message)
		{
		}

		public ManagerException(Type type, int eventId, DbException ex, string message, params object[] args)
			: base(type, eventId, ex, message, args)
		{
		}

		public ManagerException(Type type, int eventId, Exception ex, string message, params object[] args)
			: base(type, eventId, ex, message, args)
		{
		}

		/// <summary>
		/// Deserialization constructor; it lets the [Serializable] exception be rebuilt from
		/// SerializationInfo.
		/// </summary>
		protected ManagerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
