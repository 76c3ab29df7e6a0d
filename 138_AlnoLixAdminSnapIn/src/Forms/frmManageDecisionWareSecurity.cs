/*
 * Lets an administrator view and edit the password policy held by an SSO object in a dialog. On
 * load the form stores the current policy as a digit string, then puts each limit into a checkbox
 * and numeric pair, where a stored 0 means the limit is off. Checkbox handlers keep the numeric
 * fields and the four character-class boxes enabled and in step with the boxes that control them.
 * On OK the form validates, rebuilds the same digit string from the controls, asks for
 * confirmation when it differs from the stored one, and then writes the values back to the SSO
 * object before closing. Turning advanced security off instead sets only the disable flag, after
 * its own confirmation.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
using QuateTo.Tools;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;


namespace AlnoLix.Admin.SnapIn.Forms
{
    /// <summary>
	/// Summary description for frmManageDecisionWareSecurity.
	/// </summary>
	public class frmManageDecisionWareSecurity : System.Windows.Forms.Form
	{
        #region Public Constructor
        /// <summary>
        /// Order matters here: the designer controls must exist before LocalizeForm and
        /// InitializeControls touch them, and m_refSSO must be set before InitializeControls reads
        /// the policy from it. The FormsManager gets this form and a registry key made of the
        /// snap-in's administration forms key plus a fixed subkey.
        /// </summary>
        public frmManageDecisionWareSecurity( SSO oSSO )
        {
            InitializeComponent();

            m_refSSO = oSSO;
            m_windowState = new FormsManager( this , 
                SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + 
                "\\ManageDecisionWareSecurity" );

            LocalizeForm();
            InitializeControls();

        }
        #endregion

        #region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true; components holds errProvider and
			// tltStrongPassword, and base.Dispose releases the child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Private Methods
        /// <summary>
        /// Only the three button captions come from StringResource; the other texts are applied
        /// from the form's resources in InitializeComponent.
        /// </summary>
        private void LocalizeForm()
        {
            this.btnOK.Text = StringResource.Singleton.GetString( "Btn_OK" );
            this.btnCancel.Text = StringResource.Singleton.GetString( "Btn_Cancel" );
            this.btnHelp.Text = StringResource.Singleton.GetString( "Btn_Help" );
        }

        private void InitializeControls()
        {
            // A stored value outside a control's range is moved to the nearest bound, so loading
            // goes on. Any other exception stops loading, so every control after that point keeps
            // its designer state.
            try
            {
                // The stored string is built from the SSO object before any control is set, so
                // later clamping or handler side effects cannot reach it; btnOK_Click compares its
                // rebuilt string against this one.
                this.SetSettingCode();
                // The box shows the inverse of DisablePasswordPolicy. The two group boxes are set
                // directly as well, because the CheckedChanged handler only runs when Checked
                // actually changes.
                this.cbxEnableAdvanceSecurity.Checked = !m_refSSO.DisablePasswordPolicy;
                this.gbxGenProperties.Enabled = this.cbxEnableAdvanceSecurity.Checked;
                this.gbxPwdProperties.Enabled = this.cbxEnableAdvanceSecurity.Checked;
                              
                // Each limit below follows one rule: 0 means off, so the numeric is disabled and
                // its checkbox cleared; any other value is clamped into the numeric and the
                // checkbox is checked, which runs its handler and enables the numeric. Example: a
                // stored lifetime of 400 with the 365 maximum shows 365.
                int iMinPwd = m_refSSO.MinimumPasswordLength;
                if ( iMinPwd == 0 )
                {
                    // Disabled directly, since clearing a box that is already unchecked raises no
                    // CheckedChanged to do it.
                    this.numMinPwd.Enabled = false;
                    this.cbxMinPwdLenght.Checked = false;
                }
                else
                {
                    this.numMinPwd.Value = ClampToRange(this.numMinPwd, iMinPwd);
                    this.cbxMinPwdLenght.Checked = true;
                }

                int iMaxPwd = m_refSSO.MaximumPasswordLength;
                if (iMaxPwd == 0)
                {
                    this.numMaxPwd.Enabled = false;
                    this.cbxMaxPwdLenght.Checked = false;
                }
                else
                {
                    this.numMaxPwd.Value = ClampToRange(this.numMaxPwd, iMaxPwd);
                    this.cbxMaxPwdLenght.Checked = true;
                }

                int iMaxLogonAttempt = m_refSSO.MaximumBadLoginAttemps;
                if ( iMaxLogonAttempt == 0 )
                {
                    this.numBadLogin.Enabled = false;
                    this.cbxBadLogin.Checked = false;
                }
                else
                {
                    this.numBadLogin.Value = ClampToRange(this.numBadLogin, iMaxLogonAttempt);
                    // Checking cbxBadLogin runs cbxBadLogin_CheckedChanged, which raises
                    // numBadLogin.Minimum to 3 after the value has already been clamped with the
                    // designer's range.
                    this.cbxBadLogin.Checked = true;
                }

                int iMaxLifeTime = m_refSSO.MaximumPasswordLifetime;
                if ( iMaxLifeTime == 0 )
                {
                    this.numMaxLifetime.Enabled = false;
                    this.cbxMaxLifetime.Checked = false;
                }
                else
                {
                    this.numMaxLifetime.Value = ClampToRange(this.numMaxLifetime, iMaxLifeTime);
                    this.cbxMaxLifetime.Checked = true;
                }

                int iMaxChars = m_refSSO.MaximumNumberOfRepeatedCharacters;
                if ( iMaxChars == 0 )
                {
                    this.numMaxRepeatedChars.Enabled = false;
                    this.cbxMaxRepeatedChars.Checked = false;
                }
                else
                {
                    this.numMaxRepeatedChars.Value = ClampToRange(this.numMaxRepeatedChars, iMaxChars);
                    this.cbxMaxRepeatedChars.Checked = true;
                }

                int iHistorySize = m_refSSO.MaximumPasswordHistorySize;
                if ( iHistorySize == 0 )
                {
                    this.numSizeOfHistory.Enabled = false;
                    this.cbxHistorySize.Checked = false;
                }
                else
                {
                    this.numSizeOfHistory.Value = ClampToRange(this.numSizeOfHistory, iHistorySize);
                    this.cbxHistorySize.Checked = true;
                }

                // Set before the character-class boxes. While cbxStrongPwd is still unchecked,
                // cbxCaseSensitive_CheckedChanged changes nothing, and the enabled state of the
                // lower and upper boxes is settled later by cbxStrongPwd_CheckedChanged.
                this.cbxCaseSensitive.Checked = m_refSSO.UseCaseSensitivePassword;
                this.cbxPaswordAsName.Checked = m_refSSO.AllowNameAsPassword;
                // Each of these four assignments that changes a box runs CheckStrongPassword,
                // which checks cbxStrongPwd as soon as one of them is true.
                this.cbxStrongPwdLower.Checked = m_refSSO.RequestLowerCharInPassword;
                this.cbxStrongPwdUpper.Checked = m_refSSO.RequestUpperCharInPassword;
                this.cbxStrongPwdNumeric.Checked = m_refSSO.RequestNumberInPassword;
                this.cbxStrongPwdSpecial.Checked = m_refSSO.RequestSpeacialCharInPassword;

                // Makes sure the master box is checked when any class is required, whether or not
                // the handlers fired; when none is required, cbxStrongPwd keeps its current state.
                if (this.cbxStrongPwdLower.Checked || this.cbxStrongPwdUpper.Checked ||
                    this.cbxStrongPwdNumeric.Checked || this.cbxStrongPwdSpecial.Checked)
                {
                    this.cbxStrongPwd.Checked = true;
                }
            }
            catch (Exception)
            {
                return;
            }
           
        }

        /// <summary>
        /// Returns the value moved into the control's Minimum to Maximum range.
        /// </summary>
        private static decimal ClampToRange(NumericUpDown oControl, int iValue)
        {
            // Math.Min with an int widens it to decimal. Example with Minimum 0 and Maximum 365:
            // 400 gives 365, -5 gives 0, and 90 stays 90.
            return Math.Max(oControl.Minimum, Math.Min(oControl.Maximum, iValue));
        }

        /// <summary>
        /// Builds the string for the stored policy: the five numeric limits as decimal text, then
        /// six flags as 0 or 1 via Convert.ToInt16, with no separators. The order must match the
        /// string btnOK_Click builds, or an unchanged policy would look changed. Example: lengths 8
        /// and 20, lifetime 90, repeats 0, history 5, flags 1,0,1,1,0,0 give "8209005101100".
        /// MaximumBadLoginAttemps and DisablePasswordPolicy are not part of it.
        /// </summary>
        private void SetSettingCode()
        {
            // A new builder is made on each call, so a repeated call never appends to an earlier
            // string.
            m_sSettingCode = new StringBuilder();
            m_sSettingCode.Append(m_refSSO.MinimumPasswordLength.ToString());
            m_sSettingCode.Append(m_refSSO.MaximumPasswordLength.ToString());
            m_sSettingCode.Append(m_refSSO.MaximumPasswordLifetime.ToString());
            m_sSettingCode.Append(m_refSSO.MaximumNumberOfRepeatedCharacters.ToString());
            m_sSettingCode.Append(m_refSSO.MaximumPasswordHistorySize.ToString());
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.UseCaseSensitivePassword).ToString()); 
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.AllowNameAsPassword).ToString()); 
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.RequestLowerCharInPassword).ToString());
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.RequestUpperCharInPassword).ToString());
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.RequestNumberInPassword).ToString());
            m_sSettingCode.Append(Convert.ToInt16(m_refSSO.RequestSpeacialCharInPassword).ToString());

        }

        /// <summary>
        /// Keeps cbxStrongPwd equal to "any of the four class boxes is checked". When this turns
        /// the master off, cbxStrongPwd_CheckedChanged unchecks and disables the four boxes; when
        /// it turns it on, that handler enables them.
        /// </summary>
        private void CheckStrongPassword()
        {
            if (this.cbxStrongPwdLower.Checked || this.cbxStrongPwdUpper.Checked ||
                this.cbxStrongPwdNumeric.Checked || this.cbxStrongPwdSpecial.Checked)
            {
                this.cbxStrongPwd.Checked = true;
            }
            else
            {
                this.cbxStrongPwd.Checked = false;
            }
        }

        /// <summary>
        /// Returns false and shows an error icon for the first rule that fails, and true otherwise.
        /// It also changes the form as it checks: required character classes force a minimum
        /// length.
        /// </summary>
        private bool ValidateForm()
        {
            try
            {
                // Earlier error icons are removed first, so only the current failure is shown.
                this.ClearErrorProvider();
                // With advanced security off nothing is checked, because only the disable flag is
                // saved in that case.
                if (!this.cbxEnableAdvanceSecurity.Checked)
                {
                    return true;
                }

                // Counts the required character classes, from 0 to 4.
                int Sum = 0;

                if (this.cbxStrongPwdUpper.Checked)
                {
                    Sum += 1;
                }

                if (this.cbxStrongPwdLower.Checked)
                {
                    Sum += 1;
                }

                if (this.cbxStrongPwdNumeric.Checked)
                {
                    Sum += 1;
                }

                if (this.cbxStrongPwdSpecial.Checked)
                {
                    Sum += 1;
                }

                // A password that needs N classes needs at least N characters, so the
                // minimum-length box is switched on and its value raised if it is lower. Example:
                // upper, numeric and special give Sum 3, so a minimum of 2 becomes 3, while 8
                // stays 8.
                if (Sum > 0)
                {
                    this.cbxMinPwdLenght.Checked = true;
                    if (this.numMinPwd.Value < Sum)
                    {
                        this.numMinPwd.Value = Sum;
                    }

                }

                // Minimum and maximum are compared only when both limits are on; an unchecked
                // limit is saved as 0 and means no limit.
                if (this.cbxMinPwdLenght.Checked
                    && this.cbxMaxPwdLenght.Checked
                    && this.numMinPwd.Value > this.numMaxPwd.Value)
                {
                    SetErrorProvider(this.numMinPwd, StringResource.Singleton.GetString("Err_AdvanceSecurity_MinLenghtMaxLenght"));
                    return false;
                }

                // The lifetime may not exceed m_MaxLifeTime; the same limit is placed into the
                // message text.
                if (this.cbxMaxLifetime.Checked &&
                    Convert.ToInt32(this.numMaxLifetime.Value) > m_MaxLifeTime)
                {
                    SetErrorProvider(this.numMaxLifetime, 
                        StringResource.Singleton.GetStringWithReplace("Err_AdvanceSecurity_LifeTime",
                        new string[] { m_MaxLifeTime.ToString() }));
                    return false;
                }



            }
            catch (Exception)
            {

            }
            return true;
        }

        /// <summary>
        /// Places the icon 5 pixels to the left of the control, centered vertically, with the given
        /// text.
        /// </summary>
        private void SetErrorProvider(Control oControl, string sError)
        {
            this.errProvider.SetIconPadding(oControl, 5);
            this.errProvider.SetIconAlignment(oControl, ErrorIconAlignment.MiddleLeft);
            this.errProvider.SetError(oControl, sError);
        }

        /// <summary>
        /// Clears only the direct children of the two group boxes, which include each control that
        /// SetErrorProvider is called with here.
        /// </summary>
        private void ClearErrorProvider()
        {
            foreach (Control ctr in gbxGenProperties.Controls)
            {
                this.errProvider.SetError(ctr, string.Empty);
            }
            foreach (Control ctr in gbxPwdProperties.Controls)
            {
                this.errProvider.SetError(ctr, string.Empty);
            }
        }

        /// <summary>
        /// Both the Help button and F1 on the form lead here.
        /// </summary>
        private void ShowHelp()
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.DecisionWareSecurityManage);
        }
        #endregion

        #region Event
        /// <summary>
        /// Runs only when ValidateForm passes. There are two paths. With advanced security off, a
        /// warning confirms the change and only DisablePasswordPolicy is written. With it on, the
        /// controls are encoded and compared against m_sSettingCode; a changed policy needs
        /// confirmation, and an unchanged one is saved at once. Cancelling either warning leaves
        /// the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Stays false on the disabled path and after a cancelled warning, so nothing more is
            // written then.
            bool bDoUpdate = false;
            if ( this.ValidateForm() )
            {
                try
                {
                    if (!this.cbxEnableAdvanceSecurity.Checked)
                    {
                        if (CommonBox.ShowWarning(this.Text,
                                StringResource.Singleton.GetString
                                    ("Dialog_ManageDecisionWareSecurity_DisableSecurity"),
                                    CommonBoxButtons.OKCancel, null) ==
                                    CommonBoxResult.OK)
                        {
                            // Here the flag is always true; the other limits in the SSO object
                            // keep their values.
                            m_refSSO.DisablePasswordPolicy =
                                !this.cbxEnableAdvanceSecurity.Checked;
                            this.Close();
                        }
                    }
                    else
                    {
                        // Same order and encoding as SetSettingCode: an unchecked limit becomes
                        // "0", matching how a stored 0 was loaded as unchecked, and each flag
                        // becomes 1 or 0.
                        System.Text.StringBuilder sNewSetting = new System.Text.StringBuilder();
                        if (this.cbxMinPwdLenght.Checked)
                        {
                            sNewSetting.Append(this.numMinPwd.Value.ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }
                        if (this.cbxMaxPwdLenght.Checked)
                        {
                            sNewSetting.Append(this.numMaxPwd.Value.ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }
                        if (this.cbxMaxLifetime.Checked)
                        {
                            sNewSetting.Append(this.numMaxLifetime.Value.ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxMaxRepeatedChars.Checked)
                        {
                            sNewSetting.Append(this.numMaxRepeatedChars.Value.ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxHistorySize.Checked)
                        {
                            sNewSetting.Append(this.numSizeOfHistory.Value.ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxCaseSensitive.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxCaseSensitive.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxPaswordAsName.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxPaswordAsName.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxStrongPwdLower.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxStrongPwdLower.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxStrongPwdUpper.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxStrongPwdUpper.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxStrongPwdNumeric.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxStrongPwdNumeric.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        if (this.cbxStrongPwdSpecial.Checked)
                        {
                            sNewSetting.Append(Convert.ToInt16(this.cbxStrongPwdSpecial.Checked).ToString());
                        }
                        else
                        {
                            sNewSetting.Append("0");
                        }

                        // Only a real difference from the loaded policy asks for confirmation.
                        if (m_sSettingCode.ToString() != sNewSetting.ToString())
                        {
                            if (CommonBox.ShowWarning(this.Text,
                                    StringResource.Singleton.GetString
                                        ("Dialog_ManageDecisionWareSecurity_WarningSave"),
                                        CommonBoxButtons.OKCancel, null) ==
                                        CommonBoxResult.OK)
                            {
                                bDoUpdate = true;
                            }
                            else
                            {
                                bDoUpdate = false;
                            }
                        }
                        else
                        {
                            // Unchanged settings still go through the write below, which also
                            // saves the bad-login count.
                            bDoUpdate = true;
                        }
                    }

                    // Writes every limit and turns unchecked ones into 0; Convert.ToInt16 turns
                    // the decimal numeric values into shorts.
                    if (bDoUpdate)
                    {
                        m_refSSO.DisablePasswordPolicy =
                                !this.cbxEnableAdvanceSecurity.Checked;

                        // The bad-login count is saved here even though it was not part of the
                        // compared string.
                        if ( this.cbxBadLogin.Checked )
                        {
                            m_refSSO.MaximumBadLoginAttemps = Convert.ToInt16(this.numBadLogin.Value);
                        }
                        else
                        {
                            m_refSSO.MaximumBadLoginAttemps = 0;
                        }

                        if (this.cbxMinPwdLenght.Checked)
                        {
                            m_refSSO.MinimumPasswordLength = Convert.ToInt16(this.numMinPwd.Value);
                        }
                        else
                        {
                            m_refSSO.MinimumPasswordLength = 0;
                        }

                        if (this.cbxMaxPwdLenght.Checked)
                        {
                            m_refSSO.MaximumPasswordLength = Convert.ToInt16(this.numMaxPwd.Value);
                        }
                        else
                        {
                            m_refSSO.MaximumPasswordLength = 0;
                        }

                        if (this.cbxMaxRepeatedChars.Checked)
                        {
                            m_refSSO.MaximumNumberOfRepeatedCharacters = 
                                Convert.ToInt16(this.numMaxRepeatedChars.Value);
                        }
                        else
                        {
                            m_refSSO.MaximumNumberOfRepeatedCharacters = 0;
                        }

                        if (this.cbxMaxLifetime.Checked)
                        {
                            m_refSSO.MaximumPasswordLifetime = Convert.ToInt16(this.numMaxLifetime.Value);
                        }
                        else
                        {
                            m_refSSO.MaximumPasswordLifetime = 0;
                        }

                        if (this.cbxHistorySize.Checked)
                        {
                            m_refSSO.MaximumPasswordHistorySize =
                                Convert.ToInt16(this.numSizeOfHistory.Value);
                        }
                        else
                        {
                            m_refSSO.MaximumPasswordHistorySize = 0;
                        }

                        m_refSSO.UseCaseSensitivePassword = this.cbxCaseSensitive.Checked;
                        m_refSSO.AllowNameAsPassword = this.cbxPaswordAsName.Checked;

                        // Lower and upper requirements are kept only when passwords are
                        // case-sensitive; otherwise both are stored as false, whatever their boxes
                        // show.
                        if (m_refSSO.UseCaseSensitivePassword)
                        {
                            m_refSSO.RequestLowerCharInPassword = this.cbxStrongPwdLower.Checked;
                            m_refSSO.RequestUpperCharInPassword = this.cbxStrongPwdUpper.Checked;
                        }
                        else
                        {
                            m_refSSO.RequestLowerCharInPassword = false;
                            m_refSSO.RequestUpperCharInPassword = false;
                        }

                        m_refSSO.RequestNumberInPassword = this.cbxStrongPwdNumeric.Checked;
                        m_refSSO.RequestSpeacialCharInPassword = this.cbxStrongPwdSpecial.Checked;
                        
                        // The dialog closes only after all values have been written.
                        this.Close();
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void frmManageDecisionWareSecurity_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// cbxEnableAdvanceSecurity sits outside both group boxes, so it stays usable while they
        /// are disabled.
        /// </summary>
        private void cbxEnableAdvanceSecurity_CheckedChanged(object sender, EventArgs e)
        {
            this.gbxGenProperties.Enabled = this.cbxEnableAdvanceSecurity.Checked;
            this.gbxPwdProperties.Enabled = this.cbxEnableAdvanceSecurity.Checked;
        }

        /// <summary>
        /// While checked, the count cannot go below 3. When unchecked, Minimum must drop to 0
        /// before Value is set to 0, because NumericUpDown rejects a Value below its Minimum.
        /// </summary>
        private void cbxBadLogin_CheckedChanged(object sender, EventArgs e)
        {
            this.numBadLogin.Enabled = this.cbxBadLogin.Checked;
            if (this.cbxBadLogin.Checked)
            {
                this.numBadLogin.Minimum = 3;
            }
            else
            {
                this.numBadLogin.Minimum = 0;
                this.numBadLogin.Value = 0;
            }
        }

        private void cbxMinPwdLenght_CheckedChanged(object sender, EventArgs e)
        {
            this.numMinPwd.Enabled = this.cbxMinPwdLenght.Checked;
        }

        private void cbxMaxPwdLenght_CheckedChanged(object sender, EventArgs e)
        {
            this.numMaxPwd.Enabled = this.cbxMaxPwdLenght.Checked;
        }
        
        private void cbxMaxLifetime_CheckedChanged(object sender, EventArgs e)
        {
            this.numMaxLifetime.Enabled = this.cbxMaxLifetime.Checked;
        }

        private void cbxMaxRepeatedChars_CheckedChanged(object sender, EventArgs e)
        {
            this.numMaxRepeatedChars.Enabled = this.cbxMaxRepeatedChars.Checked;
        }
                
        private void cbxHistorySize_CheckedChanged(object sender, EventArgs e)
        {
            this.numSizeOfHistory.Enabled = this.cbxHistorySize.Checked;
        }

        /// <summary>
        /// Acts only while cbxStrongPwd is checked. Together with cbxStrongPwd_CheckedChanged, this
        /// keeps the lower and upper boxes enabled only when both the master box and the
        /// case-sensitive box are checked; their Checked state is kept while they are disabled.
        /// </summary>
        private void cbxCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbxStrongPwd.Checked)
            {
                this.cbxStrongPwdLower.Enabled = this.cbxCaseSensitive.Checked;
                this.cbxStrongPwdUpper.Enabled = this.cbxCaseSensitive.Checked;
            }

        }

        /// <summary>
        /// Numeric and special follow the master box directly, while lower and upper also need case
        /// sensitivity. Unchecking the master clears all four, and each of those changes runs
        /// CheckStrongPassword, which leaves the master unchecked.
        /// </summary>
        private void cbxStrongPwd_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbxCaseSensitive.Checked)
            {
                this.cbxStrongPwdLower.Enabled = this.cbxStrongPwd.Checked;
                this.cbxStrongPwdUpper.Enabled = this.cbxStrongPwd.Checked;
            }
            else
            {
                this.cbxStrongPwdLower.Enabled = false;
                this.cbxStrongPwdUpper.Enabled = false;
            }
            this.cbxStrongPwdNumeric.Enabled = this.cbxStrongPwd.Checked;
            this.cbxStrongPwdSpecial.Enabled = this.cbxStrongPwd.Checked;

            if (!this.cbxStrongPwd.Checked)
            {
                this.cbxStrongPwdLower.Checked = false;
                this.cbxStrongPwdUpper.Checked = false;
                this.cbxStrongPwdNumeric.Checked = false;
                this.cbxStrongPwdSpecial.Checked = false;
            }
        }

        /// <summary>
        /// The four class handlers share CheckStrongPassword, so the master box follows them.
        /// </summary>
        private void cbxStrongPwdLower_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckStrongPassword();
        }

        private void cbxStrongPwdUpper_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckStrongPassword();
        }

        private void cbxStrongPwdNumeric_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckStrongPassword();
        }

        private void cbxStrongPwdSpecial_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckStrongPassword();
        }
        
        #endregion

        #region Designer Generated InitializeComponent 
        /// <summary>
        /// Designer-built layout. cbxBadLogin and numBadLogin live in gbxGenProperties, the other
        /// policy controls in gbxPwdProperties, and cbxEnableAdvanceSecurity on the form itself.
        /// numMaxLifetime.Maximum is set to 365 after its resources are applied, matching
        /// m_MaxLifeTime. errProvider and the tooltip are added to components, so Dispose releases
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageDecisionWareSecurity));
            this.gbxGenProperties = new System.Windows.Forms.GroupBox();
            this.cbxBadLogin = new System.Windows.Forms.CheckBox();
            this.numBadLogin = new System.Windows.Forms.NumericUpDown();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbxPwdProperties = new System.Windows.Forms.GroupBox();
            this.cbxPaswordAsName = new System.Windows.Forms.CheckBox();
            this.numSizeOfHistory = new System.Windows.Forms.NumericUpDown();
            this.numMaxRepeatedChars = new System.Windows.Forms.NumericUpDown();
            this.numMaxLifetime = new System.Windows.Forms.NumericUpDown();
            this.numMaxPwd = new System.Windows.Forms.NumericUpDown();
            this.cbxStrongPwdSpecial = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdNumeric = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdUpper = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdLower = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwd = new System.Windows.Forms.CheckBox();
            this.cbxHistorySize = new System.Windows.Forms.CheckBox();
            this.cbxMaxRepeatedChars = new System.Windows.Forms.CheckBox();
            this.cbxCaseSensitive = new System.Windows.Forms.CheckBox();
            this.cbxMaxLifetime = new System.Windows.Forms.CheckBox();
            this.cbxMaxPwdLenght = new System.Windows.Forms.CheckBox();
            this.cbxMinPwdLenght = new System.Windows.Forms.CheckBox();
            this.numMinPwd = new System.Windows.Forms.NumericUpDown();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.tltStrongPassword = new System.Windows.Forms.ToolTip(this.components);
            this.cbxEnableAdvanceSecurity = new System.Windows.Forms.CheckBox();
            this.gbxGenProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBadLogin)).BeginInit();
            this.gbxPwdProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSizeOfHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRepeatedChars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLifetime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxGenProperties
            // 
            resources.ApplyResources(this.gbxGenProperties, "gbxGenProperties");
            this.gbxGenProperties.Controls.Add(this.cbxBadLogin);
            this.gbxGenProperties.Controls.Add(this.numBadLogin);
            this.gbxGenProperties.Name = "gbxGenProperties";
            this.gbxGenProperties.TabStop = false;
            // 
            // cbxBadLogin
            // 
            resources.ApplyResources(this.cbxBadLogin, "cbxBadLogin");
            this.cbxBadLogin.Name = "cbxBadLogin";
            this.cbxBadLogin.CheckedChanged += new System.EventHandler(this.cbxBadLogin_CheckedChanged);
            // 
            // numBadLogin
            // 
            resources.ApplyResources(this.numBadLogin, "numBadLogin");
            this.numBadLogin.Name = "numBadLogin";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gbxPwdProperties
            // 
            resources.ApplyResources(this.gbxPwdProperties, "gbxPwdProperties");
            this.gbxPwdProperties.Controls.Add(this.cbxPaswordAsName);
            this.gbxPwdProperties.Controls.Add(this.numSizeOfHistory);
            this.gbxPwdProperties.Controls.Add(this.numMaxRepeatedChars);
            this.gbxPwdProperties.Controls.Add(this.numMaxLifetime);
            this.gbxPwdProperties.Controls.Add(this.numMaxPwd);
            this.gbxPwdProperties.Controls.Add(this.cbxStrongPwdSpecial);
            this.gbxPwdProperties.Controls.Add(this.cbxStrongPwdNumeric);
            this.gbxPwdProperties.Controls.Add(this.cbxStrongPwdUpper);
            this.gbxPwdProperties.Controls.Add(this.cbxStrongPwdLower);
            this.gbxPwdProperties.Controls.Add(this.cbxStrongPwd);
            this.gbxPwdProperties.Controls.Add(this.cbxHistorySize);
            this.gbxPwdProperties.Controls.Add(this.cbxMaxRepeatedChars);
            this.gbxPwdProperties.Controls.Add(this.cbxCaseSensitive);
            this.gbxPwdProperties.Controls.Add(this.cbxMaxLifetime);
            this.gbxPwdProperties.Controls.Add(this.cbxMaxPwdLenght);
            this.gbxPwdProperties.Controls.Add(this.cbxMinPwdLenght);
            this.gbxPwdProperties.Controls.Add(this.numMinPwd);
            this.gbxPwdProperties.Name = "gbxPwdProperties";
            this.gbxPwdProperties.TabStop = false;
            // 
            // cbxPaswordAsName
            // 
            resources.ApplyResources(this.cbxPaswordAsName, "cbxPaswordAsName");
            this.cbxPaswordAsName.Name = "cbxPaswordAsName";
            // 
            // numSizeOfHistory
            // 
            resources.ApplyResources(this.numSizeOfHistory, "numSizeOfHistory");
            this.numSizeOfHistory.Name = "numSizeOfHistory";
            // 
            // numMaxRepeatedChars
            // 
            resources.ApplyResources(this.numMaxRepeatedChars, "numMaxRepeatedChars");
            this.numMaxRepeatedChars.Name = "numMaxRepeatedChars";
            // 
            // numMaxLifetime
            // 
            resources.ApplyResources(this.numMaxLifetime, "numMaxLifetime");
            this.numMaxLifetime.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.numMaxLifetime.Name = "numMaxLifetime";
            // 
            // numMaxPwd
            // 
            resources.ApplyResources(this.numMaxPwd, "numMaxPwd");
            this.numMaxPwd.Name = "numMaxPwd";
            // 
            // cbxStrongPwdSpecial
            // 
            resources.ApplyResources(this.cbxStrongPwdSpecial, "cbxStrongPwdSpecial");
            this.cbxStrongPwdSpecial.Name = "cbxStrongPwdSpecial";
            this.cbxStrongPwdSpecial.CheckedChanged += new System.EventHandler(this.cbxStrongPwdSpecial_CheckedChanged);
            // 
            // cbxStrongPwdNumeric
            // 
            resources.ApplyResources(this.cbxStrongPwdNumeric, "cbxStrongPwdNumeric");
            this.cbxStrongPwdNumeric.Name = "cbxStrongPwdNumeric";
            this.cbxStrongPwdNumeric.CheckedChanged += new System.EventHandler(this.cbxStrongPwdNumeric_CheckedChanged);
            // 
            // cbxStrongPwdUpper
            // 
            resources.ApplyResources(this.cbxStrongPwdUpper, "cbxStrongPwdUpper");
            this.cbxStrongPwdUpper.Name = "cbxStrongPwdUpper";
            this.cbxStrongPwdUpper.CheckedChanged += new System.EventHandler(this.cbxStrongPwdUpper_CheckedChanged);
            // 
            // cbxStrongPwdLower
            // 
            resources.ApplyResources(this.cbxStrongPwdLower, "cbxStrongPwdLower");
            this.cbxStrongPwdLower.Name = "cbxStrongPwdLower";
            this.cbxStrongPwdLower.CheckedChanged += new System.EventHandler(this.cbxStrongPwdLower_CheckedChanged);
            // 
            // cbxStrongPwd
            // 
            resources.ApplyResources(this.cbxStrongPwd, "cbxStrongPwd");
            this.cbxStrongPwd.Name = "cbxStrongPwd";
            this.cbxStrongPwd.CheckedChanged += new System.EventHandler(this.cbxStrongPwd_CheckedChanged);
            // 
            // cbxHistorySize
            // 
            resources.ApplyResources(this.cbxHistorySize, "cbxHistorySize");
            this.cbxHistorySize.Name = "cbxHistorySize";
            this.cbxHistorySize.CheckedChanged += new System.EventHandler(this.cbxHistorySize_CheckedChanged);
            // 
            // cbxMaxRepeatedChars
            // 
            resources.ApplyResources(this.cbxMaxRepeatedChars, "cbxMaxRepeatedChars");
            this.cbxMaxRepeatedChars.Name = "cbxMaxRepeatedChars";
            this.cbxMaxRepeatedChars.CheckedChanged += new System.EventHandler(this.cbxMaxRepeatedChars_CheckedChanged);
            // 
            // cbxCaseSensitive
            // 
            resources.ApplyResources(this.cbxCaseSensitive, "cbxCaseSensitive");
            this.cbxCaseSensitive.Name = "cbxCaseSensitive";
            this.cbxCaseSensitive.CheckedChanged += new System.EventHandler(this.cbxCaseSensitive_CheckedChanged);
            // 
            // cbxMaxLifetime
            // 
            resources.ApplyResources(this.cbxMaxLifetime, "cbxMaxLifetime");
            this.cbxMaxLifetime.Name = "cbxMaxLifetime";
            this.cbxMaxLifetime.CheckedChanged += new System.EventHandler(this.cbxMaxLifetime_CheckedChanged);
            // 
            // cbxMaxPwdLenght
            // 
            resources.ApplyResources(this.cbxMaxPwdLenght, "cbxMaxPwdLenght");
            this.cbxMaxPwdLenght.Name = "cbxMaxPwdLenght";
            this.cbxMaxPwdLenght.CheckedChanged += new System.EventHandler(this.cbxMaxPwdLenght_CheckedChanged);
            // 
            // cbxMinPwdLenght
            // 
            resources.ApplyResources(this.cbxMinPwdLenght, "cbxMinPwdLenght");
            this.cbxMinPwdLenght.Name = "cbxMinPwdLenght";
            this.cbxMinPwdLenght.CheckedChanged += new System.EventHandler(this.cbxMinPwdLenght_CheckedChanged);
            // 
            // numMinPwd
            // 
            resources.ApplyResources(this.numMinPwd, "numMinPwd");
            this.numMinPwd.Name = "numMinPwd";
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // cbxEnableAdvanceSecurity
            // 
            resources.ApplyResources(this.cbxEnableAdvanceSecurity, "cbxEnableAdvanceSecurity");
            this.cbxEnableAdvanceSecurity.Name = "cbxEnableAdvanceSecurity";
            this.cbxEnableAdvanceSecurity.UseVisualStyleBackColor = true;
            this.cbxEnableAdvanceSecurity.CheckedChanged += new System.EventHandler(this.cbxEnableAdvanceSecurity_CheckedChanged);
            // 
            // frmManageDecisionWareSecurity
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbxEnableAdvanceSecurity);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbxGenProperties);
            this.Controls.Add(this.gbxPwdProperties);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageDecisionWareSecurity";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmManageDecisionWareSecurity_HelpRequested);
            this.gbxGenProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numBadLogin)).EndInit();
            this.gbxPwdProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSizeOfHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRepeatedChars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLifetime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Globals
        

        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox gbxPwdProperties;
        private System.Windows.Forms.CheckBox cbxMinPwdLenght;
        private System.Windows.Forms.CheckBox cbxMaxPwdLenght;
        private System.Windows.Forms.CheckBox cbxMaxLifetime;
        private System.Windows.Forms.CheckBox cbxCaseSensitive;
        private System.Windows.Forms.CheckBox cbxMaxRepeatedChars;
        private System.Windows.Forms.CheckBox cbxHistorySize;
        private System.Windows.Forms.CheckBox cbxStrongPwd;
        private System.Windows.Forms.CheckBox cbxStrongPwdLower;
        private System.Windows.Forms.CheckBox cbxStrongPwdUpper;
        private System.Windows.Forms.CheckBox cbxStrongPwdNumeric;
        private System.Windows.Forms.CheckBox cbxStrongPwdSpecial;
        private System.Windows.Forms.GroupBox gbxGenProperties;
        /// <summary>
        /// Its Minimum is changed at runtime by cbxBadLogin_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numBadLogin;
        private System.Windows.Forms.NumericUpDown numMinPwd; 
        private System.Windows.Forms.NumericUpDown numMaxPwd; 
        private System.Windows.Forms.NumericUpDown numMaxLifetime; 
        private System.Windows.Forms.NumericUpDown numMaxRepeatedChars; 
        private System.Windows.Forms.NumericUpDown numSizeOfHistory;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CheckBox cbxBadLogin;
        private ErrorProvider errProvider;
        private QuateTo.Controls.FormsManager m_windowState;
        /// <summary>
        /// The policy object read on load and written on OK; this form sets its properties
        /// directly.
        /// </summary>
        private SSO m_refSSO;
        /// <summary>
        /// Set once in InitializeControls and null until then; btnOK_Click reads it.
        /// </summary>
        private StringBuilder m_sSettingCode;
        /// <summary>
        /// Upper bound used by ValidateForm for the lifetime and shown in its error message.
        /// </summary>
        private int m_MaxLifeTime = 365;
        private Button btnHelp;
        private ToolTip tltStrongPassword;
        private CheckBox cbxPaswordAsName;
        private CheckBox cbxEnableAdvanceSecurity;
        #endregion

    }
}
