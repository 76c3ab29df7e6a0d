using System;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// Binds a WizardPage value to its page class (read by CreationWizard.GetWizardPageType).
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	internal class WizardPageAttribute : Attribute
	{
		private Type m_WizardPage;

		public WizardPageAttribute(Type typeWizardPage)
		{
			m_WizardPage = typeWizardPage;
		}

		public Type WizardPageType
		{
			get { return m_WizardPage; }
		}
	}
}
