namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// Picks which security model layout to create.
    /// </summary>
    public enum SecurityVersionEnum
    {
        /// <summary>
        /// Create a 2.2x compatible security model.
        /// </summary>
        Security22x,

        /// <summary>
        /// Create a 2.3x compatible security model.
        /// </summary>
        Security23x,

        /// <summary>CAS settings that name no security version.</summary>
        None = -1
    }
}
