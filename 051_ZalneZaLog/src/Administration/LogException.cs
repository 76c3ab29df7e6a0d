/*
 * Exception type for the logging layer that adds nothing to CommonException; each constructor
 * passes its type, event id, message and optional format arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Log.Administration
{
	[Serializable]
	public class LogException : CommonException
	{
		public LogException(Type type, int eventId, string message)
			: base(type, eventId, message)
		{
		}

		public LogException(Type type, int eventId, string message, params object[] args)
			: base(type, eventId, message, args)
		{
		}

		protected LogException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
