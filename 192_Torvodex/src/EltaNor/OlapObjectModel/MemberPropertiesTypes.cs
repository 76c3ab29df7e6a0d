/*
 * Sorts member property names into intrinsic non-context-sensitive, intrinsic context-sensitive or
 * user-defined kinds. It does this through a string extension method that reads a table built once
 * by the static constructor.
 */
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.OlapObjectModel
{
    public static class MemberPropertiesTypes
    {
        /// <summary>
        /// Filled only by the static constructor and only read afterwards. It uses the default
        /// case-sensitive string comparer, so "name" does not match "NAME".
        /// </summary>
        private static Dictionary<string, MemberPropertyType> _map;

        static MemberPropertiesTypes()
        {
            _map = new Dictionary<string, MemberPropertyType>();

            // Add throws on a repeated key, so each name may appear only once in this list or the
            // type initializer fails.
            _map.Add("KEY", MemberPropertyType.IntrinsicNonContextSensitive);
            _map.Add("ID", MemberPropertyType.IntrinsicNonContextSensitive);
            _map.Add("NAME", MemberPropertyType.IntrinsicNonContextSensitive);

            _map.Add("LEVEL_UNIQUE_NAME", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("LEVEL_NUMBER", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("MEMBER_NAME", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("MEMBER_UNIQUE_NAME", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("MEMBER_TYPE", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("MEMBER_CAPTION", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("MEMBER_KEY", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("CHILDREN_CARDINALITY", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("PARENT_LEVEL", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("PARENT_UNIQUE_NAME", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("DESCRIPTION", MemberPropertyType.IntrinsicContextSensitive);
            _map.Add("WRITABLE", MemberPropertyType.IntrinsicContextSensitive);
        }

        /// <summary>
        /// Any name missing from the table, such as "Color", falls back to UserDefined. A null name
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static MemberPropertyType GetMemberPropertyType(this string uniqueName)
        {
            return _map.ContainsKey(uniqueName) ? _map[uniqueName] : MemberPropertyType.UserDefined;
        }
    }
}
