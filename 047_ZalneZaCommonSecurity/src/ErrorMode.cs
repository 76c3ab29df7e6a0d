namespace ZalneZa.Common.Security
{
    /// <summary>
    /// The kind of a security failure, given as the event id of its exception.
    /// </summary>
    public enum ErrorMode
    {
        Permission = LogId.Security
    }
}
