/*
 * Database providers a repository can use, numbered 0 to 3.
 */
namespace AlnoLix.Tools.Configuration
{
public enum DatabaseProviderType
{
  SqlServer2000 = 0,
  Oracle8i = 1,
  Oracle9i = 2,
  Combined = 3
}
}
