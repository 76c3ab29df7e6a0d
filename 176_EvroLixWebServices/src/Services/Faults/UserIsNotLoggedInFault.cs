/*
 * Fault raised when the caller is not logged in; its message comes from the localized resource
 * strings.
 */
using System.Runtime.Serialization;
using Resources;

namespace EvroLix.WebServices.Services.Faults
{
  [DataContract]
  public sealed class UserIsNotLoggedInFault : ScheduledTasksServiceFault
  {
    public UserIsNotLoggedInFault()
    {
      Message = Strings.EXCEPTION_USER_IS_NOT_LOGGED_IN;
    }
  }
}
