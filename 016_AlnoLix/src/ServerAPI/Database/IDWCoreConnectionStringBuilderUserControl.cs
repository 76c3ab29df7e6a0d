using System;
using System.Windows.Forms;

namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// datamartwizard connection string builder user control interface
	/// </summary>
	public interface IDWCoreConnectionStringBuilderUserControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Dialog's title
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets the accept button of the visible control
        /// </summary>
        Button AcceptButton { get; }

        /// <summary>
        /// Gets the cancel button of the visible control
        /// </summary>
        Button CancelButton { get; }

        #endregion

        #region Operations

        /// <summary>
        /// Creates the connection string from the control's current settings
        /// </summary>
        /// <returns>The current connection string</returns>
        string GetConnectionString();

        /// <summary>
        /// Returns the connection string associated with the builder object.
        /// </summary>
        /// <param name="bWithPassword">if <see langword="True" /> the string is returned with the password
        /// encoded as <see cref="String" /> of <see cref="Char" />
        /// - otherwise it is encoded like <see cref="String" />
        /// </param>
        /// <returns>
        /// Returns the current connection string - with password if desired.
        /// </returns>
        string GetConnectionString(bool bWithPassword);

        #endregion

        #region Events

        /// <summary>
        /// Occurs when OK button has been clicked
        /// </summary>
        event EventHandler ButtonOkClick;
        /// <summary>
        /// Occurs when Cancel button has been clicked
        /// </summary>
        event EventHandler ButtonCancelClick;

        /// <summary>
        /// Occurs when Help button has been clicked
        /// </summary>
        event EventHandler ButtonHelpClick;

        /// <summary>
        /// Occurs when the control becomes busy
        /// </summary>
        event EventHandler Busy;

        /// <summary>
        /// Occurs when the control becomes ready
        /// </summary>
        event EventHandler Ready;
        #endregion
    }
}
