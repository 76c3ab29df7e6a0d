/*
 * Enumerates the project list kinds, with Unknown at 0 followed by eight list kinds numbered 1 to
 * 8, each marked with a GUID through EnumMetaIdentification.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different project list types
	/// </summary>	
	public enum EProjectListType
	{
		/// <summary>
		/// Because Unknown is 0, a list type never set reads as Unknown rather than as a real list
		/// kind.
		/// </summary>
		[EnumMetaIdentification("0037AAC9-8827-42F7-ACB5-F021990FFFAA")]
		Unknown,
		[EnumMetaIdentification("FB69D237-CD01-40BA-9ED0-9494126BA42C")]
		onVisionClientList,
		[EnumMetaIdentification("3EA59973-615B-458D-9BE0-4A446E652001")]
		OLAPList,
		[EnumMetaIdentification("CDF73717-9B45-40CB-B555-0810C78F44E6")]
		MDXList,
		[EnumMetaIdentification("AF8A6724-C323-4F69-8ED0-1C74420C358F")]
		SQLList,
		[EnumMetaIdentification("712D0A66-DC65-4BD9-BCBD-600897A3A9FA")]
		StringHierarchyList,
		[EnumMetaIdentification("FA82C92E-6A99-4BA3-8E74-26B944DE7917")]
		SerductList,
		[EnumMetaIdentification("D39C466D-C997-434D-A300-B7CC44C2F353")]
		RelationalList,
		[EnumMetaIdentification("6DF3F77D-057B-468E-AF1C-1726E9EA7D24")]
		BISList,
	}
}
