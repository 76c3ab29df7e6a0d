/*
 * Base class for database administration connections that read their settings from the argument
 * provider they wrap. It builds an administration object for the provider type that each subclass
 * reports. It sends plain statements and queries through the SQL connection that the subclass
 * exposes. Disposing calls the subclass's Close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolviTix.Repository.AdminTools.Common;
using QuateTo.Tools.CliTools;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Jobs.AdminConnection {
	internal abstract class DbAdminConnection : ArgumentProvider, IDisposable {
		protected DbAdminConnection (IArgumentProvider arguments)
			: base (arguments) {
		}

		protected abstract DatabaseProviderType Provider { get; }

		/// <summary>
		/// The connection string is built from this object's own arguments. The cast throws
		/// InvalidCastException if the administration object created for Provider does not
		/// implement T.
		/// </summary>
		protected T CreateConnection<T> () where T : class, IDatabaseAdministration {
			var connStr = ConnectionStringBuilder.Create (this);
			string connection = connStr.ConnectionString;
			IDatabaseAdministration admin = Administration.DatabaseAdministration (connection, Provider, string.Empty);
			return (T)admin;
		}

		protected abstract IDWCoreSQL SqlConnection { get; }
		protected abstract void Close ();

		public void Dispose () {
			Close ();
		}

		/// <summary>
		/// Each statement is executed separately, in the order given.
		/// </summary>
		public void RunSqlScript (IEnumerable<string> script) {
			IDWCoreSQL conn = SqlConnection;
			foreach (string statement in script) {
				conn.ExecuteNonQuery (statement);
			}
		}

		public DataTable ExecuteReader (string query) {
			DataTable table = SqlConnection.Execute (query);
			return table;
		}

		/// <summary>
		/// Returns true only when the row has exactly one column holding an int, decimal or long;
		/// otherwise value stays -1. A DBNull cell matches none of these types, so it yields false.
		/// Convert.ToInt32 rounds a decimal, so 3.7 gives 4, and it throws OverflowException for a
		/// long outside the int range.
		/// </summary>
		public static bool TryReadSingleValue (DataRow row, out int value) {
			bool result = false;
			value = -1;

			if (row.ItemArray.Length == 1) {
				object o = row.ItemArray [0];
				if (o != null) {
					if (o is int) {
						value = Convert.ToInt32 (o);
						result = true;
					} else if (o is decimal) {
						value = Convert.ToInt32 (o);
						result = true;
					} else if (o is Int64) {
						value = Convert.ToInt32 (o);
						result = true;
					}
				}
			}

			return result;
		}

		public abstract void RunSqlScript (string scriptFile);
		public abstract void CreateSchema (string scriptFile);
		public abstract void DropSchema ();
		public abstract void AttachDatabase ();
		public abstract void DetachDatabase ();
	}
}
