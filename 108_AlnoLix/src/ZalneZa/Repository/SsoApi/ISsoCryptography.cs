/*
 * Encrypts and decrypts strings; providers receive an instance through the Cryptography setter of
 * ISsoProviderBase.
 */
namespace ZalneZa.Repository.SsoApi {
    public interface ISsoCryptography {

        string Encrypt(string plainText);
        string Decrypt(string cryptedText);
    }
}
