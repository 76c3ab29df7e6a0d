/*
 * Names the reporting book kinds, Standard, ScheduleBound and SingleReportBound, after Unknown at
 * 0; each has a GUID attribute.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting book types
	/// </summary>	
	public enum EReportingBookType
	{
		[EnumMetaIdentification("81CA7D22-7635-4544-9732-BEFA7CCE7EB4")]
		Unknown,
		[EnumMetaIdentification("1D4AEBAB-9D73-4AB4-ACD3-3DE25C8EF3E4")]
		Standard,
		[EnumMetaIdentification("054E4B7E-67AA-46BC-8E70-C06398A37499")]
		ScheduleBound,
		[EnumMetaIdentification("E7811CAF-5954-4277-BCEA-8E6D87A3471C")]
		SingleReportBound,
	}
}
