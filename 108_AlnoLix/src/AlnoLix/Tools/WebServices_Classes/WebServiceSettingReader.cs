/*
 * Extends the generated reader so that callers can observe each deserialized WebServiceSetting
 * through an event.
 */
namespace AlnoLix.Tools.WebServices_Classes {

    internal class WebServiceSettingReader : WebServiceSettingSerializer.BaseReader {
        private WebServiceSettingDeserializedHandler sw;
        
        /// <summary>
        /// Runs the base parse first and then raises the event with its result. When the element
        /// carried xsi:nil the result is null, and handlers receive null.
        /// </summary>
        protected override WebServiceSetting Read2_WebServiceSetting(bool isNullable, bool checkType) {
            WebServiceSetting o;
            o = base.Read2_WebServiceSetting(isNullable, checkType);
            WebServiceSettingDeserializedHandler handler = this.sw;
            if ((handler != null)) {
                handler(o);
            }
            return ((WebServiceSetting)(o));
        }
        
        /// <summary>
        /// Parses one top-level element. Read3 reaches the override above through the virtual Read2
        /// call, so handlers fire on this path too.
        /// </summary>
        internal WebServiceSetting Read() {
            return ((WebServiceSetting)(Read3_WebServiceSetting()));
        }
        
        /// <summary>
        /// Handlers are kept in one combined delegate, and every subscribed handler runs for each
        /// parsed object.
        /// </summary>
        public event WebServiceSettingDeserializedHandler WebServiceSettingDeserialized {
            add {
                sw = ((WebServiceSettingDeserializedHandler)(System.Delegate.Combine(sw, value)));
            }

            remove {
                sw = ((WebServiceSettingDeserializedHandler)(System.Delegate.Remove(sw, value)));
            }
        }
    }
}
