/*
 * Security modes an endpoint can use: none, certificate, federation or Windows.
 */
namespace ZalneZa.Common.Services {
    public enum EndpointSecurityMode {
        None,
        Certificate,
        Federation,
        Windows
    }
}
