namespace Dorveren.Configuration.Usercontrols
{
    /// <summary>
    /// Tells the wizard which feature is being activated or deactivated (SiteCollectionFeatureListing.FeatureStautsChanged).
    /// </summary>
    public delegate void FeatureStautsText(string statusText);
}
