/*
 * Builds the command that tells the server a point-of-view select now has a new index. It writes
 * the select id and the index into the parameters node, after whatever the base class writes
 * there.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// A command to set values from an existing point-of-view-selection (combobox/select) directly from report.
    /// </summary>
    /// <see cref="EvroLix.WSDataProvider.Commands.PovSelChange"/>
    public class PovSelChangeCommand : InstanceDependantCommand
    {
        #region Constructors

        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="povID">Id of pov-select on server side</param>
        /// <param name="index">The new selected index for this select</param>
        public PovSelChangeCommand(string povID, string index)
            : base()
        {
            m_sCommandId = "PovSelChange";
            m_sPovID = povID;
            m_sIndex = index;
        }

        #endregion Constructors

        #region Private attributes

        /// <summary>
        /// Id of the pov-select on server side.
        /// </summary>
        private readonly string m_sPovID = "";

        /// <summary>
        /// The new selected index for this select.
        /// </summary>
        private readonly string m_sIndex = "";

        #endregion Private attributes

        #region Overridden

        /// <summary>
        /// Both values are escaped with SecurityElement.Escape, so characters such as &lt; and
        /// &amp; become entities; for example, id "a&lt;b" is written as
        /// "&lt;pov_id&gt;a&amp;lt;b&lt;/pov_id&gt;". The index is a string and is neither parsed
        /// nor checked here.
        /// </summary>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // The base children are written first, so these two elements always follow the
            // instance-dependent parameters.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<pov_id>");
            buffer.Append(System.Security.SecurityElement.Escape(m_sPovID));
            buffer.Append("</pov_id>");
            buffer.Append("<index>");
            buffer.Append(System.Security.SecurityElement.Escape(m_sIndex));
            buffer.Append("</index>");
        }

        #endregion Overridden
    }
}
