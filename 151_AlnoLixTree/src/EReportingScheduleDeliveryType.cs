/*
 * Names how a reporting schedule delivers its output, Email, Print or FileSystem, with Unknown at
 * 0; each member has a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting schedule delivery types
	/// </summary>	
	public enum EReportingScheduleDeliveryType
	{
		[EnumMetaIdentification("DBEC46F2-F823-4895-B9F0-CCB9F37145DE")]
		Unknown,
		[EnumMetaIdentification("CC8EFA3C-036B-4725-A156-7C9DF49A49E3")]
		Email,
		[EnumMetaIdentification("6B82052A-7FFF-4886-AD00-C8ACCCF2DF26")]
		Print,
		[EnumMetaIdentification("728A82B7-84CA-4223-8184-150DC35BBCE7")]
		FileSystem,
	}
}
