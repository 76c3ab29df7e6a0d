namespace Torvodex.Dorveren.SsoProvider2
{
    /// <summary>
    /// Class User
    /// </summary>
    public sealed class User : SecurityObject
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        public User()
        {

        }

        #endregion Constructors
    }
}
