/*
 * Wraps database failures in a serializable exception that carries a type and event id.
 * Constructors given a DbException pass their message through FormatException, which adds
 * PostgreSQL error details, while those given a plain Exception pass the message unchanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Text;
using Npgsql;
using ZalneZa.Common.Database.Exceptions;



namespace ZalneZa.Database.PostgreSql.Exceptions
{
	[Serializable]
	public sealed class PostgreDatabaseException : DatabaseException
	{
		public PostgreDatabaseException(Type type, int eventId, string message) : base(type, eventId, message) { }

		public PostgreDatabaseException(Type type, int eventId, string message, params object[] args) : 
			base(type, eventId, message, args) { }

		/// <summary>
		/// Overload resolution picks this over the Exception overload for any DbException argument,
		/// so its message is rewritten by FormatException.
		/// </summary>
		public PostgreDatabaseException(Type type, int eventId, DbException ex, string message) : 
			base(type, eventId, ex, FormatException(message, ex)) { }

		public PostgreDatabaseException(Type type, int eventId, Exception ex, string message) : 
			base(type, eventId, ex, message) { }

		public PostgreDatabaseException(Type type, int eventId, DbException ex, string message, params object[] args) : 
			base(type, eventId, ex, FormatException(message, ex), args) { }

		public PostgreDatabaseException(Type type, int eventId, Exception ex, string message, params object[] args) : 
			base(type, eventId, ex, message, args) { }

		private PostgreDatabaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		static private string FormatException(string message, DbException ex)
		{
			var pgex = ex as NpgsqlException;
			if (pgex != null)
			{
				var sb = new StringBuilder();
				sb.Append(message + "\n");
				// Holds at most one entry: the exception itself when it is a PostgresException.
				// Otherwise it is empty and the result is just the message plus a newline.
				var errors = pgex is PostgresException ? new[] { (PostgresException)pgex } : new PostgresException[0];
				for (int i = 0; i < errors.Length; i++)
				{
					var error = errors[i];
					sb.Append("Index #" + i + "\n");
					sb.Append("ErrorCode: " + error.SqlState + "\n");
					sb.Append("Message: " + error.MessageText + "\n");
					sb.Append("Routine: " + error.Routine + "\n");
					// Prints the error's Line and Position separated by a slash.
					sb.AppendFormat("Source: {0}/{1} \n", error.Line, error.Position);
				}

				return sb.ToString();
			}

			return string.Empty;
		}
	}
}
