/*
 * Endpoint security choices; None is 0 and the default value.
 */
namespace ZalneZa.Common.Services
{
  public enum EndpointSecurityMode
  {
    None = 0,
    Certificate,
    Federation,
    Windows
  }
}
