namespace Dorveren.CompanyOn.Core.Impl.Common
{
    /// <summary>
    /// Within a pop-up, navigation can be done using 2 methods:
    /// - always open a new IFrame with a unique id.
    /// - reuse one IFrame for all the responsibilities.
    /// </summary>
    public enum NavigationMethod
    {
        UniqueIFrame,
        DefaultIFrame
    }
}
