/*
 * Logout takes no names, so it acts on login state the implementation keeps.
 */
namespace EvroLix.WebServices.Services
{
	internal interface ILogoutFromService
	{
		void Logout();
	}
}
