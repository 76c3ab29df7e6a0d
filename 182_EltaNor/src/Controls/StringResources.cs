/*
 * Exposes the browser custom-data caption from the compiled Strings resource through a static
 * property.
 */
using Resources = EltaNor.Controls.Resources;

namespace EltaNor.Controls
{
    public class StringResources
    {
        public static string Browsers_Item_CustomData
        {
            get
            {
                return Resources.Strings.Browsers_Item_CustomData;
            }
        }
    }
}
