using System.Drawing;
using System.Reflection;

namespace SolviTix.Reporting.SchedulerAdministration
{
    /// <summary>
    /// Helper class to access all the usefull resources
    /// </summary>
    class ResourceHelper
    {
        /// <summary>
        /// Get an icon from the resource file.
        /// </summary>
        /// <param name="id">Icon Id</param>
        public static Icon GetIcon(IconId id)
        {
            string iconName;
            switch (id)
            {
                case IconId.Scheduler16:
                    iconName = "Scheduler_16x16.ico";
                    break;
                case IconId.Scheduler32:
                    iconName = "Scheduler_32x32.ico";
                    break;
                // Any other id falls back to the 16x16 icon instead of failing.
                default:
                    iconName = "Scheduler_16x16.ico";
                    break;
            }
            // The resource name is the default namespace plus the Resources folder plus the file
            // name; renaming either folder or file breaks the lookup.
            string resName = "SolviTix.Reporting.SchedulerAdministration.Resources." + iconName;
            return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resName));
        }

    }
}
