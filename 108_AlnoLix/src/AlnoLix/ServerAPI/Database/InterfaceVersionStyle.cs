/*
 * Two-state switch that marks the interface versioning as enabled or disabled.
 */
namespace AlnoLix.ServerAPI.Database
{
  public enum InterfaceVersionStyle
  {
    Enabled,
    Disabled
  }
}
