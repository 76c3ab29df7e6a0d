/*
 * Builds the PickListMemberChange request for one pick list cell and its index. Both strings are
 * stored as given and written, escaped, as cell and index elements. This class adds no Execute of
 * its own.
 */
using System.Collections.Generic;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// This command moves the Pick List element either up or down
	/// </summary>
	public class PickListMemberChangeCommand : PickListCommand
	{
		readonly string m_strCell  = "";
        readonly string m_strIndex = "";
        
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="cell">The cell to be edited.</param>
        /// <param name="index">The index of the cell to be edited.</param>
        public PickListMemberChangeCommand(string cell, string index)
		{
			m_strCell    = cell;
            m_strIndex   = index;
            m_sCommandId = "PickListMemberChange";
		} // PickListMemberChangeCommand
	
		/// <summary>
		/// Adds a node into the request xml. It will used to 
		/// create the parameter node.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{			
			// The base parameters are written first, so cell and index follow them inside the
			// parameter node.
			base.OnWriteParametersNodeChildren (ref buffer);
            // Add the <cell> node
            buffer.Append("<cell>" + System.Security.SecurityElement.Escape(m_strCell) + "</cell>");
            // Add the <index> node 
            buffer.Append("<index>" + System.Security.SecurityElement.Escape(m_strIndex) + "</index>");
		}
	} // class PickListMemberChangeCommand
} // namespace EvroLix.WebServices.Commands
