/*
 * Carries one requested change to a dimension member: the action, the member and parent
 * identifiers and names, and extra property values keyed by property name.
 */
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// ModifyMemberData.
	/// </summary>
	public class ModifyMemberData
	{
		#region public fileds

		public EditAction EditAction;
        public string MemberID = string.Empty;
        public string MemberName = string.Empty;
        public string MemberUniqueName = string.Empty;
        public string MemberParentID = string.Empty;
        public string MemberParentUniqueName = string.Empty;
        public string MemberParentName = string.Empty;
        public Dictionary<string, string> MemberProperties = new Dictionary<string, string>();

		#endregion public fileds
    }
}
