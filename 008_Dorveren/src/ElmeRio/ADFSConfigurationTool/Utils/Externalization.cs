using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Dorveren.ElmeRio.ADFSConfigurationTool.Resource;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Utils
{
    /// <summary>
    /// This class is used to return externalized date from resource file Dorveren.ElmeRio.Designer.cs
    /// which provides externalized messages in the forms. If the external key to be used for externalizing text is not available
    /// or invalid then provided defaut value is returned.
    /// </summary>
    public class Externalization
    {
        /// <summary>
        /// Returns externalized data from the aplication resource file Dorveren.ElmeRio.Designer.cs.
        /// If the external key to be used for externalizing text is not available or invalid then provided defaut value is returned.
        /// </summary>
        /// <param name="key">External key to obtain text</param>
        /// <param name="defaultValue">Value to use if external key is invalid</param>
        /// <returns> externalized text</returns>
        public static string GetExternalizedData(string key, string defaultValue)
        {
            string resourceText = string.Empty;
            try
            {                
                // The lookup uses the thread's CurrentUICulture; the Culture override on
                // Dorveren_ElmeRio is not passed here.
                resourceText = Dorveren_ElmeRio.ResourceManager.GetString(key);
                // A missing key (null) and an empty resource string both fall back to
                // defaultValue.
                if (resourceText == null || resourceText.Equals(string.Empty))
                {
                    resourceText = defaultValue;
                }
            }
            catch
            {
                // Any lookup failure, for example a missing resource set, also returns
                // defaultValue.
                resourceText = defaultValue;
            }
            return resourceText;
        }
    }
}
