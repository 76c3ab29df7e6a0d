/*
 * Modal dialog for editing a single list parameter. The caller sets ListModel, ContextObject and
 * ParameterUniqueName, then calls Reload. Reload wraps these in a new DataProvider, loads the
 * embedded ParametersUserControl, selects the first parameter and fills the caption labels from
 * it. When the dialog is closed with OK, closing is cancelled while the control still reports
 * errors.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Designers.Bis;
using QuaneRa.Designers.Resources;
using QuateTo.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneRa.Designers.Dialogs
{
	/// <summary>
	/// Dialog that allows to edit a single list parameter
	/// </summary>
	public class BisParametersEditorForm : Form
    {
        #region Fields

        private IContainer components;
        private ParametersUserControl parameters;
        private Button bCancel;
        private Button bOk;
        private Label txCaption;
        private Label txDataType;
        private Label txCondition;

        private readonly IApplicationConnection _applicationConnection;

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, which means the
            // call came from Dispose and not from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control layout and texts come from the form's resource entries. FormClosing is hooked
        /// here so that the OK validation runs on every close.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(BisParametersEditorForm));
            bCancel = new Button();
            bOk = new Button();
            txCaption = new Label();
            txDataType = new Label();
            txCondition = new Label();
            parameters = new ParametersUserControl();
            SuspendLayout();
            // 
            // bCancel
            // 
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            resources.ApplyResources(bOk, "bOk");
            bOk.DialogResult = DialogResult.OK;
            bOk.Name = "bOk";
            bOk.UseVisualStyleBackColor = true;
            // 
            // txCaption
            // 
            resources.ApplyResources(txCaption, "txCaption");
            txCaption.Name = "txCaption";
            // 
            // txDataType
            // 
            resources.ApplyResources(txDataType, "txDataType");
            txDataType.Name = "txDataType";
            // 
            // txCondition
            // 
            resources.ApplyResources(txCondition, "txCondition");
            txCondition.Name = "txCondition";
            // 
            // parameters
            // 
            resources.ApplyResources(parameters, "parameters");
            parameters.BorderStyle = BorderStyle.FixedSingle;
            parameters.DataProvider = null;
            parameters.Name = "parameters";
            parameters.ParameterUniqueName = null;
            // 
            // BisParametersEditorForm
            // 
            AcceptButton = bOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            Controls.Add(txCondition);
            Controls.Add(txDataType);
            Controls.Add(txCaption);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            Controls.Add(parameters);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BisParametersEditorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            FormClosing += OnFormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Inititalizes component and database
        /// </summary>
        public BisParametersEditorForm(IApplicationConnection applicationConnection)
        {
            _applicationConnection = applicationConnection;

            // The controls are created here, so no earlier line may touch them.
            InitializeComponent();

            var info = _applicationConnection.Parent.ApplicationInfo;
            // The registry key is RegistryRoot joined directly to ShortVersion, with no separator.
            // The FormsManager instance is not stored.
            new FormsManager(this, info.RegistryRoot + info.ShortVersion);
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Applies the changes and validates them
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // check for errors
            if (DialogResult == DialogResult.OK && parameters.HasErrors)
            {
                _applicationConnection.Parent.Messages.Error(Strings.InvalidParameterMessageForDialog);

                // Cancelling keeps the dialog open for correction. Closing with Cancel skips this
                // check because DialogResult is then Cancel.
                e.Cancel = true;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// List object model
        /// </summary>
        public BISListModel ListModel { get; set; }
        /// <summary>
        /// Unique name of the parameter to be edited
        /// </summary>
        public string ParameterUniqueName { get; set; }
        /// <summary>
        /// Context object
        /// </summary>
        public IContextObject ContextObject { get; set; }
        /// <summary>
        /// Export service
        /// </summary>
        public IExportService ExportService { get; set; }

        /// <summary>
        /// Reload with data
        /// </summary>
        public void Reload()
        {
            // Reload builds a fresh provider each time from the current property values.
            // Properties changed after this call have no effect until Reload runs again.
            var dataProvider = new DataProvider();
            dataProvider.ApplicationConnection = _applicationConnection;
            dataProvider.ContextObject = ContextObject;
            dataProvider.ListModel = ListModel;

            // The provider and the unique name must be set before the control reloads, and a
            // parameter can only be selected after loading.
            parameters.SetDataProvider(dataProvider);
            parameters.ParameterUniqueName = ParameterUniqueName;
            parameters.Reload();
            // The labels below describe the parameter selected here. Single mode, or Range mode
            // with a shortcut value, gets the singular caption. A Text parameter in Range mode
            // with a shortcut value gets an empty condition label.
            parameters.SelectFirstParameterAndShowOnlyEditor();

            // set caption
            Text = string.Format(Strings.BisParametersEditorCaptionMask, parameters.CurrentParameter.DisplayName);

            // value/values caption
            if (parameters.CurrentEditorMode == EditorMode.Single
                || (parameters.CurrentEditorMode == EditorMode.Range && parameters.CurrentParameter.HasShortcutValue))
                txCaption.Text = Strings.ValueCaption;
            else
                txCaption.Text = Strings.ValuesCaption;

            // condition caption
            if (parameters.CurrentEditorMode == EditorMode.Range && parameters.CurrentParameter.HasShortcutValue
                && parameters.CurrentParameter.Type == ExportServiceDataType.Text)
                txCondition.Text = string.Empty;
            else
                txCondition.Text = string.Format("{0}: {1}", Strings.ParametersColumnCondition, ParametersUserControl.GetConditionCaption(parameters.CurrentParameter.Condition));

            // data type caption
            txDataType.Text = string.Format("{0}: {1}", Strings.ParametersColumnDataType, ParametersUserControl.GetDataTypeCaption(parameters.CurrentParameter.Type));
        }
        #endregion
    }
}
