/*
 * Attribute that ties a field to a wizard page type; at most one per field, and the type is stored
 * and returned as given.
 */
using System;
using System.Windows.Forms;

namespace QuateTo.Controls.CrashDump {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    [Serializable]
    class WizardPageAttribute : Attribute {
        private Type m_WizardPage;
        public WizardPageAttribute(Type typeWizardPage) {
            m_WizardPage = typeWizardPage;
        }
        public Type WizardPageType {
            get { return m_WizardPage; }
        }
    }    

}
