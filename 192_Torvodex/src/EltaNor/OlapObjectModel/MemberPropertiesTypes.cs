using System.Collections.Generic;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.OlapObjectModel
{
    /// <summary>
    /// Sorts member property names into attribute properties, standard member properties, or
    /// user-defined properties.
    /// </summary>
    public static class MemberPropertiesTypes
    {
        private static Dictionary<string, MemberPropertyType> _map;

        static MemberPropertiesTypes()
        {
            // Uses the default comparer, so lookups are case-sensitive and only the upper-case
            // names shown here match.
            _map = new Dictionary<string, MemberPropertyType>();

            _map.Add("KEY", MemberPropertyType.MDPROP_ATTRIBUTE);
            _map.Add("ID", MemberPropertyType.MDPROP_ATTRIBUTE);
            _map.Add("NAME", MemberPropertyType.MDPROP_ATTRIBUTE);

            _map.Add("LEVEL_UNIQUE_NAME", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("LEVEL_NUMBER", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("MEMBER_NAME", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("MEMBER_UNIQUE_NAME", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("MEMBER_TYPE", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("MEMBER_CAPTION", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("MEMBER_KEY", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("CHILDREN_CARDINALITY", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("PARENT_LEVEL", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("PARENT_UNIQUE_NAME", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("DESCRIPTION", MemberPropertyType.MDPROP_MEMBER);
            _map.Add("WRITABLE", MemberPropertyType.MDPROP_MEMBER);
        }

        /// <summary>
        /// Any name not in the map counts as user-defined, so "key" is USER_DEFINED while "KEY" is
        /// MDPROP_ATTRIBUTE. A null name throws, because ContainsKey rejects null.
        /// </summary>
        public static MemberPropertyType GetMemberPropertyType(this string uniqueName)
        {
            return _map.ContainsKey(uniqueName) ? _map[uniqueName] : MemberPropertyType.USER_DEFINED;
        }
    }
}
