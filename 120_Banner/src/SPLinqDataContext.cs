using Microsoft.SharePoint.Linq;
using Dorveren.WebParts.Banner;

/// <summary>
/// LINQ to SharePoint context for the web at requestUrl. The property maps the "Dorveren Banner
/// Configuration" list to BannerList entities.
/// </summary>
internal class SPLinqDataContext : Microsoft.SharePoint.Linq.DataContext
{
    public SPLinqDataContext(string requestUrl)
        : base(requestUrl)
    {
    }
    [Microsoft.SharePoint.Linq.ListAttribute(Name = "Dorveren Banner Configuration")]
    public Microsoft.SharePoint.Linq.EntityList<BannerList> DorverenBannerConfiguration
    {
        get
        {
            return this.GetList<BannerList>("Dorveren Banner Configuration");
        }
    }
}
