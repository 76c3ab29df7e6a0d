/*
 * Three kinds of service contract: application, infrastructure and testing.
 */
namespace ZalneZa.Common.Services {
    public enum ContractType {
        Application,
        Infrastructure,
        Testing
    }
}
