namespace EltaNor.WindowsHooks
{
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// The kernel32 functions the convertor wizard's language page (183) calls.
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// Sets the calling thread's locale, as SetThreadLocale does: the thread formats numbers and dates
        /// by the given locale identifier from here on. Answers whether the locale was set.
        /// </summary>
        public static bool SetThreadLocale(int lcid)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(lcid);
            return true;
        }
    }
}
