/*
 * Looks up translated text in StringResourcePMC.Singleton, keyed by the source text plus a type
 * name. For a plain string, the type name is that of the calling method's type, read from the
 * stack; for an enum value, UICultureResourceManager supplies it. The PMCLog variants return their
 * input untranslated.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using SolviTix.Common.Resources;

namespace SolviTix.Common
{
    /// <summary>
    /// Helper class for translation 
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "PMC")]
    internal class T
    {
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifierContainsTypeName", MessageId = "string")]
        public static string PMC(string s)
        {
            // Frame 1 skips PMC itself and reaches its direct caller, so a helper that wraps PMC
            // makes its own type the lookup key.
            StackFrame callStack = new StackFrame(1, false);
            string reflectedTypeName = callStack.GetMethod().ReflectedType.ToString();
            return StringResourcePMC.Singleton.GetString(s, reflectedTypeName);
        }

        public static string PMC(System.Enum e)
        {
            // The enum value's name is the key, and its full type name is the scope.
            return StringResourcePMC.Singleton.GetString(e.ToString(), UICultureResourceManager.GetFullName(e));
        }

        /// <summary>
        /// No translation for Log entries
        /// </summary>
        /// <param name="s">String for translation</param>
        /// <returns>Source string</returns>
        public static string PMCLog(string s)
        {
            return s;
        }

        public static string PMCLog(System.Enum e)
        {
            return e.ToString();
        }
    }
}
