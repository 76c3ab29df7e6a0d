namespace DraleDexEnterprise.Loggers
{
    /// <summary>
    /// Event ids of the errors the web feature receiver logs.
    /// </summary>
    public enum SocialEnterpriseErrorCategories
    {
        ApplicationContainer,
        WebFeatureReceiver
    }
}
