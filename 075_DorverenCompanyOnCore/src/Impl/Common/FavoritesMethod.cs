namespace Dorveren.CompanyOn.Core.Impl.Common
{
    /// <summary>
    /// The methods for handling favorites.
    /// </summary>
    public enum FavoritesMethod
    {
        URLRedirect,
        JavascriptMessage
    }
}
