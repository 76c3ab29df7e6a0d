namespace AlnoLix.ServerAPI.Log
{
    /// <summary>
    /// This interface solves the issue with the DumpAsString method,
    /// hence the DumpString method we don't know from where it has been inherited (they haven't got a common base type)
    /// </summary>      
    /// 
    public interface IDumpable
    {
        /// <summary>
        /// Gives unrelated types one common call for writing their state as text.
        /// </summary>
        string DumpAsString();
    }
}
