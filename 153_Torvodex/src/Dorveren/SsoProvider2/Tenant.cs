namespace Torvodex.Dorveren.SsoProvider2
{
    /// <summary>
    /// Class Tenant
    /// </summary>
    public sealed class Tenant : SecurityObject
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="Tenant" /> class.
        /// </summary>
        public Tenant()
        {

        }

        #endregion Constructors
    }
}
