using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor.Engine;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard
{
	/// <summary>
	/// Single wizard with several Pages it is necessary to add new pages, that inherite a <see cref="SparklineWizardPage"/>
	/// </summary>
	public class SparklineWizard : WizardForm
	{
		#region fields
		
		private readonly IApplicationConnection _connection;
		private bool _isModelProvided = false;
		private readonly EngineContextID _engineContextID;
		private Model.SparklineGroup _model;
		private readonly ISparklineWizardCallbacks _callbacks;
		private readonly IEngineCallback _engineCallback;
		
		#endregion

		#region properties

		internal IApplicationConnection Connection
		{
			get
			{
				return _connection;
			}
		}

		/// <summary>
		/// Value inofrming about the nature of creation. If the dialog is closed and the model was provided from the beginning this value will return true.
		/// If the model was created through the dialog this propertx will return false.
		/// This property is set with the different <see cref="ShowModelProvided"/>, <see cref="ShowDataSourceProvided"/> and <see cref="ShowTargetCellProvided"/> methods.
		/// </summary>
		public bool IsModelProvided
		{
			get
			{
				return _isModelProvided;
			}
		}

		internal EngineContextID EngineContextId
		{
			get
			{
				return _engineContextID;
			}
		}

		/// <summary>
		/// Access to the model with its settings provided by the user
		/// </summary>
		internal Model.SparklineGroup Model
		{
			get
			{
				return _model;
			}
		}

		/// <summary>
		/// Methods used as a callback from the pages. Triggered by events
		/// </summary>
		internal ISparklineWizardCallbacks SparklineWizardCallbacks
		{
			get
			{
				return _callbacks;
			}
		}

		/// <summary>
		/// Return the application help, in case we need to display some help
		/// </summary>
		internal IApplicationHelp ApplicationHelp
		{
			get
			{
				return _connection.Parent.ApplicationHelp;
			}
		}
		#endregion
		/// <summary>
		/// Creates a new instance of a <see cref="SparklineWizard"/>.
		/// </summary>
		/// <param name="connection">Standard connection between delivered assemblies and the OnVision-designer</param>
		/// <param name="engineContextID">If of the engine context</param>
		/// <param name="events">Callbacks the wizard can use to trigger the engine dependent actions.</param>
		public SparklineWizard(IApplicationConnection connection, EngineContextID engineContextID, ISparklineWizardCallbacks events)
		{
			_connection = connection;
			_engineContextID = engineContextID;
			_callbacks = events;

			// The engine callback is resolved once here and reused by IsFormulaValid for every
			// check made while the dialog is open.
			IEngineContext engineContext = _connection.ReportCatalog.RealReporting.Engines.FindEngineContext(engineContextID.Engine);
			_engineCallback = engineContext.Callback;			

			// the rest needs to be initialized during show dialog.

			// now initialize the form environment correctly
			CaptionImage =  ImageManager.Singleton.GetImage(EltaNor.Common.Images.Sparkline, EltaNor.Common.ImageType.Sparkline_48x48x32);
            ApplicationContext = connection.Parent;
			ShowInTaskbar = false;
			ShowCaptionImage = true;
            ShowCaption = true;
            ShowLogo = false;
            Text = Strings.SparklineWizard_SparklineWizard;
            CancelWithEscape = true;

            // now init the pages for the wizard
			AddPage(new MethodOfCreationPage(this));
			// Page order matters: InitializePagesAccordingModel selects start pages by index, so
			// 1, 2 and 3 must stay the two calculated source pages and the data source page.
			AddPage(new CalculatedSourcePage(this));
			AddPage(new CalculatedSourcePageDescendants(this));
			AddPage(new DataSourcePage(this));
		}

		/// <summary>
		/// Opens a dialog starting with the first page.
		/// </summary>
		/// <param name="targetCell">The cell in which the sparkline should be stored. Used to provide data for the wizard and the model.</param>
		/// <returns>Returns a new <see cref="SparklineGroup"/> object on success, otherwise null</returns>
		public Model.SparklineGroup ShowTargetCellProvided(CellReference targetCell)
		{
			// A target cell alone starts an empty line sparkline; the data source is set to an
			// empty string explicitly, not left null.
			_model = Sparklines.Model.SparklineGroup.CreateLineSparkline();
			_model.ActiveSparkline.DataSource = string.Empty;
			_model.ActiveSparkline.ContainingCell = targetCell;
			_isModelProvided = false;
			return ShowWizardDialog();
		}

		/// <summary>
		/// Opens a dialog starting with the chosen data source.
		/// </summary>
		/// <param name="targetCell">The cell in which the sparkline should be stored. Used to provide data for the wizard and the model.</param>
		/// <param name="dataSource">The data source string that is converted in the dialog. This string can be a target of a DDR in the sparkline wizard.</param>
		/// <returns>Returns a new <see cref="SparklineGroup"/> object on success, otherwise null</returns>
		public Model.SparklineGroup ShowDataSourceProvided(CellReference targetCell, string dataSource)
		{
			_model = Sparklines.Model.SparklineGroup.CreateLineSparkline();
			_model.ActiveSparkline.DataSource = dataSource;
			_model.ActiveSparkline.ContainingCell = targetCell;
			_isModelProvided = false;
			return ShowWizardDialog();
		}

		/// <summary>
		/// Opens a dialog with a provided <see cref="SparklineGroup"/> model.
		/// </summary>
		/// <param name="model">An existing model for which the wizard dialog is configured. This is intended for editing an existing sparkline.</param>
		/// <returns>Returns a new <see cref="SparklineGroup"/> object on success, otherwise null</returns>
		public Model.SparklineGroup ShowModelProvided(Model.SparklineGroup model)
		{
			// The caller's own object is edited in place, so changes made in the dialog are
			// visible to the caller even before OK.
			_model = model;
			_isModelProvided = true;
			return ShowWizardDialog();
		}

		/// <summary>
		/// Initializes the internal model and forwards to the StartWizardDialog
		/// </summary>
		private Model.SparklineGroup ShowWizardDialog()
		{
			Model.SparklineGroup preChangeClone = null;
			try
			{
				if (_isModelProvided)
				{
					InitializePagesAccordingModel();
				}

				// clone the model in case the user cancels
				preChangeClone = (Model.SparklineGroup)_model.Clone();

				// now we can open the wizard and return the result
				if (ShowDialog(_connection.Parent.MainWindow) == DialogResult.OK)
				{
					return _model;
				}
				// Dialog closed with a cancel, returning the
				if (_isModelProvided)
				{
					// in Case the model was provided undo the changed made to the object.
					_model.ShallowCopyFrom(preChangeClone);
					return _model;
				}
			}
			catch (System.Exception)
			{
				if (_isModelProvided && preChangeClone != null)
				{
					_model.ShallowCopyFrom(preChangeClone);
				}
			}
			return null;
		}

		/// <summary>
		/// Checks the type of the provided model and sets the wizard pages correctly
		/// </summary>
		private void InitializePagesAccordingModel()
		{
			// testing against a given datasource, the Datasource definition page needs to be displayed as start page
			if (_model.ActiveSparkline.DataspaceFillInfo.Property is Model.DataspaceFillInfo.PropertyInfo.None)
			{
				StartPage = 3;
			}
			// testing against children of a member, the Single Calculated Source page needs to be displayed as start page
			else if (_model.ActiveSparkline.DataspaceFillInfo.Property is Model.DataspaceFillInfo.PropertyInfo.Children)
			{
				StartPage = 1;
			}
			// testing against descendants of a children element, the Calculated Source page needs to be displayed as start page
			else if (_model.ActiveSparkline.DataspaceFillInfo.Property is Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel)
			{
				StartPage = 2;
			}
			else
			{
				StartPage = 0;
			}
		}

		internal bool IsFormulaValid(string formula)
		{
			// Formulas are checked relative to the sparkline's containing cell, so ContainingCell
			// must be set before this is called.
			CellReference cell = Model.ActiveSparkline.ContainingCell;
			return _engineCallback.CheckFormula(formula, cell.Column, cell.Row, false);
		}
	}
}
