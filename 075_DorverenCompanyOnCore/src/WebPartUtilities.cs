using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Utilities specific related to Webparts are included
    /// here
    /// </summary>
    public class WebPartUtilities
    {
        /// <summary>
        /// Gets the localized string
        /// </summary>
        /// <param name="propertyValue">The current property value (title, configured in web part)</param>
        /// <param name="resourceKey">The resource key from XML file</param>
        /// <returns>A localized value of property or the property 
        /// name itself if not found</returns>
        public static string GetLocalizedOrPersonalizedString(string propertyValue,string resourceKey)
        {
            // Null or empty titles are returned unchanged without touching SPContext.
            if (String.IsNullOrEmpty(propertyValue))
            {
                return propertyValue;
            }

            // Outside a SharePoint request, for example in a timer job or a test, the title is
            // kept as is.
            if (SPContext.Current == null || SPContext.Current.Web == null)
            {
                return propertyValue;
            }
                       
            try
            {
                // Only a multilingual web can have a title that equals the resource string in a
                // culture other than the current one.
                if (SPContext.Current.Web.IsMultilingual)
                {
                    SPWeb site = SPContext.Current.Web;
                    IEnumerable<System.Globalization.CultureInfo> cultures = site.SupportedUICultures;

                    if (cultures == null)
                    {
                      return propertyValue;
                    }

                    bool match = false;

                    // Checks whether the configured title equals the resource text in any
                    // supported UI culture. A match means the title is a default and not a user's
                    // own title.
                    foreach (System.Globalization.CultureInfo culture in cultures)
                    {
                        // The thread's UI culture is switched for each lookup and always restored
                        // in finally, so the request continues in its own culture even if a lookup
                        // fails.
                        System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                        try
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                            string label = Utilities.GetLocalizedString(resourceKey, Constants.CompanyOnResourceFile);
                            // The comparison trims both sides and is case-sensitive.
                            if (label != null && propertyValue.Trim().Equals(label.Trim()))
                            {
                                match = true;
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = previousCulture;
                        }
                    }

                    // On a match the resource text is returned in the current UI culture. For
                    // example, a title equal to the resource text in one language is shown
                    // translated for a user of another supported language.
                    if (match)
                    {
                        string locLabel = Utilities.GetLocalizedString(resourceKey, Constants.CompanyOnResourceFile);
                        if (!String.IsNullOrEmpty(locLabel))
                        {
                            return locLabel;
                        }
                        else
                        {
                            return propertyValue;
                        }
                    }
                    else
                    {
                        return propertyValue;
                    }
                }
                else
                {
                    return propertyValue;
                }
            }
            catch (Exception)
            {
                return propertyValue;
            }
        }


        /// <summary>
        /// Gets a personalized string based on current culture,
        /// by comparing the titles of the webpart to the strings' sync list
        /// for the label.
        /// </summary>
        /// <param name="propertyValue">The property value, equal to the webpart title.</param>
        /// <param name="resourceKey">Resource key to compare to.</param>
        /// <returns>Personalized webpart title if sync list has a value matching the resource key, 
        /// otherwise returns the webpart title itself.</returns>
        [System.Obsolete()]
        public static string getLocalizedOrPersonalizedString(string propertyValue, string resourceKey)
        {
            return GetLocalizedOrPersonalizedString(propertyValue, resourceKey);
        }
    }
}
