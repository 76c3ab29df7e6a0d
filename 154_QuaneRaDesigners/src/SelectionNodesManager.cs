using System;
using System.Collections.Generic;
using QuaneRa.Designers.Helpers;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Class encapsulate selection nodes functionality
    /// </summary>
    public class SelectionNodesManager
    {
        private readonly Dictionary<string, string> _uniqueNamesToNames = new Dictionary<string, string>();
        private readonly IHierarchy _hierarchy;
        private readonly IContextObject _contextObject;
        private readonly IFormulaParser _formulaParser;

        /// <summary>
        /// Constructor initializes object
        /// </summary>
        public SelectionNodesManager(IHierarchy hierarchy, IContextObject contextObject, IFormulaParser formulaParser)
        {
            _contextObject = contextObject;
            _formulaParser = formulaParser;
            _hierarchy = hierarchy;
        }

        public Images GetLevelIcon(TypedString level)
        {
            Images icon = Images.EmptyIcon;

            ILevels levels = _hierarchy.Levels;

            if (levels != null)
            {
                // Only level-name values pick an icon; null, empty or other types keep
                // Images.Empty.
                if (level != null && level.Type == Executor.ListObjectModel.ValueType.Value && !String.IsNullOrEmpty(level.Value))
                {
                    icon = DataDialogs.GetLevelIcon(levels[level.Value]);
                }
            }
            return icon;
        }

        /// <summary>
        /// Tries to find unique member captium to display in UI.
        /// Writes new value to cache on success.
        /// </summary>
        /// <param name="selectionMember">member or formula to use request member caption</param>
        /// <returns>unique caption if it could be determined, Empty string otherwise</returns>
        public string Translate(TypedString selectionMember)
        {
            if (selectionMember == null)
            {
                return String.Empty;
            }
            // Only captions that were found are cached, so a failed lookup is tried again later.
            if (_uniqueNamesToNames.ContainsKey(selectionMember.Value))
            {
                return _uniqueNamesToNames[selectionMember.Value];
            }

            string caption;
            // Formulas are captioned by the parser in the current context; anything else is
            // treated as a member unique name in the hierarchy.
            if (selectionMember.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
            {
                caption = _formulaParser.ToCaption(selectionMember.Value, _contextObject);
            }
            else
            {
                caption = _hierarchy.GetMemberCaption(selectionMember.Value);
            }

            // Keeps any existing caption on the member when the lookup gives nothing.
            if (!String.IsNullOrEmpty(caption))
            {
                selectionMember.Caption = caption;
                // Add is safe here because the key was checked above.
                _uniqueNamesToNames.Add(selectionMember.Value, caption); // save caption in the cache
            }
            
            return caption;
        }
    }
}
