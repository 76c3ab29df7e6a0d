/*
 * Lists five media kinds, Animation, Icon, Movie, Picture and Sound, plus Unknown at 0, each
 * tagged with a GUID attribute.
 */
namespace AlnoLix.Tree
{
    public enum EProjectMediaType
	{
		[EnumMetaIdentification("C7080D53-01D6-4987-80E7-C3AF218DC672")]
		Unknown = 0,

		[EnumMetaIdentification("60B47ECA-0AD1-4EF3-9619-8435F85BB967")]
		Animation = 1,

		[EnumMetaIdentification("9028B31E-BFF3-4AC9-9517-3F7F609C97D4")]
		Icon = 2,

		[EnumMetaIdentification("883FA76A-3603-4506-91FB-F517BC17ACC9")]
		Movie = 3,

		[EnumMetaIdentification("0CEBBD67-7B86-48BE-9E53-67F54F60DB80")]
		Picture = 4,

		[EnumMetaIdentification("05959CF2-9330-42A5-B9B1-38852C235C93")]
		Sound = 5,
    }
}
