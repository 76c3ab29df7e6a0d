namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Event ids of the repository component exceptions, taken from the LogId ranges.
    /// </summary>
    public enum RepositoryComponentExceptionId
    {
        NotEnoughPermissions = LogId.NotEnoughPermissions,
        NotSupportedDatabaseVersion = LogId.UnsupportedSchemaVersion,
        DatabaseSchemaUpdateFailed = LogId.UpdateRepositorySchemaFailed,
        /// <summary>The id of AuthenticationException, which the password exceptions derive from.</summary>
        AuthenticationFailed = 2301,
        RepositoryDatabaseOperationException = LogId.StoredProcedureError
    }
}
