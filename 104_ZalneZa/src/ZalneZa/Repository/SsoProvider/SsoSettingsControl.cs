namespace ZalneZa.Repository.SsoProvider
{
    using System.Windows.Forms;

    /// <summary>
    /// A provider's page in SsoSettingsForm: the form localizes it, loads the configuration into it,
    /// validates it (before a test or on OK), tests it and saves it back on OK. Base defaults load and
    /// save nothing, accept any input and fail the test; providers override them.
    /// </summary>
    internal class SsoSettingsControl : UserControl
    {
        public virtual void Localize()
        {
        }

        public virtual void LoadSettings(SsoConfiguration config)
        {
        }

        public virtual void SaveSettings(SsoConfiguration config)
        {
        }

        public virtual bool ValidateSettings(ErrorProvider error, bool test)
        {
            return true;
        }

        public virtual bool TestSettings()
        {
            return false;
        }
    }
}
