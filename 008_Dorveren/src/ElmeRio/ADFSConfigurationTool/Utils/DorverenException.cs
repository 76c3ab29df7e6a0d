using System;
using System.ServiceModel;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Utils
{
    /// <summary>
    /// Provides a method to handle exceptions in order to show customized messages hadling fault contract exceptions 
    /// by using a custom exception dialog window
    /// </summary>
    public class DorverenException
    {
        /// <summary>
        /// This method displayes a custom exception dialog window showing exception message and callstack of the exception.
        /// </summary>
        /// <param name="excp">Exception to handle</param>
        public static void ShowDorverenException(Exception excp)
        {
            // No user message is shown. ShowDialog blocks until the user closes the window.
            FrmException frmException= new FrmException(excp.Message, excp.StackTrace);
            frmException.ShowDialog();            
        }

        /// <summary>
        /// This method displayes a custom exception dialog window showing exception message and callstack of the exception
        /// </summary>
        /// <param name="excp">Exception to handle</param>
        /// <param name="userMessage">Message to be displayed to the user</param>
        /// <remarks>Generic method to handle exceptions in addition to fault contract exceptions</remarks>
        public static void ShowDorverenException(Exception excp, string userMessage)
        {
            // FaultException<T> derives from FaultException, so typed faults also enter this
            // branch.
            if (excp is FaultException)
            {
                // Only faults carrying ExceptionDetail get detail text. Other typed faults and
                // untyped faults use the plain dialog below.
                FaultException<ExceptionDetail> faultExcep = excp as FaultException<ExceptionDetail>;
                if (faultExcep != null && faultExcep.Detail != null)
                {
                    // Only one level of nesting is shown. The first inner exception is preferred
                    // over the outer detail.
                    if (faultExcep.Detail.InnerException != null)
                    {
                        // nested exceptions: inner plus outer exceptions
                        FrmException frmException = new FrmException(excp.Message, faultExcep.Detail.InnerException.Type + ":" + faultExcep.Detail.InnerException.Message, excp.StackTrace, userMessage);
                        frmException.ShowDialog();
                    }
                    else
                    {
                        FrmException frmException = new FrmException(excp.Message, faultExcep.Detail.Type + ":" + faultExcep.Detail.Message, excp.StackTrace, userMessage);
                        frmException.ShowDialog();
                    }
                }
                else
                {
                    FrmException frmException = new FrmException(excp.Message, excp.StackTrace, userMessage);
                    frmException.ShowDialog();
                }
            }
            else
            {
                FrmException frmException = new FrmException(excp.Message, excp.StackTrace, userMessage);
                frmException.ShowDialog();
            }
        }

        /// <summary>
        /// Displayes a custom exception dialog window showing additional message and user friendly message for the user.
        /// </summary>
        /// <param name="additionalMessage">Additional message to be displayed in the exception window</param>
        /// <param name="userMessage">for display</param>
        /// <remarks>Generic method to handle exceptions in addition to fault contract exceptions</remarks>
        public static void ShowDorverenException(string additionalMessage, string userMessage)
        {
            // No exception is involved, so the stack trace section is left empty.
            FrmException frmException = new FrmException(additionalMessage, string.Empty, userMessage);
            frmException.ShowDialog();
        }
    }
}
