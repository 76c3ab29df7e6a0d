namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Event ids of the repository connection and transaction exceptions, taken from the LogId ranges.
    /// </summary>
    public enum RepositoryExceptions
    {
        DatabaseConnectionError = LogId.RepositoryConnection,
        UnknownDatabaseStructure = LogId.UnknownDatabaseStructure,
        WrongUserTransaction = LogId.TransactionWrongUser
    }
}
