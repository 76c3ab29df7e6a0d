using System.Globalization;

namespace EvroLix.WebServices.Services
{
    /// <summary>The report language of the session's connector.</summary>
    internal class LanguageHandler : ILanguageHandler
    {
        public CultureInfo ReportLanguage
        {
            get
            {
                TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
                return connector != null ? connector.ReportLanguage : null;
            }
        }

        public bool HasReportLanguage
        {
            get { return ReportLanguage != null; }
        }

        /// <summary>"de-CH" gives "de"; a neutral culture is returned as it is.</summary>
        public string GetNeutralCultureFromSpecificCulture(string culture)
        {
            CultureInfo info = new CultureInfo(culture);
            return info.IsNeutralCulture || info.Parent == CultureInfo.InvariantCulture ? info.Name : info.Parent.Name;
        }
    }
}
