/*
 * Two contract kinds: Application (0) and Infrastructure (1).
 */
namespace ZalneZa.Common.Services
{
  public enum ContractType
  {
    Application,
    Infrastructure
  }
}
