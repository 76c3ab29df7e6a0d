/*
 * Declares a callback type that takes one WebServiceSetting and returns nothing.
 */
namespace AlnoLix.Tools.WebServices_Classes
{
    public delegate void WebServiceSettingDeserializedHandler(WebServiceSetting webServiceSetting);
}
