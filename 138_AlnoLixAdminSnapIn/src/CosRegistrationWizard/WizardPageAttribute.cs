using System;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    #region class WizardPageAttribute : Attribute
    /// <summary>
    /// specifies the type of wizard pages (classes derived from IWizardPage) a wizard workflow object should create 
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Field)]
    class WizardPageAttribute : Attribute
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only; the attribute is allowed on fields
        /// only.
        /// </summary>
        Type m_WizardPage;
        /// <summary>
        /// constructor  
        /// </summary>
        public WizardPageAttribute(Type typeWizardPage)
        {
            m_WizardPage = typeWizardPage;
        }

        /// <summary>
        /// always returns non-null
        /// </summary>
        public Type WizardPageType
        {
            get
            {
                return m_WizardPage;
            }
        }
    }
    #endregion
}
