/*
 * A serializable attribute, allowed once per field, that records a wizard page Type, which code
 * can read back through WizardPageType.
 */
using System;
using System.Windows.Forms;
using System.Data;

using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Resource;
using AlnoLix.ProviderODP;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.TransferWizard {
	[Serializable]
	[AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
	internal class WizardPageAttribute:Attribute {
		private Type m_WizardPage;

		public WizardPageAttribute(Type typeWizardPage) {
			m_WizardPage = typeWizardPage;
		}

		public Type WizardPageType {
			get { return m_WizardPage; }
		}
	}
}
