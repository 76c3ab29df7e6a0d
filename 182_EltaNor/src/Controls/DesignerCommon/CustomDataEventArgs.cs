/*
 * Event arguments that carry an alias name and a cube name, both fixed at construction, plus a
 * member list.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.Controls.DesignerCommon
{
    public class CustomDataEventArgs : EventArgs
    {
        private readonly string _aliasName;
        private readonly string _cubeName;

        public CustomDataEventArgs(string aliasName, string cubeName)
        {
            _aliasName = aliasName;
            _cubeName = cubeName;
        }

        public string AliasName
        {
            get { return _aliasName; }
        }

        public string CubeName
        {
            get { return _cubeName; }
        }

        /// <summary>
        /// Unlike the two names, this list can be set after construction and stays null until
        /// something assigns it.
        /// </summary>
        public List<string> Members { get; set; }
    }
}
