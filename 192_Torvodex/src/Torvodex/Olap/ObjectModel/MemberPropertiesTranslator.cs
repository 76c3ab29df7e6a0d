/*
 * Translates OLAP member property unique names, such as MEMBER_CAPTION, to display captions and
 * back, using one fixed table. The table is filled once in the private constructor, and callers
 * reach it through the lazily created Instance. GetCaption maps a name to its caption.
 * GetUniqueName scans the captions to map back. When a lookup fails, both return their input
 * unchanged.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Web;
#endregion

namespace Torvodex.Olap.ObjectModel
{
    public class MemberPropertiesTranslator
    {
        #region Static Fields

        /// <summary>
        /// Created on the first read of Instance and reused by every later read.
        /// </summary>
        private static MemberPropertiesTranslator instance;

        #endregion

        #region Instance Fields

        /// <summary>
        /// Keys are unique names and values are captions. The default comparer is used, so "name"
        /// does not match "NAME".
        /// </summary>
        private Dictionary<string, string> _translatedMP;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the shared Instance is the only way to get a translator, and its table is
        /// filled before any lookup runs.
        /// </summary>
        private MemberPropertiesTranslator()
        {
            InitializeTranslatedMP();
        }

        #endregion

        #region Public Properties

        public static MemberPropertiesTranslator Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MemberPropertiesTranslator();
                }

                return instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Falls back to the input, so "WRITABLE" gives "Writable" but "FOO" gives "FOO" back.
        /// </summary>
        public string GetCaption(string uniqueName)
        {
            if (_translatedMP == null || uniqueName == null)
            {
                return uniqueName;
            }

            if (!_translatedMP.ContainsKey(uniqueName))
            {
                return uniqueName;
            }

            return _translatedMP[uniqueName];
        }
        /// <summary>
        /// Lets callers tell a hit from a miss even when the caption equals the name, as with "ID"
        /// mapping to "ID".
        /// </summary>
        public bool GetCaption(string uniqueName, out string caption)
        {
            caption = null;
            if (_translatedMP == null || uniqueName == null)
            {
                return false;
            }

            if (!_translatedMP.ContainsKey(uniqueName))
            {
                return false;
            }

            caption = _translatedMP[uniqueName];
            return true;
        }
        /// <summary>
        /// Linear search over the captions using culture-sensitive CompareTo, where the first match
        /// wins. A null caption matches no entry and comes back null.
        /// </summary>
        public string GetUniqueName(string caption)
        {
            if (_translatedMP == null)
            {
                return caption;
            }

            foreach (KeyValuePair<string, string> keyValue in _translatedMP)
            {
                if (keyValue.Value.CompareTo(caption) == 0)
                {
                    return keyValue.Key;
                }
            }

            return caption;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Add throws on a repeated key, so each unique name may appear only once here.
        /// </summary>
        private void InitializeTranslatedMP()
        {
            _translatedMP = new Dictionary<string, string>();

            _translatedMP.Add("NAME", "Name");
            _translatedMP.Add("KEY", "Key");
            _translatedMP.Add("ID", "ID");
            _translatedMP.Add("CHILDREN_CARDINALITY", "Children Cardinality");
            _translatedMP.Add("DESCRIPTION", "Description");
            _translatedMP.Add("LEVEL_NUMBER", "Level Number");
            _translatedMP.Add("LEVEL_UNIQUE_NAME", "Level Unique Name");
            _translatedMP.Add("MEMBER_CAPTION", "Element Caption");
            _translatedMP.Add("MEMBER_TYPE", "Element Type");
            _translatedMP.Add("MEMBER_UNIQUE_NAME", "Element Unique Name");
            _translatedMP.Add("MEMBER_NAME", "Element Name");
            _translatedMP.Add("MEMBER_KEY", "Element Key");
            _translatedMP.Add("PARENT_LEVEL", "Parent Level");
            _translatedMP.Add("PARENT_UNIQUE_NAME", "Parent Unique Name");
            _translatedMP.Add("WRITABLE", "Writable");
        }
        #endregion
    }
}
