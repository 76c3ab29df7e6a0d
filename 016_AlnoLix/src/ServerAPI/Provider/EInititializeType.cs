namespace AlnoLix.ServerAPI.Provider
{
    /// <summary>
    /// Access mode used when listing objects. Only DataReadWrite allows writing.
    /// </summary>
    public enum EInititializeType
    {
        /// <summary>
        /// Read Write = 0,
        /// </summary>
        DataReadWrite = 0,

        /// <summary>
        /// ReadOnly = 1,
        /// </summary>
        SsoReadOnly = 1,

        /// <summary>
        /// ReadOnly = 2,
        /// </summary>
        AdminReadOnly = 2
    }
}
