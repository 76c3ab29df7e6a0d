/*
 * Gives the dataspace wizard pages what they need from the sparkline wizard: the application
 * connection, plus the report context and engine callback found through the wizard's engine
 * context id. It also passes on the alias, cube and hierarchy held by a DataspaceFillInfoHelper.
 * All lookups run once in the constructor, so the wizard's connection and engine context id must
 * already be set. Several members return fixed values: Dimension null, Dirty false,
 * SuspendListChanged true, AllowVariables false, IsLocal true. Formula checks go to the engine,
 * evaluated at the cell that holds the active sparkline.
 */
using System;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using EltaNor.Common;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    internal class DataspaceContext : IDataspaceContext
    {
        #region ( Fields ) <<
        private readonly IApplicationConnection _applicationConnection;
        private readonly IReportContext _reportContext;
        private readonly IEngineCallback _engineCallback;
        private readonly SparklineWizard _wizard;

        private readonly DataspaceFillInfoHelper _dataspaceFillHelper;
        #endregion

        #region ( Properties ) <<
        internal DataspaceFillInfoHelper DataspaceFillHelper
        {
            get { return _dataspaceFillHelper; }
        }
        #endregion

        #region ( Constructors ) <<
        public DataspaceContext(SparklineWizard wizard, DataspaceFillInfoHelper dataspaceFillHelper)
        {
            _wizard = wizard;
            _applicationConnection = wizard.Connection;
            // Both lookups use the same EngineContextId; the engine context is found by its Engine
            // part, and only its Callback is kept, which IsValidFormula later uses.
            _reportContext = _applicationConnection.ReportCatalog.RealReporting.Engines.FindReportContext(wizard.EngineContextId);
            _engineCallback = _applicationConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(wizard.EngineContextId.Engine).Callback;

            _dataspaceFillHelper = dataspaceFillHelper;
        }
        #endregion

        #region ( Interface ) <<

        #region IDataspaceContext implementation <<
        /// <summary>
        /// Sets up the dialog for entering a single item: the MDX function and member tabs are off,
        /// the variables tab is on with all variables listed, the list box is hidden, the editor is
        /// shown and the local context is the report context.
        /// </summary>
        public ICustomDataDialog CreateCustomDataDialog()
        {
            var result = new CustomDataDialog(_applicationConnection);
            result.EnabledTabMDXFunction = false;
            result.EnabledTabMembers = false;
            result.MultipleSelection = false;
            result.EnabledTabVariables = true;
            result.ShowAllVariables = true;
            result.ShowListBox(false);
            result.ShowEditor();
            result.LocalContext = _reportContext;
            return result;
        }

        public IDatabaseAlias Alias
        {
            get { return _dataspaceFillHelper.Alias; }
        }

        public ICube Cube
        {
            get { return _dataspaceFillHelper.Cube; }
        }

        public IDimension Dimension
        {
            get { return null; }
        }

        public IHierarchy OlapHierarchy
        {
            get
            {
                // With no current hierarchy this returns null without a lookup; otherwise the
                // helper resolves the IHierarchy from the hierarchy's unique name.
                if (_dataspaceFillHelper.CurrentHierarchy == null)
                    return null;
                return _dataspaceFillHelper.GetIHierarchy(_dataspaceFillHelper.CurrentHierarchy.UniqueName);
            }
        }

        public IApplicationConnection ApplicationConnection
        {
            get { return _applicationConnection; }
        }

        /// <summary>
        /// The setter discards the value, so a read after any assignment still gives false.
        /// </summary>
        public bool Dirty {
            get { return false; }
            set { }
        }
        /// <summary>
        /// Always reads as true; assigned values are ignored.
        /// </summary>
        public bool SuspendListChanged {
            get { return true; }
            set { }
        }


        public IApplicationContext ApplicationContext {
            get { return _applicationConnection.Parent; }
        }
        public IContextObject Context {
            get { return _reportContext.ContextObject; }
        }
        public bool AllowVariables {
            get { return false; }
        }

        public bool IsLocal {
            get { return true; }
        }

        /// <summary>
        /// The formula is upper-cased and trimmed before the engine checks it at the active
        /// sparkline's containing cell column and row; ActiveSparkline and formula must be
        /// non-null, or the call throws.
        /// </summary>
        public bool IsValidFormula(string formula)
        {
            CellReference currentCell = _wizard.Model.ActiveSparkline.ContainingCell;
            bool result = _engineCallback.CheckFormula(formula.ToUpper().Trim(), currentCell.Column, currentCell.Row, false);
            return result;
        }

        #endregion

        #endregion
    }
}
