using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Dorveren.WebParts.Twitter
{
    public partial class TwitterUserControl
    {
        protected UpdatePanel twitterUpdatePanel;
        protected HtmlGenericControl hyTabFollowing;
        protected HtmlGenericControl hyTabTweet;
    }
}
