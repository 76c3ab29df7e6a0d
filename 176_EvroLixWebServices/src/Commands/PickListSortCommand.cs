/*
 * Builds and runs the PickListSort request. The constructor stores the button name and the two
 * coded sort options, the parameter writer sends them as button_name, ascending and sort_by
 * elements, and Execute returns the sorted element list as raw response text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// This command Sorts the Pick List Elements
	/// </summary>
	public class PickListSortCommand : PickListCommand
	{
		readonly string m_strAscDesc    = string.Empty;
		readonly string m_strButtonName = string.Empty;
		readonly string m_strSortBy     = string.Empty;

		/// <summary>
		/// Constructs the PickListSortCommand object
		/// </summary>
		/// <param name="buttonName">Name of the Button</param>
		/// <param name="ascendingDescending">
		/// "0":Ascending, "1":Descending, "2":As Defined In The Model
		/// </param>
		/// <param name="sortBy">
		/// "0":Value, "1":ID, "2":Description, "3":Unique Name, "4":As Defined In The Model
		/// </param>
		public PickListSortCommand(string buttonName, string ascendingDescending, string sortBy)
		{
			m_strButtonName  = buttonName;
			// The codes are stored as given and are not checked against the documented ranges; the
			// server receives them unchanged apart from XML escaping.
			m_strAscDesc     = ascendingDescending;
			m_strSortBy      = sortBy;
			m_sCommandId     = "PickListSort";
		} // PickListSortCommand

		/// <summary>
		/// Writes the PickListSortCommand parameters
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
			buffer.Append("<button_name>" + System.Security.SecurityElement.Escape(m_strButtonName) + "</button_name>");
			// The ascending element carries the whole order code, including the "2" model-order
			// value, not a true/false flag.
			buffer.Append("<ascending>" + System.Security.SecurityElement.Escape(m_strAscDesc) + "</ascending>");
			buffer.Append("<sort_by>" + System.Security.SecurityElement.Escape(m_strSortBy) + "</sort_by>");
		} // OnWriteParametersNodeChildren

        public CommandStatus Execute(out string elements)
        {
            // On failure elements stays empty, the exception is recorded in Result, and Status is
            // returned.
            elements = string.Empty;

            try
            {
                string responseXml = string.Empty;

                base.Execute(out responseXml);

                elements = responseXml;
            }
            catch(System.Exception e)
            {
                Result.AddError(e);
            }

            return this.Status;
        } // Execute

	} // class PickListSortCommand

} // namespace
