/*
 * Lists account categories, each tagged with a GUID through EnumMetaIdentification beside its
 * integer value.
 */
namespace AlnoLix.Tree
{
    public enum EApplicationAccountProperty
	{
		/// <summary>
		/// Zero, so a default-initialized value of this enum reads as Unknown.
		/// </summary>
		[EnumMetaIdentification("39EBD2D7-422F-4E57-9A4B-327AEB5382C9")]
		Unknown = 0,

		[EnumMetaIdentification("C0961130-9DA8-4139-BE87-36723FB558E7")]
		Assets = 1,

		[EnumMetaIdentification("3C708D10-694B-4DEA-B10D-3952F154CBF9")]
		Liabilities = 2,

		[EnumMetaIdentification("B976DF53-0A3A-4578-A927-192BA3E29693")]
		Expenses = 3,

		[EnumMetaIdentification("4E6E8D1D-18EB-48B2-952D-0C366D471945")]
		Revenue = 4,
    }
}
