/*
 * Shows the create-hyperblock dialog and keeps its settings. The constructor stores the
 * application connection and creates a fresh HyperBlockSettings object. Run passes both to
 * CreateHyperblockDialog and shows it modally over the application's main window. Afterwards the
 * HyperBlockSettings property returns the same object the dialog was given.
 */
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.ObjectModel;

namespace EvroLix.SpreadsheetDialogs.HyperBlockWizard
{
    /// <summary>
    /// Class for controlling flow for hyperblock wizard
    /// </summary>
	public class HyperBlockWizard
	{
        #region private members
        private IApplicationConnection _appConnection;
        private HyperBlockSettings _settings;
        #endregion

        #region properties
        public HyperBlockSettings HyperBlockSettings
        {
            get
            {
                return _settings;
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Creates new instance of HyperBlockWizard
        /// </summary>
        /// <param name="appConnection">application connection data</param>
        public HyperBlockWizard(IApplicationConnection appConnection)
            
        {
            _appConnection = appConnection;
            _settings = new HyperBlockSettings();
        }
        #endregion

        #region public API
        /// <summary>
        /// Returns true only when the dialog closes with OK. Any other result, such as Cancel,
        /// gives false.
        /// </summary>
        public bool Run()
        {
            CreateHyperblockDialog wizard = new CreateHyperblockDialog(_appConnection, _settings);

            DialogResult result = wizard.ShowDialog(_appConnection.Parent.MainWindow);
            
            return (result == DialogResult.OK);
        }
        #endregion
	}
}
