/*
 * Dialog that wraps an SsoSearchControl (the caller's, or a default one) with a Search button, a
 * multi-select results list and OK/Cancel buttons. Search first validates the control's filter,
 * then fills the list with what ExecuteSearch returns, and reports problems through the
 * SsoProviderUi message methods. The layout is computed from the search control's height, so a
 * control of any height fits. After the dialog closes, the caller reads Selection, which turns the
 * selected list items back into MemberNode values.
 */
namespace ZalneZa.Repository.SsoProvider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalneZa.Repository.SsoApi;

    /// <summary>
    /// The register form's search dialog: hosts the provider's search control, runs its search and
    /// hands the chosen results back as Selection.
    /// </summary>
    internal class SsoSearchForm : Form
    {
        private readonly SsoProviderUi _providerUi;
        private readonly SsoSearchControl _searchControl;
        private readonly ErrorProvider error = new ErrorProvider();
        private readonly Button buttonSearch = new Button();
        private readonly Label labelResults = new Label();
        private readonly ListBox listResults = new ListBox();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonCancel = new Button();

        public SsoSearchForm(SsoProviderUi ui, ISsoProviderHelp help, SsoSearchControl control)
        {
            _providerUi = ui;
            // Without a caller control, a plain SsoSearchControl is used.
            _searchControl = control ?? new SsoSearchControl();
            _searchControl.SetBounds(5, 5, 390, _searchControl.Height);
            _searchControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Everything below the search control is placed relative to its bottom. For a control
            // 100 pixels high, Bottom is 105 and top is 110, so the OK and Cancel buttons sit at y
            // 330 and the client area is 360 high.
            int top = _searchControl.Bottom + 5;
            buttonSearch.SetBounds(310, top, 85, 25);
            labelResults.SetBounds(5, top + 5, 200, 20);
            listResults.SetBounds(5, top + 30, 390, 180);
            // Several results can be chosen at once with Shift and Ctrl.
            listResults.SelectionMode = SelectionMode.MultiExtended;
            buttonOK.SetBounds(220, top + 220, 85, 25);
            buttonCancel.SetBounds(310, top + 220, 85, 25);
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonSearch.Click += OnSearchClick;
            Controls.AddRange(new Control[] { _searchControl, buttonSearch, labelResults, listResults, buttonOK, buttonCancel });
            // Enter runs a search rather than closing the dialog; only the OK button ends it with
            // OK.
            AcceptButton = buttonSearch;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, top + 250);

            Text = Strings.Search_Caption;
            buttonSearch.Text = Strings.Search_Button_Search;
            labelResults.Text = Strings.Search_Label_Results;
            buttonOK.Text = Strings.Button_OK;
            buttonCancel.Text = Strings.Button_Cancel;
            _searchControl.Localize();
        }

        /// <summary>
        /// The results selected in the list when the dialog closed.
        /// </summary>
        public IEnumerable<MemberNode> Selection
        {
            // The search put MemberNode values into the list, so the cast holds. ToList copies the
            // selection, so later changes to the list do not alter the returned sequence.
            get { return listResults.SelectedItems.Cast<MemberNode>().ToList(); }
        }

        private void OnSearchClick(object sender, EventArgs e)
        {
            // The control marks invalid fields on the form's ErrorProvider. An invalid filter
            // stops here with a warning and leaves the previous results in the list.
            if (!_searchControl.ValidateFilter(error))
            {
                _providerUi.ShowWarning(Strings.Search_Error_NoFilter);
                return;
            }

            // The list is cleared before searching, so a search that throws leaves it empty rather
            // than showing stale results.
            listResults.Items.Clear();
            try
            {
                listResults.Items.AddRange(_searchControl.ExecuteSearch().Cast<object>().ToArray());
            }
            catch (Exception ex)
            {
                _providerUi.ShowError(ex, Strings.Search_Error_ExecuteSearch);
            }
        }
    }
}
