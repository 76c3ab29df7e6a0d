/*
 * Identity schemes: Id (0), Computer (1) or IdAndComputer (2).
 */
namespace ZalneZa.Common.Services
{
  public enum IdentityMode
  {
    Id = 0,
    Computer,
    IdAndComputer
  }
}
