/*
 * Represents a single sign-on provider as an Id and Description pair. It also exposes the ids of
 * the known providers as string constants, so other code can compare against a fixed value instead
 * of repeating the literal.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvroLix.WebServices.Services;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Describes a single sign-on provider and holds the IDs of the known providers.
    /// </summary>
    public class SSOProvider
    {

        #region SSO Provider IDs
        /// <summary>
        /// Windows Integrated Authentication
        /// </summary>
        public const string WINDOWS_PROVIDER_GUID = "7F59033D-A4BD-4D98-9493-0886580FFE3D";

        /// <summary>
        /// ZalneZa Authentication
        /// </summary>
        public const string DORVEREN_PROVIDER_GUID = "0BAB2C5B-5054-4686-8B80-84474B7B76E5";

        /// <summary>
        /// Decisionware Authentication
        /// </summary>
        public const string DECISIONWARE_PROVIDER_GUID = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// BPA Authentication
        /// </summary>
        public const string BPA_PROVIDER_GUID = "4e2cdc96-3bd0-4825-adc1-98995d2e95e3";

        /// <summary>
        /// Dorveren Federation Services
        /// </summary>
        public const string DORVEREN_FEDERATION_SERVICES = "43A11889-6723-4AFB-A448-CF65668D98DA";
        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty provider description.
        /// </summary>
        public SSOProvider()
        {
        }

        /// <summary>
        /// Creates a provider description with ID and description.
        /// </summary>
        public SSOProvider(string id, string description)
        {
            // Both values are stored exactly as passed; no format check is made on the id.
            Id = id;
            Description = description;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// ID of the provider.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Description of the provider.
        /// </summary>
        public string Description { get; set; }

        #endregion
    }
}
