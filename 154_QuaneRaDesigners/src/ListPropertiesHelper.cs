/*
 * Static helpers for list property editing that share no state: one checks a name against the
 * connection's OLAP string hierarchies, one fills a list document's root node with an edit-formula
 * entry followed by one entry per string hierarchy, and one maps fixed English category and
 * property keys to localized resource strings. The first two both walk
 * connection.OlapSubSystem.StringHierarchies, so they see the same set of hierarchies for a given
 * connection.
 */
using System;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Represents a list properties helper
    /// </summary>
    internal class ListPropertiesHelper
    {
        /// <summary>
        /// Checks if the specified unique name is a valid string hierarchy unique name
        /// </summary>
        public static bool IsValidStringHierarchyUniqueName(
            IApplicationConnection connection, string someStringHierarchyUniqueName)
        {
            // Null or empty names are rejected before the connection is touched.
            if (String.IsNullOrEmpty(someStringHierarchyUniqueName))
            {
                return false;
            }
            foreach (IStringHierarchy stringHierarchy in connection.OlapSubSystem.StringHierarchies)
            {
                // The third argument makes the comparison ignore case, so "[Org]" matches a
                // hierarchy named "[ORG]".
                if (String.Compare(
                    stringHierarchy.UniqueName, someStringHierarchyUniqueName, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the string hierarchies unique names in the specified list doc base
        /// </summary>
        public static void PopulateListWithStringHierarchiesUniqueNames(
            IApplicationConnection connection, QuaneRaControls.ListDocBase listDocBase)
        {
            // A null document makes this a no-op; the connection itself is not checked.
            if (listDocBase == null)
            {
                return;
            }
            QuaneRaControls.ITreeNode node = null;
            // The edit-formula node is added before any hierarchy node and is appended after
            // whatever children the root already has.
            node = listDocBase.RootNode.AddChild(DataManagerBase.EditFormulaCaption);
            node.StandardIcon = QuaneRaControls.StandardIconID.SID_INSERT_FORMULA_EDITOR;
            foreach (IStringHierarchy stringHierarchy in connection.OlapSubSystem.StringHierarchies)
            {
                node = listDocBase.RootNode.AddChild(stringHierarchy.UniqueName);
                node.StandardIcon = QuaneRaControls.StandardIconID.SID_ORGANIZATION;
            }
        }

        /// <summary>
        /// Translates someString to the localized strings
        /// </summary>
        public static string GetLocalizedString(string someString)
        {
            // Matching is exact and case-sensitive; any other key falls through to return null, so
            // callers must handle a missing translation.
            switch (someString)
            {
                case "List":
                    {
                        return QuaneRa.Designers.Resources.Strings.LIST_CATEGORY_LIST;
                    }
                case "General":
                    {
                        return QuaneRa.Designers.Resources.Strings.LIST_CATEGORY_GENERAL;
                    }
                case "Hierarchy":
                    {
                        return QuaneRa.Designers.Resources.Strings.LIST_CATEGORY_HIERARCHY;
                    }
                case "Version":
                    {
                        return QuaneRa.Designers.Resources.Strings.LIST_PROPERTY_VERSION;
                    }
                case "Comment":
                    {
                        return QuaneRa.Designers.Resources.Strings.LIST_PROPERTY_COMMENT;
                    }
            }

            return null;
        }
    }
}
