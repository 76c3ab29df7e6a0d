using System;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Error handling interface to be used by the StringsControl.
	/// </summary>
	public interface IStringsControlErrorHandler
	{
		/// <summary>
		/// Method to handle an information.
		/// </summary>
		/// <param name="message">information message object</param>
		void Info(string message);

		/// <summary>
		/// Method to handle a warning.
		/// </summary>
		/// <param name="message">warning message object</param>
		/// <param name="e">exception object</param>
		void Warning(string message, Exception e);
		
		/// <summary>
		/// Method to handle an error.
		/// </summary>
		/// <param name="message">error message object</param>
		/// <param name="e">exception object</param>
		void Error(string message, Exception e);

		/// <summary>
		/// Method to put a question.
		/// </summary>
		/// <param name="question">question message object</param>
		/// <returns> MessageBox such as YES/NO/Cancel</returns>
		DialogResult Question(string question);
	}
}
