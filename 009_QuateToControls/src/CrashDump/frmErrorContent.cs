/*
 * Read-only dialog that shows the text of a CrashDumpSetting's Info(); if Info throws, the box
 * stays empty and the dialog still opens.
 */
using System;
using System.Windows.Forms;
using QuateTo.Tools;

namespace QuateTo.Controls.CrashDump {
    internal partial class frmErrorContent : Form {
        private CrashDumpSetting m_Result;
        public frmErrorContent( CrashDumpSetting wizardResult ) {
            InitializeComponent();

            m_Result = wizardResult;
            try {
                tbOutput.Text = m_Result.Info();
            } catch( Exception ) {
                tbOutput.Text = String.Empty;
            }
        }
    }
}
