namespace Dorveren.WebParts.WorldClock
{
    /// <summary>Helpers of the World Clock editor.</summary>
    public static class Helper
    {
        /// <summary>
        /// The first place a time zone's display name names, as the clock's caption: "(UTC+01:00) Amsterdam,
        /// Berlin, Rome" gives "Amsterdam", "(GMT+01:00) Europe/Paris" gives "Paris".
        /// </summary>
        public static string GetCityName(string timeZoneDisplayName)
        {
            string name = timeZoneDisplayName.Substring(timeZoneDisplayName.IndexOf(')') + 1).Trim();
            name = name.Split(',')[0].Trim();
            return name.Substring(name.LastIndexOf('/') + 1).Replace('_', ' ');
        }
    }
}
