/*
 * Set on ISsoProviderUi through Messages; shows info, warning or error text, each optionally with
 * detail lines.
 */
namespace ZalneZa.Repository.SsoApi {
    public interface ISsoProviderMessage {

        void ShowInfo(string message);
        void ShowInfo(string message, string[] details);
        void ShowWarning(string message);
        void ShowWarning(string message, string[] details);
        void ShowError(string message);
        void ShowError(string message, string[] details);
    }
}
