/*
 * Wraps a global relational list as a database-pane tree node following the same placement scheme
 * as the data link list: the alias is recorded at construction, a different alias object triggers
 * a move, and the new parent is the root child whose UserData is that alias. Unlike the data link
 * list, it searches with GetChilds(true) and adds no double-click or context-menu behaviour of its
 * own.
 */
using QuateTo.Controls;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.DatabasePane
{
    internal class RelationalList : List
    {
        #region Private fields
        IRelationalList _relationalList;
        /// <summary>
        /// Stays null for variable lists, so MustMove then reports a move whenever the live alias
        /// is non-null.
        /// </summary>
        IRelationalDatabaseAlias _relationalAlias;
        #endregion

        #region Construction & Finalization
        public RelationalList(PaneObjectBase parentPaneObject, IGlobalRelationalList relationalList)
            : base(parentPaneObject, relationalList)
        {
            _relationalList = relationalList;
            SetPlacement();
        }
        #endregion

        #region Protected methods
        protected override int GetNodeIconIndex(IconType icon)
        {
            // RelationalList
            return IconCatalog.FormulaRelationalGlobal;
        }

        protected override void SetPlacement()
        {
            if (!_relationalList.IsVariable)
            {
                _relationalAlias = _relationalList.Alias;
            }
        }

        protected override bool MustMove()
        {
            IRelationalDatabaseAlias alias = _relationalList.Alias;
            // Compares references, so only a different alias object counts as a move.
            if (alias != _relationalAlias)
            {
                return true;
            }
            return false;
        }

        protected override PaneObjectBase FindNewParent()
        {
            PaneObjectBase newParent = null;

            IRelationalDatabaseAlias alias = _relationalList.Alias;
            // The first root child holding the same alias object becomes the new parent; null is
            // returned when none matches.
            foreach (ITreeNode child in Document.RootNode.GetChilds(true))
            {
                if (child.UserData == alias)
                {
                    newParent = child.Provider as PaneObjectBase;
                    break;
                }
            }
            return newParent;
        }
        #endregion
    }
}
