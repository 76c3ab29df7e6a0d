
namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// InfoTree Command class
	/// </summary>
    public class InfoTreeCommand : Command
    {
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
		public InfoTreeCommand()
        {
            // Sends the InfoTree command with no extra parameters.
            m_sCommandId = "InfoTree";
        }
        #endregion
    }
}
