/*
 * Where a configuration is stored, numbered from User 0 to Service 3.
 */
namespace AlnoLix.Tools.Configuration
{
public enum ConfigurationScope
{
  User = 0,
  Machine = 1,
  Enterprise = 2,
  Service = 3
}
}
