/*
 * Lists validation outcomes for names; None, the zero value, is the enum default.
 */
namespace EltaNor.Common
{
  internal enum ErrorType
  {
    None = 0,
    InvalidCharacter = 1,
    InvalidLeadingCharacter = 2,
    InvalidLength = 3,
    DashNotAllowed = 4,
    BackslashNotAllowed = 5,
    EmptyName = 6
  }
}
