/*
 * Runs a multi-page wizard that gathers the settings for a content package and, when it finishes
 * with OK, builds and saves that package. Every page receives the same WizardPagesData object by
 * reference, along with the session's application connection, so values entered on any page
 * accumulate in one place. The constructor creates that shared data before Init adds the pages.
 * OnClosingWizard later reads it to fill a ContentPackage and reports any exception through the
 * application's message stack instead of throwing.
 */
using System;
using System.Windows.Forms;
using QuateTo.Controls;
using EvroLix.Application;
using EltaNor.Controls;
using EltaNor.Forms;
using Torvodex.Olap.ObjectModel;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using EvroLix.Forms.Resources;
using EltaNor.Common;
using ZalneZa.Common.Content;


namespace EvroLix.Forms.ContentPackageWizard
{
    public partial class ContentPackageWizard : WizardForm
    {
        private OVSession _session = null;
        private IApplicationConnection _connection = null;
        /// <summary>
        /// Shared page state: the pages fill it, and it is read only when the wizard closes.
        /// </summary>
        private WizardPagesData _pageData;


        /// <summary>
        /// Creates new definition of this wizard.
        /// </summary>
        /// <param name="session"></param>
        public ContentPackageWizard(OVSession session)
		{
			InitializeComponent();

			// Must exist before Init runs, because every page is constructed with a reference to
			// it.
			_pageData = new WizardPagesData();

            Init(session);
		}

        /// <summary>
        /// Sets variables, titles, pages etc.
        /// </summary>
        /// <param name="session"></param>
        private void Init(OVSession session)
        {
            // A null session is rejected before any page is built, since every page needs its
            // connection.
            if (session == null)
            {
                throw new ArgumentNullException("Invalid OVSession.");
            }

            _session = session;

            ApplicationContext = _session.Application.Context;
            
            _connection = _session.Connection.Connection;

            AddPage(new ContentPackagePage(ref _pageData, _connection));

            // The reports, styles and templates pages each receive a pair of
            // ReportingStructureMode values, one for the path and one for the item kind.
            AddPage(new ReportsPage(ref _pageData, _connection, ReportingStructureMode.StandardReportPath,ReportingStructureMode.StandardReport));
			
			AddPage(new StylesPage(ref _pageData, _connection, ReportingStructureMode.StyleReportPath,ReportingStructureMode.StyleReport));
			
			AddPage(new TemplatesPage(ref _pageData, _connection, ReportingStructureMode.TemplatePath,ReportingStructureMode.Template));

			AddPage(new DatabaseAliasesPage(ref _pageData, _connection));
			
			AddPage(new RepositoryGraphicsPage(ref _pageData, _connection));
			
			AddPage(new VariablesPage(ref _pageData, _connection));
			ShowInTaskbar = false;
			this.Text = Strings.ContentPackageWizard_Caption;
            CaptionImage = ImageManager.Singleton.GetImage(Images.ResourcePackages, 1);
            ShowCaptionImage = ShowCaption = ShowLogo = true;
            CancelWithEscape = true;
            FinishToLastPage = true;
            SizeAllPages = true;
        }


        protected override void OnClosingWizard(DialogResult result)
        {
            // Nothing is built unless every page reports its data complete and the wizard closes
            // with OK.
            if ((_pageData.AllDataCompleted == true) && (result == DialogResult.OK))
            {
                Cursor srcCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // Cleared first so that afterwards the stack holds only messages from this save.
                _session.Application.Context.Messages.Stack.Clear();
                try
                {
                    Forms.Reporting.ContentPackage package = new Forms.Reporting.ContentPackage(_session);

                    // share medium
                    foreach (ISharedMedium medium in _pageData.SharedMedia)
                    {
                        package.AddMedium(medium);
                    }
                    
                    // global variables
                    foreach (IVariable variable in _pageData.GlobalVariables)
                    {
                        package.ExcludeVariable(variable);
                    }
                    
                    // database aliases
                    foreach (IDatabaseAlias alias in _pageData.DatabaseAliases)
                    {
                        package.AddDatabaseAlias(alias);
                    }

                    package.ExcludeVariable(_pageData.LocalVariables);

                    _pageData.CollectAllTypesReports(package);

                    package.Name = _pageData.Name;
                    package.Description = _pageData.Description;
                    package.Version = Version.Parse(_pageData.Version);
                    package.DependsOnVersion = VersionRange.TryParse(_pageData.DependVersion);
                    package.UniqueName = _pageData.UniqueName;
                    package.PackageType = ContentUpdate.Full;

                    string outPath = _pageData.OutputPath;

                    if (package.Save(outPath) == false)
                    {
                        // A failed save resets the dialog result to None rather than reporting an
                        // error here.
                        base.DialogResult = DialogResult.None;
                    }
                }
                catch (Exception exc)
                {
                    _session.Application.Context.Messages.Stack.Add(exc);
                }
                finally
                {
                    // Restored in finally so the wait cursor never remains after an exception.
                    Cursor.Current = srcCursor;
                }
            }
        }

    }
}
