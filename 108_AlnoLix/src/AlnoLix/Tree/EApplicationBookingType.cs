/*
 * Lists eleven booking kinds plus Unknown, numbered 0 to 11, each member carrying an
 * EnumMetaIdentification GUID beside its integer value.
 */
namespace AlnoLix.Tree
{
    public enum EApplicationBookingType
	{
		/// <summary>
		/// Value 0 is the enum's default, so an unassigned field reads as Unknown.
		/// </summary>
		[EnumMetaIdentification("4CE20E46-3B6D-4537-BB7F-9D5031481C7C")]
		Unknown = 0,

		[EnumMetaIdentification("5527A20B-5E02-4994-A2ED-16FFBFE96E9B")]
		Company = 1,

		[EnumMetaIdentification("CBBB0E66-95E4-42D6-B332-1F06758C30EC")]
		Group = 2,

		[EnumMetaIdentification("B15F3FD2-6CDB-43AE-84F9-46BB8597B069")]
		Segment = 3,

		[EnumMetaIdentification("A5944812-396D-4825-A696-3549A957CB93")]
		Template = 4,

		/// <summary>
		/// Combined kinds such as this one are separate members, not bit flags; values run
		/// sequentially, so they cannot be OR-ed together.
		/// </summary>
		[EnumMetaIdentification("56FA023B-1B85-4343-BBC5-B561F8BA04A0")]
		CompanySegment = 5,

		[EnumMetaIdentification("D610F149-CD1F-4DB4-B707-D85BDC5868FF")]
		GroupSegment = 6,

		[EnumMetaIdentification("80B70B1E-A4A8-4598-BED6-57831E672A38")]
		CarryForward = 7,

		[EnumMetaIdentification("F0E95683-7A15-456B-A01F-B8CA2D3163A0")]
		TemplateGroup = 8,

		[EnumMetaIdentification("9F5E9098-81C8-442F-89DB-67F5B98775D6")]
		TemplateCompany = 9,

		[EnumMetaIdentification("A15C23E6-2B27-4CCC-A0A7-1F1686F427EC")]
		RecurringCompany = 10,

		[EnumMetaIdentification("184FF46A-9589-41B1-87FD-838EE050F11C")]
		RecurringGroup = 11,
    }
}
