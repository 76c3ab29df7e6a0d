/*
 * Defines Button at 1 beside the Unknown default, each with a GUID.
 */
namespace AlnoLix.Tree
{
    public enum EVisualFrameworkToolBarItemType
	{
		[EnumMetaIdentification("439B1680-A7A8-4CB6-B973-8247C58665DA")]
		Unknown = 0,

		[EnumMetaIdentification("69A75D3D-45FE-4F59-94DE-59FBE185A7F8")]
		Button = 1,
    }
}
