/*
 * Enumerates the report kinds a reporting book can hold, such as Cover, Toc, Commentary and
 * BurstControl, each with a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting book report types
	/// </summary>	
	public enum EReportingBookReportType
	{
		/// <summary>
		/// Unknown is 0 and Standard 1.
		/// </summary>
		[EnumMetaIdentification("C9FA6C10-20E7-4D22-A5FF-51A92DF9124D")]
		Unknown,
		[EnumMetaIdentification("7031140A-6A0F-4A42-80C9-20FF78B0C7B1")]
		Standard,
		[EnumMetaIdentification("676F9B13-2998-4591-A45C-7101815CE5BF")]
		Cover,
		[EnumMetaIdentification("F34C0ADB-885F-4EB0-9A51-A4627EABE72E")]
		Commentary,
		[EnumMetaIdentification("E0F1783B-FEB2-4820-A34B-09FBC4A3FE72")]
		Toc,
		[EnumMetaIdentification("31661115-6CCC-4BA0-9375-8589F3DCB262")]
		BurstControl,
	}
}
