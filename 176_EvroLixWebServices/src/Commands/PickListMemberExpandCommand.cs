using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{

	/// <summary>
	/// PickList Member Expand Command class
	/// </summary>
    public class PickListMemberExpandCommand : PickListCommand
    {
        /// <summary>
        /// cell
        /// </summary>
		private readonly string m_strCell = "";
        /// <summary>
        /// index
        /// </summary>
		private readonly string m_strIndex = "";

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cell">cell name</param>
        /// <param name="index">index</param>
		public PickListMemberExpandCommand( string cell, string index )
		{
			// The cell and index are stored raw and escaped only when written, so they are not
			// escaped twice.
			m_strCell = cell; 
			m_strIndex = index;
			
			m_sCommandId = "PickListMemberExpand";
		}
        #endregion

        #region methods

        #region protected methods
        /// <summary>
        /// write buffer
        /// </summary>
        /// <param name="buffer">buffer</param>
        protected override void OnWriteParametersNodeChildren( ref StringBuilder buffer )
        {
			// The base children are written first, so cell and index follow them in the parameters
			// node.
			base.OnWriteParametersNodeChildren( ref buffer );

			buffer.Append( "<cell>" );
			// Escaping keeps markup characters in the values from breaking the command XML.
			buffer.Append( SecurityElement.Escape( m_strCell ) );
			buffer.Append( "</cell>" );
			buffer.Append( "<index>" );
			buffer.Append( SecurityElement.Escape( m_strIndex ) );
			buffer.Append( "</index>" );
        }
        #endregion

        #endregion
    }
}
