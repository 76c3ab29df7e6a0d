/*
 * Defines only Unknown at 0, tagged with a GUID attribute.
 */
namespace AlnoLix.Tree
{
    public enum EModelDimensionType
	{
		[EnumMetaIdentification("635DC91F-0272-45E7-846A-61ACD395C177")]
		Unknown = 0,
    }
}
