/*
 * Loads cursors that are embedded in this assembly as manifest resources named under the
 * QuaneRaControls.Resources prefix.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;

namespace QuaneRaControls.Common
{
    internal static class ResourceManager
    {
        private const string ResourceName = "QuaneRaControls.Resources";

        /// <summary>
        /// Returns null instead of a cursor when reading or building it throws ArgumentException or
        /// NullReferenceException; other exceptions reach the caller.
        /// </summary>
        public static Cursor LoadCursor(string name)
        {
            Cursor result = null;

            try
            {
                // The stream is null when no resource has that name.
                Stream cursorStream = LoadResourceStream(name);
                result = new Cursor(cursorStream);
            }
            catch (ArgumentException)
            {
            }
            catch (NullReferenceException)
            {
            }

            return result;
        }

        private static Stream LoadResourceStream(string name)
        {
            // The name is appended to the namespace prefix, for example
            // "QuaneRaControls.Resources.x.cur".
            Stream stream = typeof(ResourceManager).Assembly.GetManifestResourceStream(String.Format("{0}.{1}", ResourceName, name));

            return stream;
        }
    }
}
