using System;
using System.Linq;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;

namespace ZalneZa.Repository.SsoProvider {
    using Resources;

    /// <summary>
    /// The sso settings form for configuration of the ssoprovider.
    /// </summary>
    internal partial class SsoSettingsForm : Form {
        #region Construction
        /// <summary>
        /// Initializes a new instance of that <see cref="SsoSettingsForm"/> class based on a given sso provider ui.
        /// </summary>
        /// <param name="ui">The sso provider ui for the form.</param>
        public SsoSettingsForm(SsoProviderUi ui, SsoSettingsControl control) {
            // initialize fields
            InitializeComponent();
            _providerUi = ui;
            // A null control means the dialog runs for setup. The dummy has zero size and always
            // validates, so OK still saves ShowUsersOfGroup.
            _settingsControl = control ?? new DummySettingsControl();
            _settingsControl.Dock = DockStyle.Fill;
            // The form grows or shrinks by the difference between the control and the placeholder
            // panel, clamped to MinimumSize. With the 344 x 2 panel and a 400 x 150 control, Width
            // grows by 56 and Height by 148. The zero-size dummy shrinks the form, but not below
            // 374 x 120.
            Width = Math.Max(MinimumSize.Width, Width + (_settingsControl.Width - panel.Width));
            Height = Math.Max(MinimumSize.Height, Height + (_settingsControl.Height - panel.Height));
            // Added only after resizing. The panel is anchored on all sides and has grown with the
            // form, and the docked control then fills it.
            panel.Controls.Add(_settingsControl);

            // hide parts of the form if the configuration is used by the setup
            buttonTest.Visible = control != null;
            // Tests the argument, not the field, which is never null.
            buttonHelp.Visible = control != null;

            // localize form
            Text = Strings.Settings_Caption;
            buttonOK.Text = Strings.Button_OK;
            buttonCancel.Text = Strings.Button_Cancel;
            buttonHelp.Text = Strings.Button_Help;
            buttonTest.Text = Strings.Settings_Button_Test;
            checkUsersOfGroup.Text = Strings.Settings_Check_UsersOfGroups;
            _settingsControl.Localize();

            // initialize settings
            checkUsersOfGroup.Checked = _providerUi.Configuration.ShowUsersOfGroup;
            _settingsControl.LoadSettings(_providerUi.Configuration);
        }
        #endregion

        #region Form Events
        /// <summary>
        /// The user caused the form to close.
        /// </summary>
        /// <param name="e">The form closing event args.</param>
		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);

			// Only OK validates and saves, while Cancel or closing the window discards changes. A
			// failed validation cancels the close and keeps the dialog open with the errors shown.
			if (DialogResult == DialogResult.OK) {
				if (_settingsControl.ValidateSettings(error, false)) {
					_providerUi.Configuration.ShowUsersOfGroup = checkUsersOfGroup.Checked;
					_settingsControl.SaveSettings(_providerUi.Configuration);
				} else {
					e.Cancel = true;
				}
			}
		}

        /// <summary>
        /// The user instructed to perform a test.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The associated events arguments.</param>
        private void OnButtonTestClick(object sender, EventArgs e)
        {
            // validate settings
            if (!_settingsControl.ValidateSettings(error, true))
            {
                return;
            }

            // test configuration
            Exception exception = null;
            var originalCursor = Cursor.Current;
            // Restored in finally, including when a successful test returns early or TestSettings
            // throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (_settingsControl.TestSettings())
                {
                    // inform about success
                    _providerUi.ShowInformation(Strings.Settings_Info_TestSucceeded);
                    return;
                }                
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                Cursor.Current = originalCursor;
            }

            // inform about failure
            if (exception != null)
            {
                // A thrown exception is reported with its details. A false result gives only the
                // generic failure message.
                _providerUi.ShowError(exception, Strings.Settings_Error_TestFailed);
            }
            else
            {
                _providerUi.ShowError(Strings.Settings_Error_TestFailed);
            }
        }

        /// <summary>
        /// The user instructed to open sso help.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The associated events arguments.</param>
        private void OnButtonHelpClick(object sender, EventArgs e)
        {
            _providerUi.Help.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(_providerUi.Provider, SsoDefinition.ProviderHelpTopic.Register));
        }
        #endregion

        #region Dummy Settings Control
        private class DummySettingsControl : SsoSettingsControl {
            public DummySettingsControl() {
                Width = 0;
                Height = 0;
                Visible = false;
            }

            public override bool TestSettings() {
                return true;
            }

            public override bool ValidateSettings(ErrorProvider error, bool test) {
                return true;
            }
        }
        #endregion

        #region Member Fields
        private SsoProviderUi _providerUi;
        private SsoSettingsControl _settingsControl;
        #endregion
    }
}
