using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorveren.WebParts.ContentAssistant
{
    [Guid("017e64d8-a409-458f-9e39-a48fe6af29fb")]
    public partial class ContentAssistantEventReceiver : CompanionFeatureReceiver
    {
        private static readonly List<string> diagnosticCategories = new List<string>() { ContentConstants.ContentAssistantDiagnosticCategoryName };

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
