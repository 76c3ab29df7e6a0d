/*
 * Holds either an OLAP list or a hierarchy as the current source, and can swap in a temporary
 * local "dummy" list that carries a text search filter. SetConnection must come first, because
 * ActivateSearchMode returns false while no connection is set. Setting List or Hierarchy clears
 * the other source and ends search mode, so at most one original source is held at a time. While
 * searching, List returns the dummy list and Hierarchy returns null. DeactivateSearchMode drops
 * the dummy list, and Clear drops every source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.Controls;

namespace EltaNor.Forms
{
    public class ListObjectWrapper
    {
        private IApplicationConnection _connection;
        private IList _dummyList;
        private IList _originalList;
        private IHierarchyBase _originalHierarchy;

        public void SetConnection(IApplicationConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Search starts only when the source can filter by wildcard and is either a
        /// limitation-dice list or a full IHierarchy. When it returns false, any earlier dummy list
        /// is left as it was.
        /// </summary>
        public bool ActivateSearchMode(string findText)
        {
            if (_connection == null)
            {
                return false;
            }

            bool canFilterByWildcard = CanFilterByWildcard();
            bool isLimitationList = _originalList != null && _originalList.Is(ListType.SetOfLimitationDice);
            bool isHierarchy = _originalHierarchy is IHierarchy;

            if (canFilterByWildcard && (isLimitationList || isHierarchy))
            {
                if (isLimitationList)
                {
                    // The limitation list's model is copied and its context parent carried over,
                    // so the dummy list starts from the original's settings while the original
                    // model stays untouched.
                    _dummyList = CreateDummyList((_originalList as IServerOlapList).GetCalcedHierarchy(),
                        _originalList.Model as ServerListModel, _originalList.ContextObject.Parent);
                }
                else
                {
                    _dummyList = CreateDummyList((IHierarchy)_originalHierarchy);
                }

                // The search filter is added only to the dummy list's model.
                AddSearchFilter(_dummyList.Model as ServerListModel, findText);
                return true;
            }

            return false;
        }

        private bool CanFilterByWildcard()
        {
            // A default-type list takes the capability from its calculated alias. A hierarchy
            // takes it from the object three Parent steps up, the same object the hierarchy
            // overload of CreateDummyList uses as the Alias.
            if (_originalList != null && _originalList.Is(ListType.Default))
            {
                var list = _originalList as IOlapList;
                if (list != null)
                {
                    var alias = list.GetCalcedAlias();
                    if (alias != null && alias.Capabilities.CanFilterByWildcard)
                    {
                        return true;
                    }
                }
            }
            else if(_originalHierarchy is IHierarchy)
            {
                var hierarchy = (IHierarchy)_originalHierarchy;
                if (hierarchy.Parent.Parent.Parent.Capabilities.CanFilterByWildcard)
                {
                    return true;
                }
            }
            
            return false;
        }

        private IServerOlapList CreateDummyList(IHierarchy hierarchy, ServerListModel model, IContextObject parent)
        {
            var list = (IServerOlapList)_connection.OlapSubSystem.Lists.CreateLocalList("dummy",
                hierarchy, null);
            // The Serialize/Deserialize round trip yields a separate model instance. Renaming it
            // to the new list's unique name binds the copy to the dummy list.
            var newModel = (ServerListModel)ListModel.Deserialize(model.Serialize());
            newModel.Name = list.UniqueName;
            list.Model = newModel;
            (list.ContextObject as IDummyContextObject).SetParent(parent);

            return list;
        }

        private IServerOlapList CreateDummyList(IHierarchy hierarchy)
        {
            var list = (IServerOlapList)_connection.OlapSubSystem.Lists.CreateLocalList("dummy",
                hierarchy, null);
            // The names come from walking the Parent links: one step up gives the dimension, two
            // the cube and three the alias.
            var newModel = new ServerListModel()
            {
                Alias = new TypedString(hierarchy.Parent.Parent.Parent.UniqueName),
                CubeUName = new TypedString(hierarchy.Parent.Parent.UniqueName),
                DimensionUName = new TypedString(hierarchy.Parent.UniqueName),
                HierarchyUName = new TypedString(hierarchy.UniqueName),
            };
            newModel.Name = list.UniqueName;
            list.Model = newModel;

            return list;
        }

        /// <summary>
        /// Builds a by-level filter on findText and puts it ahead of any filter the model already
        /// has.
        /// </summary>
        private static void AddSearchFilter(ServerListModel model, string findText)
        {
            if (model.SimpleSet == null)
            {
                model.SimpleSet = new Set();
            }

            if (model.SimpleSet.ComplexFilter == null)
            {
                model.SimpleSet.ComplexFilter = new ComplexFilter();
            }

            var newFilter = new Filter();
            newFilter.FilterBy = FilterBy.ByLevel;
            newFilter.Value1 = new TypedString(findText);
            newFilter.Type = new TypedCompareType(CompareType.Simple);
            // Any '*' or '?' selects Wildcard, so "Nor*" matches by pattern while "Nor" uses
            // Contains. A null or empty text also falls back to Contains.
            if (!string.IsNullOrEmpty(findText))
            {
                if (findText.Contains('*') || findText.Contains('?'))
                {
                    newFilter.Operator1 = new TypedComparisonOperator(ComparisonOperator.Wildcard);
                }
                else
                {
                    newFilter.Operator1 = new TypedComparisonOperator(ComparisonOperator.Contains);
                }
            }
            else
            {
                newFilter.Operator1 = new TypedComparisonOperator(ComparisonOperator.Contains);
            }
            
            // A new AND root joins the search filter with the existing complex filter, so the
            // search narrows the current set rather than replacing its filters.
            var rootFilter = new ComplexFilter();
            rootFilter.Function = LogicalOperator.And;
            rootFilter.Filters = new GenericList<FilterBase>();
            (rootFilter.Filters).Add(newFilter);
            if (model.SimpleSet.ComplexFilter != null)
            {
                (rootFilter.Filters).Add(model.SimpleSet.ComplexFilter);
            }
            model.SimpleSet.ComplexFilter = rootFilter;
        }

        public void DeactivateSearchMode()
        {
            _dummyList = null;
        }

        /// <summary>
        /// True exactly while a dummy list exists.
        /// </summary>
        public bool SearchMode
        {
            get
            {
                return _dummyList != null;
            }
        }

        public IList List
        {
            get
            {
                // The dummy list takes precedence over the original list while searching.
                return _dummyList ?? _originalList;
            }
            set
            {
                DeactivateSearchMode();
                _originalList = value;
                _originalHierarchy = null;
            }
        }

        public IHierarchyBase Hierarchy
        {
            get
            {
                // In search mode the hierarchy is hidden, so callers reach the data through the
                // dummy list returned by List.
                if (_dummyList == null)
                {
                    return _originalHierarchy;
                }
                return null;
            }
            set
            {
                DeactivateSearchMode();
                _originalHierarchy = value;
                _originalList = null;
            }
        }

        /// <summary>
        /// Clears every source but keeps the connection, so search can be used again once a new
        /// source is set.
        /// </summary>
        public void Clear()
        {
            _originalList = _dummyList = null;
            _originalHierarchy = null;
        }
    }
}
