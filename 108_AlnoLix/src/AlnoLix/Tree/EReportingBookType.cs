/*
 * Lists book kinds Standard, ScheduleBound and SingleReportBound, with Unknown as the zero default
 * and a GUID attribute on each.
 */
namespace AlnoLix.Tree
{
    public enum EReportingBookType
	{
		[EnumMetaIdentification("81CA7D22-7635-4544-9732-BEFA7CCE7EB4")]
		Unknown = 0,

		[EnumMetaIdentification("1D4AEBAB-9D73-4AB4-ACD3-3DE25C8EF3E4")]
		Standard = 1,

		[EnumMetaIdentification("054E4B7E-67AA-46BC-8E70-C06398A37499")]
		ScheduleBound = 2,

		[EnumMetaIdentification("E7811CAF-5954-4277-BCEA-8E6D87A3471C")]
		SingleReportBound = 3,
    }
}
