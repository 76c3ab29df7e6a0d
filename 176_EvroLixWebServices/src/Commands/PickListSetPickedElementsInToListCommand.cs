/*
 * Sends the PickListSetPickedElementsInToList command with the name of the pressed button and
 * returns the HTML result text that the base pick-list command produces.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Get valid pickmember for web client
    /// </summary>
    public class PickListSetPickedElementsInToListCommand : PickListCommand
    {
        #region Private variables

        private readonly string m_strButtonName = string.Empty;
        #endregion

        #region Constructor

        public PickListSetPickedElementsInToListCommand(string buttonName)
        {
            m_strButtonName = buttonName;
            m_sCommandId = "PickListSetPickedElementsInToList";
        }

        #endregion

        #region CommandXml writing interface

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<button_name>");
            // The button name is XML-escaped, so characters such as < or & keep the command XML
            // well formed.
            buffer.Append(System.Security.SecurityElement.Escape(m_strButtonName));
            buffer.Append("</button_name>");
        }

        #endregion

        #region Executing interface

        /// <summary>
        /// htmlResult starts empty and keeps that value if the base call throws; the exception is
        /// then recorded in Result, and the resulting Status is returned instead of being thrown.
        /// </summary>
        public CommandStatus Execute(out string htmlResult)
        {
            htmlResult = string.Empty;
            try
            {
                string result = string.Empty;
                base.Execute(out result);
                htmlResult = result;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return Status;
        }
        #endregion
    }
}
