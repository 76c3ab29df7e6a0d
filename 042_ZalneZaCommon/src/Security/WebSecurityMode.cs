/*
 * Web security modes; Unknown is -1, so default(WebSecurityMode) is Anonymous.
 */
namespace ZalneZa.Common.Security
{
  public enum WebSecurityMode
  {
    Unknown = -1,
    Anonymous,
    Windows,
    DorverenFederationService
  }
}
