/*
 * Builds and runs the PickListSelectAll request for one pick list button. The button name is the
 * only added parameter, written escaped as button_name after the base parameters. Execute returns
 * the server's response, the updated pick list, as raw text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// This command Selects all the Pick List Elements
	/// </summary>
	public class PickListSelectAllCommand : PickListCommand
	{
		readonly string m_strButtonName = string.Empty;

		/// <summary>
		/// Constructs the PickListSelectAllCommand object
		/// </summary>
		/// <param name="buttonName">Name of the Button</param>
		public PickListSelectAllCommand(string buttonName)
		{
			m_strButtonName = buttonName;
			m_sCommandId    = "PickListSelectAll";
		} // PickListSelectAllCommand

		/// <summary>
		/// Writes the PickListSelectAllCommand parameters
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
			buffer.Append("<button_name>" + System.Security.SecurityElement.Escape(m_strButtonName) + "</button_name>");
		} // OnWriteParametersNodeChildren

        /// <summary>
        /// Executes the PickListSelectAllCommand on the web service. Retreives the Pick List after
        /// selecting all elements
        /// </summary>
        /// <param name="result">The resultant pick list</param>
        public CommandStatus Execute(out string result)
		{
			// result stays empty if the base call throws. The error goes to Result, and the method
			// still returns Status rather than rethrowing.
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

	} // class PickListSelectAllCommand

} // namespace
