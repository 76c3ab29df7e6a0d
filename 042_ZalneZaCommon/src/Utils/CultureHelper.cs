using System.Globalization;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Culture look-up by name that answers null for a name no culture has.
    /// </summary>
    public static class CultureHelper
    {
        public static CultureInfo SafeFind(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            try
            {
                return CultureInfo.GetCultureInfo(name);
            }
            catch (CultureNotFoundException)
            {
                return null;
            }
        }
    }
}
