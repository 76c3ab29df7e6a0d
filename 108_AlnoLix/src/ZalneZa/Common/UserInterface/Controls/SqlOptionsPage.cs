using System;
using System.Windows.Forms;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.UserInterface.Controls
{
    /// <summary>
    /// User control for SQL Server-specific options in a connection string.
    /// </summary>
    public partial class SqlOptionsPage : UserControl
    {
        ///<summary>
        /// Initializes a new instance of the <see cref="SqlOptionsPage"/> class with the default values for the SQL options.
        /// </summary>        
        public SqlOptionsPage()
            : this(CommonDatabase.GetSqlConnectionStringBuilder(null))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlOptionsPage"/> class with the specified connection string.
        /// </summary>
        /// <param name="connectionString">A connection string to parse into a SQL connection string builder to use to retrieve the SQL options.</param>
        public SqlOptionsPage(string connectionString)
            : this(CommonDatabase.GetSqlConnectionStringBuilder(connectionString))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlOptionsPage"/> class with the specified SQL connection string builder.
        /// </summary>
        /// <param name="connectionStringBuilder">A SQL connection string to use to show the current values for the SQL options.</param>
        public SqlOptionsPage(ISqlConnectionStringBuilder connectionStringBuilder)
        {
            // Checked before any controls are created, so a null builder fails before the page is
            // built.
            ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder, null);

            InitializeComponent();
            // Runs after InitializeComponent, which creates the controls, and before LoadData,
            // whose pooling value decides whether the pool size fields end up enabled.
            InitiliazeControls();
            LoadData(connectionStringBuilder);
        }

        /// <summary>
        /// Gets or sets the connection lifetime.
        /// </summary>
        public int ConnLifeTime
        {
            get
            {
                // Parses the displayed text rather than Value, so text still being edited is
                // included; empty or non-numeric text throws FormatException.
                return Int32.Parse(_numericLifetime.Text);
            }
            set
            {
                _numericLifetime.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the connection timeout.
        /// </summary>
        public int ConnTimeout
        {
            get
            {
                return Int32.Parse(_numericConnTimeout.Text);
            }
            set
            {
                _numericConnTimeout.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the Boolean value indicating whether connections to the SQL Server are reset when removed from the pool.
        /// </summary>
        public Boolean ConnReset
        {
            get
            {
                return _checkBoxConnectionReset.Checked;
            }
            set
            {
                _checkBoxConnectionReset.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the Boolean value indicating whether to persist the security information from the returned connection.
        /// </summary>
        public Boolean PersistSecInfo
        {
            get
            {
                return _checkBoxPersistSecInfo.Checked;
            }
            set
            {
                _checkBoxPersistSecInfo.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the Boolean value indicating whether to automatically enlist the connection in the current
        /// transaction context of the .net application.
        /// </summary>
        public Boolean Enlist
        {
            get
            {
                return _checkBoxEnlist.Checked;
            }
            set
            {
                _checkBoxEnlist.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the Boolean value indicating whether to encrypt the communication with the SQL Server.
        /// </summary>
        public Boolean Encrypt
        {
            get
            {
                return _checkBoxEncrypt.Checked;
            }
            set
            {
                _checkBoxEncrypt.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the Boolean value indicating whether pooling is enabled.
        /// </summary>
        public Boolean Pooling
        {
            get
            {
                return _checkBoxPooling.Checked;
            }
            set
            {
                _checkBoxPooling.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum connection pool size.
        /// </summary>
        public int MinPoolSize
        {
            get
            {
                return Int32.Parse(_numericMinPoolSize.Text);
            }
            set
            {
                _numericMinPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the maximum connection pool size.
        /// </summary>
        public int MaxPoolSize
        {
            get
            {
                return Int32.Parse(_numericMaxPoolSize.Text);
            }
            set
            {
                _numericMaxPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Loads the SQL connection options from the specified SQL connection string builder.
        /// </summary>
        /// <param name="connectionStringBuilder">The SQL connection string builder with the SQL connection options to load.</param>
        public void LoadData(ISqlConnectionStringBuilder connectionStringBuilder)
        {
            ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder, null);

            // Assigning a Value outside a control's Minimum to Maximum range throws
            // ArgumentOutOfRangeException. Timeout, lifetime and maximum pool size allow 0 to
            // 9999; minimum pool size keeps the default upper bound of 100.
            _numericConnTimeout.Value = Convert.ToDecimal(connectionStringBuilder.ConnectTimeout);
            _numericLifetime.Value = Convert.ToDecimal(connectionStringBuilder.ConnectionLifetime);
            _checkBoxConnectionReset.Checked = connectionStringBuilder.ConnectionReset;
            _checkBoxPersistSecInfo.Checked = connectionStringBuilder.PersistSecurityInfo;
            _checkBoxEnlist.Checked = connectionStringBuilder.Enlist;
            _checkBoxEncrypt.Checked = connectionStringBuilder.Encrypt;
            // The pool controls are set to match the box after Checked is set, as CheckedChanged
            // fires only when the check state changes.
            _checkBoxPooling.Checked = connectionStringBuilder.Pooling;
            EnablePooling(_checkBoxPooling.Checked);
            // Pool sizes are loaded even when pooling is off, so Save writes them back unchanged.
            _numericMaxPoolSize.Value = Convert.ToDecimal(connectionStringBuilder.MaxPoolSize);
            _numericMinPoolSize.Value = Convert.ToDecimal(connectionStringBuilder.MinPoolSize);
        }

        /// <summary>
        /// Saves the SQL connection options to the specified connection string builder.
        /// </summary>
        /// <param name="connectionStringBuilder">The SQL connection string builder in which to save the SQL connection options.</param>
        public void Save(ISqlConnectionStringBuilder connectionStringBuilder)
        {
            ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder, null);

            // Every option is written, pool sizes included even with pooling off. A
            // FormatException from a getter leaves only the options before it written to the
            // builder.
            connectionStringBuilder.ConnectionLifetime = ConnLifeTime;
            connectionStringBuilder.ConnectTimeout = ConnTimeout;
            connectionStringBuilder.ConnectionReset = ConnReset;
            connectionStringBuilder.PersistSecurityInfo = PersistSecInfo;
            connectionStringBuilder.Enlist = Enlist;
            connectionStringBuilder.Encrypt = Encrypt;
            connectionStringBuilder.Pooling = Pooling;
            connectionStringBuilder.MinPoolSize = MinPoolSize;
            connectionStringBuilder.MaxPoolSize = MaxPoolSize;
        }

        private void InitiliazeControls()
        {
            // Pool size fields start disabled until LoadData sets the pooling state; their labels
            // are left to EnablePooling.
            _numericMaxPoolSize.Enabled = false;
            _numericMinPoolSize.Enabled = false;
        }

        private void EnablePooling(Boolean enable)
        {
            _labelMaxPoolSize.Enabled = enable;
            _labelMinPoolSize.Enabled = enable;
            _numericMaxPoolSize.Enabled = enable;
            _numericMinPoolSize.Enabled = enable;
        }

        private void PoolingCheckedChanged(object sender, EventArgs e)
        {
            // Pool size fields and their labels are usable only while pooling is checked.
            EnablePooling(_checkBoxPooling.Checked);
        }
    }
}
