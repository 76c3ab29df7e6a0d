/*
 * Holds fixed values for the web part: the event id passed to every log and trace call in this
 * code, the resource file name for localized strings, and a setting key.
 */
namespace Dorveren.WebParts.ERPEnterpriseSession
{
    public static class Constants
    {
        public static int ERPEnterpriseSessionLoggingEventId
        {
            get { return 1020; }
        }

        public static string ResourceName
        {
            get { return "Dorveren.ERPEnterpriseSession"; }
        }

        public static string Dorveren_Infrastructure_WebPart_ERPEnterpriseSession_Enabled
        {
            get { return "Dorveren_Infrastructure_WebPart_ERPEnterpriseSession_Enabled"; }
        }
    }
}
