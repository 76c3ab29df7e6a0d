/*
 * Attribute carrying a group name and a display name, both set once at construction and read-only
 * afterwards. The private parameterless constructor forces every use to supply both, group name
 * first.
 */
using System;

namespace QuaneRa.Designers
{
    internal class PropertyStringsAttribute : Attribute
    {
        #region Members

        private string _displayName;
        private string _groupName;

        #endregion

        #region Properties

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string GroupName
        {
            get { return _groupName; }
        }

        #endregion
        
        #region Constructors

        private PropertyStringsAttribute()
        {

        }

        public PropertyStringsAttribute(string someGroupName, string someDisplayName)
        {
            _displayName = someDisplayName;
            _groupName = someGroupName;
        }

        #endregion
    }
}
