/*
 * Exposes the base writer's top-level write as a typed Write call.
 */
namespace AlnoLix.Tools.WebServices_Classes {

    internal class WebServiceSettingWriter : WebServiceSettingSerializer.BaseWriter {
        
        internal void Write(WebServiceSetting value) {
            Write3_WebServiceSetting(value);
        }
    }
}
