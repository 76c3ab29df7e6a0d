/*
 * Holds a plain progress record and the DrillJump command. The command stores a position and a
 * mouse button and writes them as escaped XML children after the base parameters.
 */
namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Fields are public and mutable, and nothing here updates them. The index and count start at
    /// -1 and the strings start empty until a caller sets them.
    /// </summary>
    public class ProgressInfo
    {
        public bool finished;
        public int currentIndex = -1;
        public int estimatedCount = -1;
        public string currentReport = string.Empty;
        public string errors = string.Empty;
    }

    public class DrillJumpCommand : InstanceDependantCommand
    {
        /// <summary>
        /// mousebutton
        /// </summary>
        private readonly string m_sMouseButton = "";

        /// <summary>
        /// position
        /// </summary>
        private readonly string m_sPosition = "";

        #region Methode...

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="mouseButton">Mousebutton</param>
        public DrillJumpCommand(string position, string mouseButton)
        {
            m_sCommandId = "DrillJump";
            m_sPosition = position;
            m_sMouseButton = mouseButton;
        }

        /// <summary>
        /// Dynamische Implementierung der statischen Methode WriteParametersNodeChildren
        /// </summary>
        /// <param name="buffer"></param>
        protected override void OnWriteParametersNodeChildren(ref System.Text.StringBuilder buffer)
        {
            // The base children come first, so position and mousebutton always follow them.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<position>");
            // SecurityElement.Escape turns <, >, &, " and ' into entities, so a position such as
            // "a<b" is written as "a&lt;b" and the XML stays well formed.
            buffer.Append(System.Security.SecurityElement.Escape(m_sPosition));
            buffer.Append("</position>");
            buffer.Append("<mousebutton>");
            buffer.Append(System.Security.SecurityElement.Escape(m_sMouseButton));
            buffer.Append("</mousebutton>");
        }
        #endregion

    }
}
