/*
 * Defines a command that carries only the id "KeepAlive" and adds no parameters; everything else
 * comes from the base Command.
 */
namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Command to implement keep-alive functionality for Ajax call to the web-service.
    /// </summary>
    /// <see cref="EvroLix.WSDataProvider.Commands.KeepAliveCommand"/>
    public class KeepAliveCommand : Command
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public KeepAliveCommand()
            : base()
        {
            m_sCommandId = "KeepAlive";
        }
    }
}
