/*
 * Shows an OLAP list node under a hierarchy, and works out when the list's hierarchy has changed
 * and which tree node it should move under. SetPlacement records the hierarchy, dimension, cube
 * and alias of a non-variable list. MustMove compares those by reference with the list's
 * calculated hierarchy chain. FindNewParent walks the tree from the alias node down to the
 * hierarchy node, opening each node before searching its children. GetData adds a pipe-separated
 * path format for the list.
 */
using System.Linq;
using System.Text;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Panes.DatabasePane.BridaLor;
using AlnoLix.ObjectModel;

namespace EltaNor.Panes.DatabasePane
{
    internal class OlapList : List
    {
        /// <summary>
        /// The model list passed to the constructor; every method here reads it.
        /// </summary>
        private IOlapList _olapList;
        
        /// <summary>
        /// This placement is recorded by SetPlacement and is left unset for variable lists.
        /// </summary>
        private IDatabaseAlias _alias;
        private ICube _cube;
        private IDimension _dimension;
        private IHierarchy _hierarchy;

        public OlapList(PaneObjectBase parentPaneObject, IGlobalOlapList olapList)
            : base(parentPaneObject, olapList)
        {
            _olapList = olapList;

            // The placement is recorded at construction, so MustMove has a baseline to compare
            // against.
            SetPlacement();
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            // Lists whose Type has the Variable flag get the variable-list icon.
            if ((_olapList.Type & ListType.Variable) == ListType.Variable)
                return (int)Images.VariableList;

            return (int)Images.List;
        }

		public override object GetData(string format, bool autoConvert)
		{			
			// For UniqueListPath, returns the alias ID and the cube, dimension, hierarchy and list
			// unique names, each followed by a pipe. For example, ID 3 with names A, B, C and D
			// gives "3|A|B|C|D|". Other formats go to the base.
			if (format == "UniqueListPath")
			{
				IHierarchy hierarchy = _olapList.Hierarchy;

				IDimension dimension = hierarchy.Parent;
				ICube cube = dimension.Parent;
				IDatabaseAlias alias = cube.Parent;
				
				StringBuilder sb = new StringBuilder();

				sb.Append(alias.ID);
				sb.Append('|');
				sb.Append(cube.UniqueName);
				sb.Append('|');
				sb.Append(dimension.UniqueName);
				sb.Append('|');
				sb.Append(hierarchy.UniqueName);
				sb.Append('|');
				sb.Append(_olapList.UniqueName);
				sb.Append('|');

				return sb.ToString();
			}

			return base.GetData(format, autoConvert);
		}

        protected override void SetPlacement()
        {
            if (!_olapList.IsVariable)
            {
                _hierarchy = _olapList.Hierarchy;
                _dimension = _hierarchy.Parent;
                _cube = _dimension.Parent;
                _alias = _cube.Parent;
            }
        }

        protected override bool MustMove()
        {
            // References are compared, not names, so any different object in the chain counts as a
            // move. A null dimension or cube that matches the stored value ends the walk with
            // false. If the whole chain matches, only a variable list moves.
            IHierarchy hierarchy = _olapList.GetCalcedHierarchy();
            if (!ReferenceEquals(hierarchy, _hierarchy)) return true;

            IDimension dimension = hierarchy.Parent;
            if (!ReferenceEquals(dimension, _dimension)) return true;

            if (ReferenceEquals(dimension, null)) return false;

            ICube cube = dimension.Parent;
            if (!ReferenceEquals(cube, _cube)) return true;
            
            if (ReferenceEquals(cube, null)) return false;

            IDatabaseAlias alias = cube.Parent;
            if (!ReferenceEquals(alias, _alias)) return true;

            return _olapList.IsVariable;
        }

        protected override PaneObjectBase FindNewParent()
        {
            PaneObjectBase newParentPaneObject = null;

            IHierarchy hierarchy = _olapList.Hierarchy;

            IDimension dimension = hierarchy.Parent;
            ICube cube = dimension.Parent;
            IDatabaseAlias alias = cube.Parent;

            INodeCollection collection;

            // Outside the Refresher application, alias nodes are searched under the
            // DatabaseAliases folder if the root has one, and otherwise directly under the root.
            // In Refresher, they are searched among the root's children.
            if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.Refresher)
            {
                collection = Document.RootNode.GetChilds(false);
				var dw = collection.Cast<ITreeNodeExt2>().FirstOrDefault(x => x.Provider is DatabaseAliases);
			    if (dw != null)
			    {
                    collection = dw.GetChilds(false);
			    }
            }
            else
            {
                collection = Document.RootNode.GetChilds(false);
            }
            
            PaneObjectBase aliasPaneObject = null;

            foreach (ITreeNodeExt2 node in collection)
            {
                // The alias node is the one whose user data equals the list's alias. If there is
                // no such node, null is returned.
                if (alias.Equals(node.UserData))
                {
                    newParentPaneObject = node.Provider as PaneObjectBase;
                    aliasPaneObject = newParentPaneObject;
                    break;
                }
            }

            if (aliasPaneObject == null) return null;

            aliasPaneObject.TreeNode.Opened = true;

            PaneObjectBase cubePaneObject = aliasPaneObject.FindChildByInternalObject(cube);
            // A PredefinedOnCore alias with no node for the cube keeps its dimensions in a folder
            // whose user data is IDimensions, so the dimension is looked up there.
            if (alias.Type == DatabaseAliasType.PredefinedOnCore && cubePaneObject == null)
            {
                collection = aliasPaneObject.TreeNode.GetChilds(false);
				PaneObjectBase dims = null;
				foreach (ITreeNodeExt2 node in collection)
				{
					if (node.UserData is IDimensions)
					{
						dims = node.Provider as PaneObjectBase;
						break;
					}
				}
                cubePaneObject = dims.FindChildByInternalObject(dimension);
            }
            else
            {
                // Otherwise the dimension is searched under the cube node, then under the alias's
                // node for the cube's Measures. A missing node at either step returns null.
                if (cubePaneObject == null) return null;
                cubePaneObject.TreeNode.Opened = true;
                cubePaneObject = cubePaneObject.FindChildByInternalObject(dimension);
                if(cubePaneObject == null)
                {
                    PaneObjectBase na = aliasPaneObject.FindChildByInternalObject(cube.Measures);
                    if (na == null) return null;
                    na.TreeNode.Opened = true;
                    cubePaneObject = na.FindChildByInternalObject(dimension);
                }
            }

            cubePaneObject.TreeNode.Opened = true;

            PaneObjectBase dimensionPaneObject = cubePaneObject.FindChildByInternalObject(hierarchy);

            // If a hierarchy node exists, the list moves under it after that node is refreshed.
            // Otherwise the dimension node becomes the parent, after its model dimension and the
            // node are refreshed.
            if (dimensionPaneObject != null)
            {
                dimensionPaneObject.Refresh();
                newParentPaneObject = dimensionPaneObject;
            }
            else
            {
                var dimension1 = (IDimension)cubePaneObject.Object;
                dimension1.Refresh();
                cubePaneObject.Refresh();
                newParentPaneObject = cubePaneObject;
            }

            return newParentPaneObject;
        }
    }
}
