/*
 * Lists four kinds of authentication object; Default is the zero value.
 */
namespace AlnoLix.Controls
{
	using System.Windows.Forms;

	using AlnoLix.Resource;
	using AlnoLix.Tree;
    using QuateTo.Resources;

	public enum AuthenticationObjectInfoType
	{
		Default,
		Role,
		DecisionWareUser,
		CustomUser,
	}
}
