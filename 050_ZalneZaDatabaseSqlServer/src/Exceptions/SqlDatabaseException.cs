/*
 * Wraps database exceptions for the SQL Server plug-in. When given a DbException, the message
 * passed to the base is rebuilt so that it lists every error carried by a SqlException.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Text;
using ZalneZa.Common.Database.Exceptions;

namespace ZalneZa.Database.SqlServer.Exceptions
{
	[Serializable]
	public sealed class SqlDatabaseException : DatabaseException
	{
		/// <summary>
		/// FormatException runs before the base constructor. For a DbException that is not a
		/// SqlException it returns an empty string, and that empty string becomes the message.
		/// </summary>
		public SqlDatabaseException(Type type, int eventId, DbException ex, string message) :
			base(type, eventId, ex, FormatException(message, ex)) { }

		public SqlDatabaseException(Type type, int eventId, Exception ex, string message) :
			base(type, eventId, ex, message) { }

		private SqlDatabaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		private static string FormatException(string message, DbException ex)
		{
			var sqlEx = ex as SqlException;
			if (sqlEx == null)
			{
				return string.Empty;
			}

			// With two errors the text is the message followed by an "Index #0" block and an
			// "Index #1" block. Each block holds the number, message, procedure and server/line of
			// one error.
			var sb = new StringBuilder(message + "\n");
			for (int i = 0; i < sqlEx.Errors.Count; i++)
			{
				sb.Append("Index #" + i + "\n");
				sb.Append("ErrorNumber: " + sqlEx.Errors[i].Number + "\n");
				sb.Append("Message: " + sqlEx.Errors[i].Message + "\n");
				sb.Append("Procedure: " + sqlEx.Errors[i].Procedure + "\n");
				sb.AppendFormat("Source: {0}/{1}\n", sqlEx.Errors[i].Server, sqlEx.Errors[i].LineNumber);
			}

			return sb.ToString();
		}
	}
}
