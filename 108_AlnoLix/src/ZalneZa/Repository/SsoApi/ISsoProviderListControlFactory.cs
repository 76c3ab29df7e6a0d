/*
 * Creates list controls, either plain or connected to an events receiver.
 */
namespace ZalneZa.Repository.SsoApi {
    public interface ISsoProviderListControlFactory {

        ISsoProviderListControl CreateControl();
        ISsoProviderListControl CreateControl(ISsoProviderListControlEvents events);
    }
}
