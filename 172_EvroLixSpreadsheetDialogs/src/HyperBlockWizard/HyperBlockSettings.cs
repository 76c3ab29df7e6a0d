using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;

namespace EvroLix.SpreadsheetDialogs.HyperBlockWizard {
    /// <summary>
    /// Choices gathered by the hyper block wizard: expansion direction, whether the list is global,
    /// and the member list.
    /// </summary>
    public class HyperBlockSettings
    {
        private Orientation _expansionDirection;
        private bool _isGlobalList;
        private IList _list;        

        /// <summary>
        /// Gets or sets the expansion direction.
        /// </summary>
        /// <value>The expansion direction.</value>
        public Orientation ExpansionDirection
        {
            get { return _expansionDirection; }
            set { _expansionDirection = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is vertical.
        /// </summary>
        /// <value><c>true</c> if this instance is vertical; otherwise, <c>false</c>.</value>
        public bool IsVertical
        {
            // Orientation has only two values, so exactly one of IsVertical and IsHorizontal is
            // true.
            get { return _expansionDirection == Orientation.Vertical; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is horizontal.
        /// </summary>
        /// <value><c>true</c> if this instance is horizontal; otherwise, <c>false</c>.</value>
        public bool IsHorizontal
        {
            get { return _expansionDirection == Orientation.Horizontal; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is global list.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is global list; otherwise, <c>false</c>.
        /// </value>
        public bool IsGlobalList
        {
            get { return _isGlobalList; }
            set { _isGlobalList = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is client list.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is client list; otherwise, <c>false</c>.
        /// </value>
        public bool IsClientList
        {
            // Flag test, so a list type combining ClientList with other flags still counts; false
            // when no list is set.
            get { return _list != null && (_list.Type & ListType.Client) == ListType.Client; }
        }

        /// <summary>
        /// Gets or sets the list.
        /// </summary>
        /// <value>The list.</value>
        public IList List
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// Gets the list GUID.
        /// </summary>
        /// <value>The list GUID.</value>
        public string ListGuid
        {
            get
            {
                if (_list == null)
                {
                    return string.Empty;
                }
                // Assumes every assigned list also implements IRepositoryObject; a list that does
                // not makes this cast throw.
                return _list.ID.ToString();
            }
        }

        /// <summary>
        /// Gets the list definition.
        /// </summary>
        /// <value>The list definition.</value>
        public string ListDefinition
        {
            get
            {
                if (_list == null)
                {
                    return string.Empty;
                }
                // Returns the list definition serialized as its outer XML; empty string, not null,
                // when no list is set.
                return _list.Definition.OuterXml;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperBlockSettings"/> class.
        /// </summary>
        public HyperBlockSettings() {
            // Defaults: expands horizontally, not global, no list until SetList or List is
            // assigned.
            _expansionDirection = Orientation.Horizontal;
            _isGlobalList = false;
            _list = null;
        }

        /// <summary>
        /// Sets the list.
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        public void SetList(IHierarchy hierarchy)
        {
            // Walks four Parent levels up from a hierarchy to reach the OLAP subsystem; the
            // dimension overload walks one fewer.
            IOlapSubSystem olapSubSystem = hierarchy.Parent.Parent.Parent.Parent;
            // Every call creates a new local list named "HyperBlock1" and replaces the previous
            // one.
            ILocalList localList = olapSubSystem.Lists.CreateLocalList("HyperBlock1", hierarchy, null);
            _list = localList;
        }

        /// <summary>
        /// Sets the list.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        public void SetList(IDimension dimension)
        {            
            // The dimension is turned into its default hierarchy, so the list is built the same
            // way as in the hierarchy overload.
            IHierarchy hierarchy = dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
            IOlapSubSystem olapSubSystem = dimension.Parent.Parent.Parent;
            ILocalList localList = olapSubSystem.Lists.CreateLocalList("HyperBlock1", hierarchy, null);
            _list = localList;
        }
    }
}
