/*
 * Declares an abstract Windows Forms user control for editing a connection string inside a host
 * window. It exposes button-click and Busy/Ready events for a host to subscribe to, along with
 * Title, AcceptButton and CancelButton, and it returns its result through GetConnectionString. All
 * of these members are abstract, so a subclass supplies the controls and builds the text.
 */
using System;
using System.Windows.Forms;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI
{
    public abstract class DWCoreConnectionStringBuilderUserControlBase : UserControl, IDWCoreConnectionStringBuilderUserControl
    {
        /// <summary>
        /// Constructors
        /// </summary>
        #region Constructors

        public DWCoreConnectionStringBuilderUserControlBase()
        {
        }

        /// <summary>
        /// The argument is not used here, so any initial connection string must be applied by the
        /// subclass.
        /// </summary>
        public DWCoreConnectionStringBuilderUserControlBase(string sConnectionString)
        {
        }

        #endregion

        /// <summary>
        /// Properties
        /// </summary>
        #region Properties

        public abstract event EventHandler ButtonOkClick;

        public abstract event EventHandler ButtonCancelClick;

        public abstract event EventHandler ButtonHelpClick;

        public abstract event EventHandler Busy;

        public abstract event EventHandler Ready;

        public abstract string Title
        {
            get;
            set;
        }

        public abstract Button AcceptButton
        {
            get;
        }

        public abstract Button CancelButton
        {
            get;
        }

        #endregion

        /// <summary>
        /// Methodss
        /// </summary>
        #region Methods

        public abstract string GetConnectionString();

        public abstract string GetConnectionString(bool bWithPassword);

        #endregion
    }
}
