/*
 * Carries a typed string and a database member property side by side for one node.
 */
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Designers
{
	internal class MemberPropertyNodeData
	{
		public TypedString TypedData { get; set; }
		public DatabaseMemberProperty DatabaseMemberPropertyData { get; set; }

	}
}
