using System;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using ZalneZa.Common.Database;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.UserInterface.Forms;
using ZalneZa.Common.UserInterface.Resources;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.UserInterface.Controls
{
    /// <summary>
    /// Basic implementation of common user control which provides UI components for IConnectionStringBuilder modification.
    /// It provides features for testing connection, loading and saving data.
    /// </summary>
    public partial class OracleConnectionStringBuilderControl : UserControl, IConnectionStringBuilderControl
    {
        #region Init
        /// <summary>
        /// Creates instance of <see cref="OracleConnectionStringBuilderControl" /> class. 
        /// </summary>
        public OracleConnectionStringBuilderControl()
            : this( CommonDatabase.GetOracleConnectionStringBuilder( null ) )
        {
        }

        /// <summary>
        /// Creates instance of <see cref="OracleConnectionStringBuilderControl" /> class. 
        /// </summary>
        public OracleConnectionStringBuilderControl( string connectionString )
            : this( CommonDatabase.GetOracleConnectionStringBuilder( connectionString ) )
        {
        }

        /// <summary>
        /// Creates instance of <see cref="OracleConnectionStringBuilderControl" /> class. 
        /// </summary>
        /// <param name="connectionStringBuilder">oracle-based connection string control.</param>
        public OracleConnectionStringBuilderControl( IOracleConnectionStringBuilder connectionStringBuilder )
        {
            ArgumentValidator.IsNotNull( "connectionStringBuilder", connectionStringBuilder, null );
            // Must run before InitiliazeControls, which adds the pages to tab pages created here
            // and reads their sizes.
            InitializeComponent();
            InitiliazeControls( connectionStringBuilder );
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets connection page control.
        /// </summary>
        public OracleConnectionPage ConnectionsPage
        {
            get
            {
                return _connectionPage;
            }
        }

        /// <summary>
        /// Gets options page control.
        /// </summary>
        public OracleOptionsPage OptionsPage
        {
            get
            {
                return _optionsPage;
            }
        }
        #endregion

        #region Fields
        private OracleConnectionPage _connectionPage;
        private OracleOptionsPage _optionsPage;
        #endregion

        #region IConnectionStringBuilder
        /// <summary>
        /// Loads data from specific <see cref="IConnectionStringBuilder" /> instance.
        /// </summary>
        /// <param name="source">Specific <see cref="IConnectionStringBuilder" /> source.</param>
        public void LoadData( IConnectionStringBuilder source )
        {
            ArgumentValidator.IsNotNull( "source", source, null );
            var oracleSource = source as IOracleConnectionStringBuilder;
            // The as-cast gives null for any other builder type, so this check rejects non-Oracle
            // sources with its own message.
            ArgumentValidator.IsNotNull( "source", oracleSource, "Parameter has to be IOracleConnectionStringBuilder type." );
            _connectionPage.LoadData( oracleSource );
            _optionsPage.LoadData( oracleSource );
        }

        /// <summary>
        /// Saves data to specific <see cref="IConnectionStringBuilder" /> instance.
        /// </summary>
        /// <param name="target">Specific <see cref="IConnectionStringBuilder" /> target.</param>
        public void Save( IConnectionStringBuilder target )
        {
            ArgumentValidator.IsNotNull( "target", target, null );
            var oracleTarget = target as IOracleConnectionStringBuilder;
            ArgumentValidator.IsNotNull( "target", oracleTarget, "Parameter has to be IOracleConnectionStringBuilder type." );
            // The options page writes after the connection page, so any setting both pages write
            // ends with the options value.
            _connectionPage.Save( oracleTarget );
            _optionsPage.Save( oracleTarget );
        }

        /// <summary>
        /// Test connection with collected data from all pages.
        /// </summary>
        public bool TestConnection( bool showMessageDialog )
        {
            // A fresh builder is filled from the pages, so testing never changes the builder the
            // control was created with.
            var cons = CommonDatabase.GetOracleConnectionStringBuilder( null );
            Save( cons );

            // With showMessageDialog false, only the return value reports the outcome.
            if ( cons.TryConnection() )
            {
                if ( showMessageDialog )
                {
                    MessageDialog.Information( Strings.ConnectionTest_Successfull );
                }

                return true;
            }
            else
            {
                if ( showMessageDialog )
                {
                    // The failure message includes the data source that was saved from the pages.
                    MessageDialog.Information( Strings.ConnectionTest_OracleFailed.RFormat( cons.DataSource ) );
                }

                return false;
            }
        }

        /// <summary>
        /// Gets instance of <see cref="IConnectionStringBuilder" /> at actual control state.
        /// </summary>
        /// <returns>Instance of <see cref="IConnectionStringBuilder" /> at actual control state.</returns>
        public IConnectionStringBuilder GetConnectionStringBuilder()
        {
            // Each call returns a new builder, so callers may change it without affecting the
            // control.
            IConnectionStringBuilder cons = CommonDatabase.GetOracleConnectionStringBuilder( null );
            Save( cons );
            return cons;
        }

        /// <summary>
        /// Gets ProviderType of IConnectionStringBuilder which is used in this control.
        /// </summary>
        public ProviderType ProviderType { get { return ProviderType.Oracle; } }
        #endregion

        private void InitiliazeControls( IOracleConnectionStringBuilder connectionStringBuilder )
        {

            // Both pages start from the same builder instance.
            _connectionPage = new OracleConnectionPage( connectionStringBuilder );
            _optionsPage = new OracleOptionsPage( connectionStringBuilder );
            _connectionPage.Dock = DockStyle.Fill;
            _optionsPage.Dock = DockStyle.Fill;
            _tabConnection.Controls.Add( _connectionPage );
            _tabOptions.Controls.Add( _optionsPage );
            // Minimum size is the page's minimum plus the space the tab control and headers take
            // around the tab page, e.g. control 400x300, tab page 392x274 and page minimum 350x250
            // give 358x276. Only the connection page's minimum is used.
            Int32 minWidth = this.Width + _connectionPage.MinimumSize.Width - _tabConnection.Width;
            Int32 minHeight = this.Height + _connectionPage.MinimumSize.Height - _tabConnection.Height;
            this.MinimumSize = new System.Drawing.Size( minWidth, minHeight );
        }
    }
}
