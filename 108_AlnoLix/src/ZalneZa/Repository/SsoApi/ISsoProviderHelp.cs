/*
 * Passed to ISsoProviderUi through its write-only Help property; it shows a help topic by name.
 */
namespace ZalneZa.Repository.SsoApi {
    public interface ISsoProviderHelp {

        void ShowHelpTopic(string helpTopic);
    }
}
