#region Namespace being used
#endregion

namespace Dorveren.CompanyOn.WebParts.Classes
{
    //It contains constant variables
    public static class Constants
    {
        // Event Id to use for logger messages.
        public static int GenericLoggingEventId
        {
            // Returned on every read, so all generic logging shares this one event id.
            get { return 1020; }
        }

        // Gets the resource name.
        public static string ResourceName
        {
            // Fixed name under which the web parts look up their resources.
            get { return "Dorveren.CompanyOn"; }
        }

    }
}
