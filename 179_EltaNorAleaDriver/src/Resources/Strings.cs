namespace EltaNor.AleaDriver.Resources
{
    /// <summary>
    /// The driver's messages (its Strings.resx is absent).
    /// </summary>
    internal static class Strings
    {
        internal static string ERROR_NATIVE_DRIVER_NOT_FOUND
        {
            get { return "Alea native driver: the Alea client API could not be loaded: {0}"; }
        }
    }
}
