/*
 * Supplies fixed values for the banner web part through static getters: a logging event id, a
 * resource name, the configuration list title and the infrastructure key name.
 */
namespace Dorveren.WebParts.Banner
{
    public class ConstantsBanner
    {
        public static int BannerLoggingEventId
        {
            get { return 2002; }
        }
        public static string ResourceName
        {
            get { return "Dorveren.Banner"; }
        }

        #region: ConstantsBanner -> Public Variables :
        /// <summary>
        /// The event receiver both finds and creates the list by this exact title.
        /// </summary>
        public static string CustomListName
        {
            get { return "Dorveren Banner Configuration"; }
        }

        public static string Dorveren_Infrastructure_WebPart_Banner_Enabled
        {
            get { return "Dorveren_Infrastructure_WebPart_Banner_Enabled"; }
        }
        #endregion

    }
}
