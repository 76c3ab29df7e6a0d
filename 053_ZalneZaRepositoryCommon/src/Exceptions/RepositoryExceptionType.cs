namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Event ids of the repository model exceptions, taken from the LogId ranges.
    /// </summary>
    public enum RepositoryExceptionType
    {
        EmptyMemberPropertyException = LogId.EmptyMemberProperty
    }
}
