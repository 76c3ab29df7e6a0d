namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates special images.
    /// </summary>
    public enum SpecialImages
    {
        /// <summary>
        /// This enum is separate from Images. Values are explicit, so member order doesn't set
        /// them.
        /// </summary>
        PrintWizard = 0,
        TorvodexLogo = 1,
        // The names the client forms (186) use.
        Logotype = TorvodexLogo,
    }

}
