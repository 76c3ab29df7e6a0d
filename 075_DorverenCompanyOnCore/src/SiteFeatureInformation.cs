using System.Collections.Generic;
using System.Linq;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Defines an instance of site feature and its version information.
    /// </summary>
    public class SiteFeatureInformation
    {
        /// <summary>
        /// Feature id.
        /// </summary>
        public string FeatureId { set; get; }
        /// <summary>
        /// An instance of FeatureDtls.
        /// </summary>
        public FeatureDtls FeatureDetails { set; get; }
        /// <summary>
        /// Constructor which initializes the SiteFeatureInformation.
        /// </summary>
        public SiteFeatureInformation()
        {
        }
        /// <summary>
        /// Constructor that takes the FeatureId and FeatureDtls as a parameter.
        /// </summary>
        /// <param name="_featureId">FeatureId of the type string.</param>
        /// <param name="_fDetails">FeatureDetails of the type FeatureDtls.</param>
        public SiteFeatureInformation(string _featureId, FeatureDtls _fDetails)
        {
            // Both values are stored as given; no null check or copy is made.
            this.FeatureId = _featureId;
            this.FeatureDetails = _fDetails;
        }
    }
    /// <summary>
    /// Defines a feature details.
    /// </summary>
    public class FeatureDtls
    {
        /// <summary>
        /// Logical id prefix for image assets, this will be used to generate the image name by appending the logical id and extension.
        /// </summary>
        public string LogicalIdPrefix { set; get; }
        /// <summary>
        /// Maximum number of thumbnail assets (list, title).
        /// </summary>
        public int MaxLogicalId { set; get; }
        /// <summary>
        /// List of versions that needs to be added to feature gallery manifest.
        /// </summary>
        public List<string> Versions { set; get; }
        /// <summary>
        /// Default picture from the feature list manifest.
        /// </summary>
        public string DefaultImagePath { set; get; }
        /// <summary>
        /// Constructor which initializes the FeatureDtls.
        /// </summary>
        public FeatureDtls()
        {
        }
        /// <summary>
        /// Constructor which takes the LogicalIdPrefix, MaxLogicalId, Versions and DefaultImagePath as params.
        /// </summary>
        /// <param name="_logicalIdPrefix">LogicaIdPrefix of the type string.</param>
        /// <param name="_maxLogicalId">MaxLogicalId of the type integer.</param>
        /// <param name="_versions">Versions of the type List of strings.</param>
        /// <param name="_defaultImagePath">DefaultImagePath of the type string.</param>
        public FeatureDtls(string _logicalIdPrefix, int _maxLogicalId, List<string> _versions, string _defaultImagePath)
        {
            // Values are stored as given; a null Versions list is kept as null, not replaced by an
            // empty list.
            this.LogicalIdPrefix = _logicalIdPrefix;
            this.MaxLogicalId = _maxLogicalId;
            // The caller's list instance is kept, so later changes to it show through Versions.
            this.Versions = _versions;
            this.DefaultImagePath = _defaultImagePath;
        }
    }
}
