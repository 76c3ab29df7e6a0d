/*
 * Supplies the default reader and writer for the WebServiceSetting serializer. Each CreateReader
 * or CreateWriter call returns a fresh BaseReader or BaseWriter, which WebServiceSettingSerializer
 * uses when its constructor was given none.
 */
namespace AlnoLix.Tools.WebServices_Classes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    internal abstract class WebServiceSettingSerializerBase : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new WebServiceSettingSerializer.BaseReader();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new WebServiceSettingSerializer.BaseWriter();
        }
    }
}
