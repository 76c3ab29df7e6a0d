/*
 * Defines the command that cancels a Book Print wizard operation: the constructor sets its command
 * id and description, it writes no parameters beyond the base ones, and its Execute wraps the base
 * Execute so that an exception is added to Result instead of being thrown.
 */
using System;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Book Print Cancel class
    /// </summary>
    public class BookPrintCancel : BookPrintCommand
    {
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public BookPrintCancel()
        {
            m_sCommandId = "BookPrintWizard_Cancel";
            m_sDescription = "Cancels the current Book Print operation.";
        }
        #endregion

        #region methods

        #region protected methods
        /// <summary>
        /// write buffer
        /// </summary>
        /// <param name="buffer">buffer</param>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public new CommandStatus Execute()
        {
            try
            {
                // The status returned by the base call is not kept; the caller gets this.Status,
                // read after the call.
                base.Execute();
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return this.Status;
        }
        #endregion
        #endregion
    }
}
