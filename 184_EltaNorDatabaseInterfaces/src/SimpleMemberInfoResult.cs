/*
 * Holds a list of member-info lists, one inner list for each added group. IsEmpty and Count look
 * only at the number of groups, not at how many members each group holds. SimpleMemberInfos
 * returns the live outer list.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
    public class SimpleMemberInfoResult
    {
        public IList<IList<SimpleMemberInfo>> SimpleMemberInfos
        {
            get { return _simpleMemberInfos; }
        }

        public bool IsEmpty
        {
            get
            {
                return _simpleMemberInfos.Count == 0;
            }
        }

        public int Count
        {
            get { return _simpleMemberInfos.Count; }
        }

        /// <summary>
        /// Builds a result with one group that holds one member made from the given unique name and
        /// caption, so Count is 1.
        /// </summary>
        public static SimpleMemberInfoResult CreateSimpleResult(string uniqeName, string caption)
        {
            SimpleMemberInfoResult result = new SimpleMemberInfoResult();
            List<SimpleMemberInfo> memberInfos = new List<SimpleMemberInfo>(1) { new SimpleMemberInfo(uniqeName, caption) };
            result._simpleMemberInfos.Add(memberInfos);
            return result;
        }

        public void AddMemberInfors(IList<SimpleMemberInfo> memberInfos)
        {
            _simpleMemberInfos.Add(memberInfos);
        }

        /// <summary>
        /// Declared last but initialised before any constructor body runs, so the members above
        /// never see it as null.
        /// </summary>
        private readonly IList<IList<SimpleMemberInfo>> _simpleMemberInfos = new List<IList<SimpleMemberInfo>>(0);
    }    
}
