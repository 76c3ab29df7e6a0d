/*
 * Turns report metadata from the data provider into filter Report objects for a request. For each
 * report it copies the identity fields, picks the name and description in the best matching
 * language, and attaches the request criteria whose variable names match the report's variables.
 * Language lookup falls back from the request's current language to the language handler's report
 * language, and at each step from the exact culture to its neutral culture.
 */
using System;
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.FilterReports;
using EvroLix.WSDataProvider.Reports;
using EvroLix.WebServices.Handlers.FilterReports;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;
using Report = EvroLix.WebServices.Handlers.FilterReports.Report;

namespace EvroLix.WebServices.Services
{
    class ReportMetaDataConverter : IReportMetaDataConverter
    {
        public List<Report> ToFilterReports(FilterReportsRequestDefinition definition, ReportMetadatas reportMetadatas)
        {
            Log.WriteDebug(LogIDs.Services, "Entered ReportMetaDataConverter.ToFilterReports");
            List<Report> filterReports = new List<Report>();
            Report filterReport;
            foreach (WSDataProvider.Reports.ReportMetadata reportMetadata in reportMetadatas.Reports)
            {
                filterReport = CopyProperties(reportMetadata);

                string localizedValue = GetLocalizedValue(definition, reportMetadata, reportMetadata.LocalizedNames);
                filterReport.Name = localizedValue;

                localizedValue = GetLocalizedValue(definition, reportMetadata, reportMetadata.Descriptions);
                filterReport.Description = localizedValue;

                CopyCriteria(definition, reportMetadata, filterReport);

                filterReports.Add(filterReport);
            }
            return filterReports;
        }

        /// <summary>
        /// The numeric ID is turned into its string form; Name, Description and Variables are
        /// filled in later by ToFilterReports.
        /// </summary>
        private Report CopyProperties(WSDataProvider.Reports.ReportMetadata reportMetadata)
        {
            Log.WriteDebug(LogIDs.Services, "Entered ReportMetaDataConverter.CopyProperties");
            return new Report
            {
                Id = reportMetadata.ID.ToString(),
                Type = reportMetadata.Type,
                UniqueName = reportMetadata.UniqueName
            };
        }

        /// <summary>
        /// Returns the value for the first language that resolves to a key in values, or an empty
        /// string when neither the request's current language nor the report language does.
        /// </summary>
        private string GetLocalizedValue(FilterReportsRequestDefinition definition, WSDataProvider.Reports.ReportMetadata reportMetadata, Dictionary<string, string> values)
        {
            Log.WriteDebug(LogIDs.Services, "Entered ReportMetaDataConverter.GetLocalizedValue");
            string language = null;

            // Short-circuits, so TryGetLanguage is not called when the request has no current
            // language.
            bool hasValue = definition.HasCurrentLanguage && TryGetLanguage(values, definition.CurrentLanguage, out language);
            if (!hasValue)
            {
                ILanguageHandler languageHandler = ServiceLocator.Instance.GetService<ILanguageHandler>();
                hasValue = languageHandler.HasReportLanguage && TryGetLanguage(values, languageHandler.ReportLanguage.Name, out language);
            }

            if (hasValue)
            {
                // language holds the key TryGetLanguage found, either the culture asked for or its
                // neutral culture, so this lookup cannot miss.
                return values[language];
            }

            return string.Empty;
        }

        /// <summary>
        /// The exact culture wins over its neutral culture; the out value is the key that matched,
        /// which is not always languageToCheck.
        /// </summary>
        private bool TryGetLanguage(Dictionary<string, string> languages, string languageToCheck, out string language)
        {
            Log.WriteDebug(LogIDs.Services, "Entered ReportMetaDataConverter.TryGetLanguage");
            language = null;

            if (languages.ContainsKey(languageToCheck))
            {
                language = languageToCheck;
                return true;
            }

            ILanguageHandler languageHandler = ServiceLocator.Instance.GetService<ILanguageHandler>();
            if (languages.ContainsKey(languageHandler.GetNeutralCultureFromSpecificCulture(languageToCheck)))
            {
                language = languageHandler.GetNeutralCultureFromSpecificCulture(languageToCheck);
                return true;
            }

            return false;
        }

        private void CopyCriteria(FilterReportsRequestDefinition definition, WSDataProvider.Reports.ReportMetadata reportMetadata, Report report)
        {
            Log.WriteDebug(LogIDs.Services, "Entered ReportMetaDataConverter.CopyCriteria");
            List<ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Variable> criteria;

            foreach (string variableName in reportMetadata.Variables)
            {
                // Case is ignored only for criteria not marked case sensitive: variable Year
                // matches criterion YEAR in that case but not when CaseSensitive is true. Every
                // matching criterion is added, once for each report variable it matches.
                criteria = definition.Criteria.FindAll(
                    x => x.CaseSensitive ? x.VariableName == variableName : x.VariableName.ToLower() == variableName.ToLower()
                    );

                if(criteria.Count > 0)
                {
                    report.Variables.AddRange(criteria);
                }
            }
        }
    }
}
