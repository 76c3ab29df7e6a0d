using System.Data;

namespace AlnoLix.ServerAPI.Database {
    /// <summary>
    /// Raw SQL execution. Execute returns rows, while ExecuteNonQuery discards any result.
    /// </summary>
    public interface ISqlExec {
        
		#region Methods:Public

		/// <summary>
        ///   Executes a non query.
        /// </summary>
        /// <param name="sql">The SQL statement.</param>
        void ExecuteNonQuery(string sql);

        /// <summary>
        /// Executes the object with the given sql.
        /// </summary>
        /// <param name="sql">Sql statement to execute.</param>
        /// <returns>
        /// A <see cref="DataTable" /> object which represents the result of the given sql statement.
        /// </returns>
        DataTable Execute(string sql);

		#endregion Methods:Public
	}
}
