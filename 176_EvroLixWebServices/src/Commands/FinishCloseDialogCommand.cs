/*
 * Builds the FinishCloseDialog command, which adds a token element after the base parameters when
 * the command XML is written.
 */
using System;
using System.Text;
using System.Linq;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// This command close dialog frame.
    /// </summary>
    public class FinishCloseDialogCommand : InstanceDependantCommand
    {
        #region Private variables

        /// <summary>
        /// The token is stored at construction and written verbatim into the parameters node.
        /// </summary>
        private readonly String m_sToken = String.Empty;
        #endregion


        #region Constructor

        /// <summary>
        /// creates an appropriate command
        /// </summary>
        public FinishCloseDialogCommand(String token)
        {
            m_sCommandId = "FinishCloseDialog";
            m_sToken = token;
        }

        #endregion

        #region CommandXml writing interface

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // The base parameters are written first, so the token element always follows them
            // inside the parameters node.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<token>");
            buffer.Append(m_sToken);
            buffer.Append("</token>");

        }

        #endregion

    }
}
