/*
 * Adds to ContentAssistantEventReceiver a static list of diagnostic category names, holding one
 * entry, and a nested DorverenEntityMapping type that holds five strings describing an entity
 * mapping.
 */
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorveren.WebParts.ContentAssistant
{
    // The class's [Guid] stands on its declaration in ContentAssistantEventReceiver.cs.
    public partial class ContentAssistantEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Static, so every receiver instance shares this one list; readonly fixes the reference
        /// only, not its contents.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>() { ContentConstants.ContentAssistantDiagnosticCategoryName };

        /// <summary>
        /// Plain data holder: the constructor copies its five arguments into the matching
        /// properties without validation, so null or empty values are kept as given.
        /// </summary>
        public class DorverenEntityMapping
        {
            public DorverenEntityMapping(string profileName, string accountingEntity, string location, string entityName, string documentLibraryName)
            {
                this.ProfileName = profileName;
                this.AccountingEntity = accountingEntity;
                this.Location = location;
                this.EntityName = entityName;
                this.DocumentLibraryName = documentLibraryName;
            }
            public string ProfileName { get; set; }
            public string AccountingEntity { get; set; }
            public string Location { get; set; }
            public string EntityName { get; set; }
            public string DocumentLibraryName { get; set; }
        } 
    }
}
