namespace Torvodex.Dorveren.SsoProvider2
{
    /// <summary>
    /// Class AccountingEntity
    /// </summary>
    public sealed class AccountingEntity : SecurityObject
    {
        #region Methods (1)

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="description">The description.</param>
        internal void SetDescription(string description)
        {
            // Lets the description be set apart from Load.
            m_description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountingEntity" /> class.
        /// </summary>
        public AccountingEntity()
        {

        }

        #endregion Methods
    }
}
