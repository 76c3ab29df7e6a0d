/*
 * Builds a DragDrop command whose parameters node carries a Drag element and a Drop element after
 * whatever the base class writes there.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    public class DragDropCommand : InstanceDependantCommand
    {
        /// <summary>
        /// Drag
        /// </summary>
        private readonly string m_sDrag = "";

        /// <summary>
        /// Drop
        /// </summary>
        private readonly string m_sDrop = "";

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="mouseButton">Mousebutton</param>
        public DragDropCommand(string position, string mouseButton)
        {
            // The constructor argument named position becomes the Drag value, and mouseButton
            // becomes the Drop value.
            m_sCommandId = "DragDrop";
            m_sDrag = position;
            m_sDrop = mouseButton;
        }

        #endregion

        #region Member

        /// <summary>
        /// Dynamische Implementierung der statischen Methode WriteParametersNodeChildren
        /// </summary>
        /// <param name="buffer"></param>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // The base children are written first, so Drag and Drop always follow them inside the
            // parameters node.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<Drag>");
            buffer.Append(m_sDrag);
            buffer.Append("</Drag>");
            buffer.Append("<Drop>");
            buffer.Append(m_sDrop);
            buffer.Append("</Drop>");
        }

        #endregion
    }
}
