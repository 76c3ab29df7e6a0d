/*
 * Lists SSO property data kinds String, Xml and Binary, with Unknown at 0 and a GUID attribute on
 * each.
 */
using System;

namespace AlnoLix.Tree
{
    public enum ESsoPropertyDataType
	{
		[EnumMetaIdentification("A5143760-7451-4583-A2C2-10870D04D8B6")]
		Unknown = 0,

		[EnumMetaIdentification("15A78006-CA1E-4FB2-8474-2C6731414F7A")]
		String = 1,

		[EnumMetaIdentification("6FBAAEED-0E80-48F5-A7BC-2156EFE4F8F4")]
		Xml = 2,

		[EnumMetaIdentification("FBEAC12E-E446-44A9-9B0A-56067BC48A0E")]
		Binary = 3,
    }
}
