/*
 * Shows a fixed dialog with two flag-icon lists: report languages offered by the server
 * connection, and UI languages installed for the executing assembly. The constructor reads the
 * stored UI language from the current-user settings key, seeding it from the machine key or the
 * value 9 when absent. It then fills both lists and keeps the starting values. The selection
 * handlers track the current picks, and OK compares them with the starting values: a changed
 * report language goes to the connection, a changed UI language is written to the current-user key
 * and announced with an information message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.ObjectModel;
using AlnoLix.Tools;
using QuateTo.Tools;
using QuaneRaControls;
using EltaNor.Common;
using EvroLix.ObjectModel;
using EltaNor.ObjectModel;
using System.Reflection;
using System.Globalization;
using Microsoft.Win32;


namespace EvroLix.Forms
{
    public class LanguagesForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label reportLanguageLabel;
        private Label UILanguageLabel;
        private Button buttonOK;
        private Button buttonCancel;
        private ListViewCombo lvReportLanguage;
        private ListViewCombo lvUILanguage;
        IApplicationContext appContext;
        OVConnection appConnection;
        /// <summary>
        /// Report language picked in the list; starts as the same object as oldReportLanguage and
        /// is compared with it by reference when OK is pressed.
        /// </summary>
        ILanguage currRepLanguage;
        int currentUILangSet;
        /// <summary>
        /// Baseline for the OK comparison; TryParse leaves it at 0 when the stored value is not
        /// numeric.
        /// </summary>
        int oldUILanguage;
        ILanguage oldReportLanguage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguagesForm));
            this.reportLanguageLabel = new System.Windows.Forms.Label();
            this.UILanguageLabel = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.lvReportLanguage = new QuaneRaControls.ListViewCombo();
            this.lvUILanguage = new QuaneRaControls.ListViewCombo();
            this.SuspendLayout();
            // 
            // reportLanguageLabel
            // 
            resources.ApplyResources(this.reportLanguageLabel, "reportLanguageLabel");
            this.reportLanguageLabel.Name = "reportLanguageLabel";
            // 
            // UILanguageLabel
            // 
            resources.ApplyResources(this.UILanguageLabel, "UILanguageLabel");
            this.UILanguageLabel.Name = "UILanguageLabel";
            // 
            // buttonOK
            // 
            this.buttonOK.AllowDrop = true;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // lvReportLanguage
            // 
            this.lvReportLanguage.InitialIndent = 3;
            resources.ApplyResources(this.lvReportLanguage, "lvReportLanguage");
            this.lvReportLanguage.Name = "lvReportLanguage";
            this.lvReportLanguage.ShowNodeIcon = false;
            this.lvReportLanguage.ShowNodeIconEdit = false;
            this.lvReportLanguage.SimpleComboMode = true;
            // 
            // lvUILanguage
            // 
            this.lvUILanguage.InitialIndent = 3;
            resources.ApplyResources(this.lvUILanguage, "lvUILanguage");
            this.lvUILanguage.Name = "lvUILanguage";
            this.lvUILanguage.ShowNodeIcon = false;
            this.lvUILanguage.ShowNodeIconEdit = false;
            this.lvUILanguage.SimpleComboMode = true;
            // 
            // LanguagesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.lvUILanguage);
            this.Controls.Add(this.lvReportLanguage);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.UILanguageLabel);
            this.Controls.Add(this.reportLanguageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguagesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public LanguagesForm(IApplicationContext context, OVConnection connection)
        {
            appContext = context;
            appConnection = connection;
            InitializeComponent();
            // Report languages come only from the connection, so without one the list stays empty
            // and disabled, and OK skips ChangeLanguage.
            this.lvReportLanguage.Enabled = (appConnection != null);
            this.lvUILanguage.SelectionChanged += new EventHandler<QuaneRaControls.ListControlEventArgs>(lvUILanguage_SelectionChanged);
            this.lvReportLanguage.SelectionChanged += new EventHandler<QuaneRaControls.ListControlEventArgs>(lvReportLanguage_SelectionChanged);

            // assign image lists
            this.lvUILanguage.IconImageList = DWCoreCultureInfos.ImageList;
            this.lvUILanguage.ShowNodeIcon = true;

            this.lvReportLanguage.IconImageList = DWCoreCultureInfos.ImageList;
            this.lvReportLanguage.ShowNodeIcon = true;

            // Fill Report Language list
            ListDocBase lvReportLanguageDoc = new ListDocBase();
            ListDocBase lvUILanguageDoc = new ListDocBase();
            lvReportLanguage.UsedDocument = lvReportLanguageDoc;
            lvUILanguage.UsedDocument = lvUILanguageDoc;

            // Both documents are held at Update false while nodes are added and selected, and set
            // back to true at the end of the constructor.
            lvReportLanguageDoc.Update = false;
            lvUILanguageDoc.Update = false;


            // CreateSubKey opens the key or creates it, so objHKCU is not null here, unlike the
            // OpenSubKey result on the machine key below.
            RegistryKey objHKCU = Registry.CurrentUser.CreateSubKey("Software\\TORVODEX AG\\OlapStudio\\Settings");
            object objTemp = objHKCU.GetValue("UILanguage");
            // No per-user value yet: take the machine value, or 9 if that is missing too, and
            // write it to both the user and the machine key. An UnauthorizedAccessException while
            // writing the machine key is swallowed; the user value is already written by then and
            // objTemp keeps the value found.
            if (objTemp == null)
            {
                try
                {
                    RegistryKey objHBLMRead = Registry.LocalMachine.OpenSubKey("Software\\TORVODEX AG\\OlapStudio\\Settings");
                    if (objHBLMRead != null)
                    {
                        objTemp = objHBLMRead.GetValue("UILanguage");
                        objHBLMRead.Close();
                    }

                    if (objTemp == null)
                        objTemp = 9;

                    objHKCU.SetValue("UILanguage", objTemp);

                    RegistryKey objHBLM = Registry.LocalMachine.CreateSubKey("Software\\TORVODEX AG\\OlapStudio\\Settings");
                    objHBLM.SetValue("UILanguage", objTemp);
                    objHBLM.Close();
                }
                catch (System.UnauthorizedAccessException)
                { }
            }
            objHKCU.Close();

            if (objTemp != null)
                int.TryParse(objTemp.ToString(), out oldUILanguage);

            if (this.appConnection != null)
            {
                ICommonSubSystem commonSubSystem = appConnection.Connection.CommonSubSystem;
                // Both fields get the same object, so OK sees no change until a different node is
                // selected.
                oldReportLanguage = currRepLanguage = commonSubSystem.Language;

                foreach (QuateTo.ObjectModel.ILanguage lang in commonSubSystem.Languages)
                {
                    ITreeNode node = lvReportLanguageDoc.RootNode.AddChild(lang.UniqueName, this.GetFlag(lang.Culture), false, false, 0);
                    node.UserData = lang;

                    // Reference comparison: the node is selected only if the enumeration yields
                    // the very object returned by Language.
                    if (currRepLanguage != null && currRepLanguage == lang)
                        lvReportLanguageDoc.SelectNode(node.ID);
                }
            }

            List<int> availableLCIDs = UILanguageHelper.GetInstalledLanguages(Assembly.GetExecutingAssembly());

            // Parsed again so the selection falls back to 9 on a missing or non-numeric value;
            // e.g. "abc" leaves oldUILanguage at 0 but sets currentUILangSet to 9, which OK then
            // treats as a change.
            if (objTemp == null || !int.TryParse(objTemp.ToString(), out currentUILangSet))
                currentUILangSet = 9;

            foreach (int lcid in availableLCIDs)
            {
                ITreeNode node = lvUILanguageDoc.RootNode.AddChild(GetNameFromLCID(lcid), GetFlag(lcid), false, false, 0);
                node.UserData = lcid;

                // If the stored LCID is not among the installed ones, no UI language node is
                // selected.
                if (currentUILangSet == lcid)
                    lvUILanguageDoc.SelectNode(node.ID);
            }

            lvReportLanguageDoc.Update = true;
            lvUILanguageDoc.Update = true;
        }

        private void lvReportLanguage_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            this.currRepLanguage = e.Node.UserData as ILanguage;
            this.lvReportLanguage.Icon = -1;
        }

        private void lvUILanguage_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            // Unboxes the int LCID attached as UserData when the list was filled.
            this.currentUILangSet = (int)e.Node.UserData;
            this.lvUILanguage.Icon = -1;            
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Set before applying the changes, so the modal dialog closes after this handler
            // returns whether or not anything changed.
            this.DialogResult = DialogResult.OK;

            if (currRepLanguage != oldReportLanguage && appConnection != null)
                appConnection.ChangeLanguage(currRepLanguage);

            if (currentUILangSet != oldUILanguage)
            {
                // Only the current-user value is written here; the machine key is written only
                // when seeding in the constructor.
                RegistryKey objHKCU = Registry.CurrentUser.CreateSubKey("Software\\TORVODEX AG\\OlapStudio\\Settings");

                objHKCU.SetValue("UILanguage", this.currentUILangSet);
                objHKCU.Close();

                this.appContext.Messages.Information(Resources.Strings.Info_UILanguage_Changed);
            }
        }

        string GetNameFromLCID(int lcid)
        {
            CultureInfo ci = new CultureInfo(lcid);
            return ci.DisplayName;
        }

        /// <summary>
        /// Returns four copies of one flag image index for AddChild; if the lookup throws for the
        /// given culture name, it retries the lookup with an empty name.
        /// </summary>
        int[] GetFlag(string language)
        {
            int imageIndex;
            try
            {
                imageIndex = DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex(language);
                return new int[] { imageIndex, imageIndex, imageIndex, imageIndex };
            }
            catch (Exception)
            {  
                imageIndex = DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex(string.Empty);
                return new int[] { imageIndex, imageIndex, imageIndex, imageIndex }; 
            }           
        }

        int[] GetFlag(int lcid)
        {
            CultureInfo ci = new CultureInfo(lcid);
            // Maps the LCID to its culture name, e.g. 1031 to de-DE, and reuses the name-based
            // lookup; new CultureInfo throws for an LCID it does not know.
            return GetFlag(ci.Name);
        }
    }
}
