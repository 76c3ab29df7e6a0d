/*
 * Builds the PickListDeSelectElementByName request, which names the pick list button and the
 * element to deselect, and runs it, returning the server's pick list response as raw text. Execute
 * catches any failure, records it in Result and returns the command's Status.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// This command de-selects a single element by name from the Pick List Control
	/// </summary>
	public class PickListDeSelectElementByNameCommand : PickListCommand
	{
		readonly string m_strButtonName = string.Empty;
        readonly string m_strElementName = string.Empty;
        
		/// <summary>
		/// Constructs the PickListDeSelectElementByNameCommand Object
		/// </summary>
		/// <param name="buttonName">Name of the Button</param>
		/// <param name="elementName">Name of the Element to be de-selected</param>
		public PickListDeSelectElementByNameCommand(string buttonName, string elementName)
		{
			m_strButtonName  = buttonName;
            // The element name is escaped here, once, with & replaced first so the entities added
            // for <, > and " are not escaped again: "A&B<C" becomes "A&amp;B&lt;C". A null
            // elementName throws here.
            m_strElementName = elementName.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;"); 
            m_sCommandId     = "PickListDeSelectElementByName";
		} // PickListDeSelectElementByNameCommand

		/// <summary>
		/// Writes the PickListDeSelectElementByNameCommand parameters
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
            buffer.Append("<button_name>"  + System.Security.SecurityElement.Escape(m_strButtonName)  + "</button_name>");
            // The element name is appended without SecurityElement.Escape because the constructor
            // already escaped it; escaping it again would turn &amp; into &amp;amp;.
            buffer.Append("<element_name>" + m_strElementName + "</element_name>");
		} // OnWriteParametersNodeChildren

        /// <summary>
        /// Executes the PickListDeSelectElementByNameCommand on the web service. Writes the resultant pick list document
        /// </summary>
        /// <param name="result">The resultant pick list</param>
        public CommandStatus Execute(out string result)
        {
            result = string.Empty;
			try
			{
				string responseXml = string.Empty;

				base.Execute(out responseXml);

                result = responseXml;
			}
			catch(System.Exception e)
			{
				Result.AddError(e);
			}

            return this.Status;
        } // Execute

	} // class PickListDeSelectElementByNameCommand

} // namespace
