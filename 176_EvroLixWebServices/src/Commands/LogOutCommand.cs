/*
 * Builds the LogOut request for a session key, passing empty strings for the other two base
 * constructor arguments, and exposes the generated request XML publicly through Xml, which simply
 * returns the base value.
 */
namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Class LogOutCommand.
    /// </summary>
    public sealed class LogOutCommand : Command
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogOutCommand"/> class.
        /// </summary>
        /// <param name="sSessionKey">The s session key.</param>
        public LogOutCommand(string sSessionKey)
            : base(sSessionKey, string.Empty, string.Empty)
        {
            m_sCommandId = "LogOut";
        } // LogOutCommand

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <value>The XML.</value>
        public string Xml
        {
            get { return base.Xml; }
        }
    } // class LogOutCommand
} // namespace
