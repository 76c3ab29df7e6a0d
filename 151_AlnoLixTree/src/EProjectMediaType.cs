/*
 * Names the kinds of shared media, such as Icon, Picture, Sound and Movie, each with a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different Shared Media type
	/// </summary>	
	public enum EProjectMediaType
	{
		/// <summary>
		/// Unknown is 0, the default.
		/// </summary>
		[EnumMetaIdentification("C7080D53-01D6-4987-80E7-C3AF218DC672")]
		Unknown,
		[EnumMetaIdentification("60B47ECA-0AD1-4EF3-9619-8435F85BB967")]
		Animation,
		[EnumMetaIdentification("9028B31E-BFF3-4AC9-9517-3F7F609C97D4")]
		Icon,
		[EnumMetaIdentification("883FA76A-3603-4506-91FB-F517BC17ACC9")]
		Movie,
		[EnumMetaIdentification("0CEBBD67-7B86-48BE-9E53-67F54F60DB80")]
		Picture,
		/// <summary>
		/// Sound is last at 5; a kind added after it leaves earlier values as they are.
		/// </summary>
		[EnumMetaIdentification("05959CF2-9330-42A5-B9B1-38852C235C93")]
		Sound,
	}
}
