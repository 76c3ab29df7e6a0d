/*
 * Lists the database authentication modes, numbered 0 to 7 with Unknown as the zero default, each
 * also tagged by a GUID attribute.
 */
namespace AlnoLix.Tree
{
    public enum EDatabaseAuthenticationType
	{
		[EnumMetaIdentification("859B38B8-3A68-4D7A-A8D8-DB662167544A")]
		Unknown = 0,

		[EnumMetaIdentification("86B7C52C-2304-4097-B681-A20781261CEE")]
		Basic = 1,

		/// <summary>
		/// Spelled with a lowercase c; Enum.ToString and Enum.Parse use this exact spelling, so
		/// renaming changes their text.
		/// </summary>
		[EnumMetaIdentification("5EF5C47E-0021-45EF-8FFC-553D4219429F")]
		Existingconnection = 2,

		[EnumMetaIdentification("F3308EB4-9385-421D-9550-5383BA8246BE")]
		Windows = 3,

		[EnumMetaIdentification("21455B7D-751F-415A-BED3-5EEC65002D1D")]
		Kerberos = 4,

		[EnumMetaIdentification("2286A721-3E92-4824-A32A-0510EBE4EC97")]
		HTTP = 5,

		[EnumMetaIdentification("86A5F0D4-68DA-4DD4-97E6-CA5038985E50")]
		DorverenSSO = 6,

		[EnumMetaIdentification("40D58CD5-86FE-4810-BED7-BA44F4C7E6D0")]
		DorverenFederationServices = 7,
    }
}
