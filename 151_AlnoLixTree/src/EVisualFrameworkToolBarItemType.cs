using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different VisualFramework toolbar item types
	/// </summary>	
	public enum EVisualFrameworkToolBarItemType
	{
		/// <summary>
		/// Unknown is zero, the default, so an unset item type is not Button.
		/// </summary>
		[EnumMetaIdentification("439B1680-A7A8-4CB6-B973-8247C58665DA")]
		Unknown,
		[EnumMetaIdentification("69A75D3D-45FE-4F59-94DE-59FBE185A7F8")]
		Button,
	}
}
