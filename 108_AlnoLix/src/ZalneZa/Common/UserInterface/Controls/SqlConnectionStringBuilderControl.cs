/*
 * Edits a SQL Server connection string by placing a connection page and an options page into the
 * designer's two tabs. Each constructor resolves a builder (a default one, one parsed from a
 * string, or the one given), builds the tabs and then creates both pages from that same builder.
 * LoadData and Save check that the argument is an ISqlConnectionStringBuilder and pass it to the
 * connection page first, then the options page. TestConnection and GetConnectionStringBuilder save
 * the pages into a new builder, and the filter calls go only to the connection page.
 */
using System;
using System.Windows.Forms;

using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Specials.Protocols;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.UserInterface.Forms;
using ZalneZa.Common.Validation;
using System.Drawing;

namespace ZalneZa.Common.UserInterface.Controls
{
  public partial class SqlConnectionStringBuilderControl : UserControl, IConnectionStringBuilderControl
  {
    #region Fields

    private SqlConnectionPage _connectionPage;
    private SqlOptionsPage _optionsPage;

    #endregion Fields

    #region Constructors

    public SqlConnectionStringBuilderControl()
      : this(CommonDatabase.GetSqlConnectionStringBuilder())
    { }

    public SqlConnectionStringBuilderControl(string connectionString)
      : this(CommonDatabase.GetSqlConnectionStringBuilder(connectionString))
    { }

    public SqlConnectionStringBuilderControl(ISqlConnectionStringBuilder connectionStringBuilder)
    {
      // The null check runs before any control is created, so a bad argument fails without
      // building the UI.
      ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder);

      // This must come before InitiliazeControls, because _tabConnection and _tabOption are null
      // until InitializeComponent creates them.
      InitializeComponent();

      this.InitiliazeControls(connectionStringBuilder);
    }

    #endregion

    #region Methods

    public SqlConnectionPage ConnectionsPage
    {
      get { return _connectionPage; }
    }
    public SqlOptionsPage OptionsPage
    {
      get { return _optionsPage; }
    }

    public void LoadData(IConnectionStringBuilder source)
    {
      ArgumentValidator.IsNotNull("source", source);

      var sqlSource = source as ISqlConnectionStringBuilder;

      // The "as" cast yields null for a builder of another type, so this check rejects non-SQL
      // builders with the given message.
      ArgumentValidator.IsNotNull("source", sqlSource, "Parameter has to be ISqlConnectionStringBuilder type.");

      _connectionPage.LoadData(sqlSource);
      _optionsPage.LoadData(sqlSource);
    }

    public void Save(IConnectionStringBuilder target)
    {
      ArgumentValidator.IsNotNull("target", target);

      var sqlTarget = target as ISqlConnectionStringBuilder;

      ArgumentValidator.IsNotNull("target", sqlTarget, "Parameter has to be ISqlConnectionStringBuilder type.");

      _connectionPage.Save(sqlTarget);
      _optionsPage.Save(sqlTarget);
    }

    public void SetDatabasesFilterByTables(string filterName, bool enabled, params string[] tableNames)
    {
      _connectionPage.SetDatabasesFilterByTables(filterName, enabled, tableNames);
    }

    public void SetDatabasesFilter(string filterName, bool enabled, Func<string, DatabaseConnector, bool> filter)
    {
      _connectionPage.SetDatabasesFilter(filterName, enabled, filter);
    }

    public bool TestConnection(bool showMessageDialog)
    {
      // The pages' current values go into a new builder, so testing leaves any builder passed to
      // LoadData or Save untouched.
      var testinBuilder = CommonDatabase.GetSqlConnectionStringBuilder();
      this.Save(testinBuilder);

      var result = testinBuilder.TryConnection();

      if (showMessageDialog)
        MessageDialog.Information(result ? Resources.Strings.ConnectionTest_Successfull
          : Resources.Strings.ConnectionTest_SqlServerFailed.RFormat(testinBuilder.DataSource));

      return result;
    }

    public IConnectionStringBuilder GetConnectionStringBuilder()
    {
      IConnectionStringBuilder result = CommonDatabase.GetSqlConnectionStringBuilder();
      this.Save(result);

      return result;
    }

    #endregion Methods

    #region Properties

    public ProviderType ProviderType
    {
      get { return ProviderType.SqlServer; }
    }

    #endregion Properties

    #region Helpers
    private void InitiliazeControls(ISqlConnectionStringBuilder connectionStringBuilder)
    {
      _connectionPage = new SqlConnectionPage(connectionStringBuilder);
      _optionsPage = new SqlOptionsPage(connectionStringBuilder);

      _connectionPage.Dock = DockStyle.Fill;
      _optionsPage.Dock = DockStyle.Fill;

      _tabConnection.Controls.Add(_connectionPage);
      _tabOption.Controls.Add(_optionsPage);

      // This keeps the page's minimum size plus the tab frame around it: with a 400 wide control,
      // a 390 wide tab page and a 500 wide page minimum, the width is 400 + 500 - 390 = 510.
      var minWidth = this.Width + _connectionPage.MinimumSize.Width - _tabConnection.Width;
      var minHeight = this.Height + _connectionPage.MinimumSize.Height - _tabConnection.Height;

      this.MinimumSize = new Size(minWidth, minHeight);
    }
    #endregion Helpers
  }
}
