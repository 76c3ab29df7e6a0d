/*
 * Deserialized request payload for UI customization: an operation name plus logo, application list
 * and single-application details.
 */
using System.Collections.Generic;

namespace Dorveren.CompanyOn.Core
{
    public class CustomUISettings
    {
        public string operationType { get; set; }

        public LogoInfo logoInfo { get; set; }

        public List<Applicaiton> applications { get; set; }

        public TopNavItemInfo appInfo { get; set; }
    }
}
