/*
 * Implementers write their settings through XmlBuilder and read them back through XmlLoader.
 */
namespace ZalneZa.Common.Services {
    using ZalneZa.Common.Xml;

    public interface IServiceSettingsListener {
        void Save(XmlBuilder builder);
        void Load(XmlLoader loader);
    }
}
