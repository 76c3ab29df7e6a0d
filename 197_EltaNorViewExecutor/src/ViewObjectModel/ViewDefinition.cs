/*
 * Models a whole OLAP view: cube names, row and column axes, slicers, ranking, presentation,
 * exception ranges and formatting. It also moves lists between the slicer and the axes. Every
 * slicer or axis entry wraps a ServerListModel, and lists are matched by ServerListModel.UName.
 * FindOlapList locates a list with its container, index and wrapper, InnerRemoveFromSlicersAndAxes
 * detaches one, and TranslateList combines them to swap or insert lists, carrying chosen members
 * over through MoveSelectedMembers. The moving methods raise ListMoved after their changes, with
 * NoRecalc true for intermediate notices and false for the closing one.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using QuaneRa.Executor.ListObjectModel;
    using EltaNor.DatabaseObjectModel.Olap;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public class ViewDefinition
    {
        private string alias;
        private string cubeUName;
        private string cubeName;
        private AxisArray axes;
        private SlicerArray slicers;
        private Ranking ranking;
        private Presentation presentation;
        private ExceptionRanges exceptionRanges;
        private Formatting formatting;
        /// <summary>
        /// The field-targeted NonSerialized keeps the event's backing delegate, and so its
        /// subscribers, out of binary serialization of this [Serializable] class.
        /// </summary>
        [field: NonSerialized]
        public event ListMovedEventHandler ListMoved;
        /// <summary>
        /// The null check covers the case where there are no subscribers, because the delegate
        /// field is then null.
        /// </summary>
        protected virtual void OnListMoved(ListMovedEventArgs e)
        {
            if (this.ListMoved != null)
            {
                this.ListMoved(this, e);
            }
        }
    
        /// <summary>
        /// Creates every part up front, so a new view can be edited and serialized without null
        /// checks.
        /// </summary>
        public ViewDefinition()
        {
            this.axes = new AxisArray();
            this.presentation = new Presentation();
            this.ranking = new Ranking();
            this.slicers = new SlicerArray();
            this.formatting = new Formatting();
            this.exceptionRanges = new ExceptionRanges();
            this.exceptionRanges.ExceptionRange = new ExceptionRangeArray();
        }

        /// <summary>
        /// Brings the slicers in line with selection, a list of hierarchy unique names, and mutates
        /// selection along the way. Example: with slicers for A and B and selection {B, C}, A is
        /// removed with a NoRecalc-true event, and B stays and is taken out of selection, leaving
        /// {C}. A slicer for C is then added if a cube hierarchy has UniqueName C. Names not found
        /// in the cube are ignored, existing slicers keep their order, and new ones go at the end.
        /// </summary>
        public void AddSelectedDimsToSlice(ICube cube, ArrayList selection)
        {
            bool changed = false;

            // Remove already selected dimensions from selection and
            // delete dimensions which are not longer selected.
            int iCount = this.Slicers.Count;
            // i advances only when a slicer stays, because removing one shifts the next slicer
            // into slot i. iCount shrinks to match.
            for (int i = 0; i < iCount;)
            {
                    Slicer slicer = (Slicer)this.Slicers[i];
                    if (!selection.Contains(slicer.ServerList.HierarchyUName.Value))
                    {
                        this.Slicers.Remove(slicer);
                        --iCount;
                        changed = true;
                        this.OnListMoved(new ListMovedEventArgs(slicer.ServerList, true));
                    }
                    else
                    {
                        // Dropping kept names from selection stops the second pass from adding a
                        // duplicate slicer.
                        selection.Remove(slicer.ServerList.HierarchyUName.Value);
                        ++i;
                    }
            }

            // Add new dimensions and hierarchies to slicer
            foreach (IDimension dim in GetDimensionsAndMeasuresFromCube(cube))
            {
                foreach (IHierarchy hier in dim.Hierarchies)
                {
                    if (selection.Contains(hier.UniqueName))
                    {
                        var serverListModel = new ServerListModel()
                                                  {
                                                      CubeUName = cube.UniqueName,
                                                      Alias = this.Alias,
                                                      DimensionUName = dim.UniqueName,
                                                      HierarchyUName = hier.UniqueName
                                                  };

                        var slicer = new Slicer
                                         {
                                             ServerList = serverListModel,
                                             SelectedMembers = new MemberArray()
                                         };
                        // UName joins the dimension and hierarchy unique names with a dot, so D
                        // and H give D.H. This is the key that FindOlapList and the removal
                        // methods compare.
                        slicer.ServerList.UName = (string)slicer.ServerList.DimensionUName + "." + (string)slicer.ServerList.HierarchyUName;
                        slicer.ServerList.Name = hier.Caption;

                        if (!this.Slicers.Contains(slicer))
                        {
                            this.Slicers.Add(slicer);
                            changed = true;
                            this.OnListMoved(new ListMovedEventArgs(slicer.ServerList, true));
                        }
                    }
                }
            }

            // Sends one closing event, with no list and NoRecalc false, and only when a slicer was
            // removed or added.
            if (changed)
            {
                this.OnListMoved(new ListMovedEventArgs(null, false));                
            }
        }

        /// <summary>
        /// Works as a lazy iterator: a null cube yields nothing and a null collection is skipped.
        /// Measure dimensions are yielded before regular dimensions.
        /// </summary>
        private static IEnumerable<IDimension> GetDimensionsAndMeasuresFromCube(ICube cube)
        {
            if (cube != null)
            {
                if (cube.MeasureDimensions != null)
                {
                    foreach (var measureDim in cube.MeasureDimensions)
                    {
                        yield return measureDim;
                    }    
                }

                if (cube.Dimensions != null)
                {
                    foreach (var measureDim in cube.Dimensions)
                    {
                        yield return measureDim;
                    }    
                }
            }
        }
        
        /// <summary>
        /// Moves or swaps listSource relative to listTarget. Swap exchanges the two lists' places.
        /// Any other mode removes the source and inserts it before the target, or after it for
        /// InsertMode.After. forceSource treats listSource as new from the catalog even when it
        /// already sits in the view. A null argument throws NullReferenceException before anything
        /// changes.
        /// </summary>
        public void TranslateList(ServerListModel listSource, ServerListModel listTarget, InsertMode mode, bool forceSource)
        {
            if (listSource == null) throw new NullReferenceException();
            if (listTarget == null) throw new NullReferenceException();

            ListLocation locS;
            int nIdxS;
            object objS;
            ArrayBase axisS;
            ListLocation locT;
            int nIdxT;
            object objT;
            ArrayBase axisT;

            if (mode == InsertMode.Swap)
            {
                // Swapping lists:
                // Find both lists and store their location, position and
                // wrapper object.
                FindOlapList(listSource.UName, out axisS, out locS, out nIdxS, out objS);
                FindOlapList(listTarget.UName, out axisT, out locT, out nIdxT, out objT);
                // Catalog case: the target wrapper keeps its slot but now shows listSource. A
                // slicer target loses its chosen members, while a drilled-list target keeps them.
                // objT is used without a check, so listTarget has to be in the view.
                if (objS == null || forceSource)
                {
                    // List is coming from catalog, i.e. only in either 
                    // slicer or axis.
                    if (locT == ListLocation.Slicer)
                    {
                        Slicer slicer = objT as Slicer;
                        slicer.ServerList = listSource;
                        slicer.SelectedMembers.Clear();
                    }
                    else
                    {
                        DrilledList list = objT as DrilledList;
                        list.ServerList = listSource;

                        // Reset min/max & co.
                        list.SubTotals.Avg = false;
                        list.SubTotals.Count = false;
                        list.SubTotals.Max = false;
                        list.SubTotals.Min = false;
                        list.SubTotals.Stddev = false;
                        list.SubTotals.Sum = false;
                        list.SubTotals.Variance = false;
                    }

                    // When forced, and the source already sat in another wrapper, that wrapper is
                    // removed so listSource does not appear twice.
                    if (forceSource && objS != null && objS != objT)
                    {
                        // Lose original list
                        axisS.RemoveAt(nIdxS);
                    }
                }
                else if (locS == locT)
                {
                    // Both lists reside in the same axis. Simply swap
                    axisS[nIdxS] = objT;
                    // Both slots were read before either write, so the two lines make a plain
                    // exchange. Only the locations are compared, so two row lists are taken to
                    // share one container.
                    axisT[nIdxT] = objS;
                }
                else if (locT == ListLocation.Slicer)
                {
                    // List is moved from axis into slicer
                    Slicer sTarget = objT as Slicer;
                    // Axis to slicer: the wrappers stay in their slots and exchange their
                    // ServerLists instead.
                    DrilledList sSource = objS as DrilledList;

                    ServerListModel listTmp = sSource.ServerList;
                    sSource.ServerList = sTarget.ServerList;
                    sTarget.ServerList = listTmp;

                    // Members swap through a temporary array in three moves: slicer to temp,
                    // drilled list to slicer, temp to drilled list. For example, slicer [a] and
                    // drilled list [x, y] end as slicer [x, y] and drilled list [a]. The drilled
                    // list now holds the former slicer list, so its subtotals are reset below.
                    MemberArray membersTmp = new MemberArray();
                    MoveSelectedMembers(sTarget.SelectedMembers, membersTmp);
                    MoveSelectedMembers(sSource.SelectedMembers, sTarget.SelectedMembers);
                    MoveSelectedMembers(membersTmp, sSource.SelectedMembers);

                    // Reset min/max & co.
                    sSource.SubTotals.Avg = false;
                    sSource.SubTotals.Count = false;
                    sSource.SubTotals.Max = false;
                    sSource.SubTotals.Min = false;
                    sSource.SubTotals.Stddev = false;
                    sSource.SubTotals.Sum = false;
                    sSource.SubTotals.Variance = false;
                }
                else if (locS == ListLocation.Slicer)
                {
                    // List is moved from slicer into axis
                    Slicer sSource = objS as Slicer;
                    // Slicer to axis mirrors the branch above. Here the drilled-list target
                    // receives the former slicer list and has its subtotals reset.
                    DrilledList sTarget = objT as DrilledList;

                    ServerListModel listTarget2 = sSource.ServerList;
                    sSource.ServerList = sTarget.ServerList;
                    sTarget.ServerList = listTarget2;

                    MemberArray membersTmp = new MemberArray();
                    this.MoveSelectedMembers(sTarget.SelectedMembers, membersTmp);
                    this.MoveSelectedMembers(sSource.SelectedMembers, sTarget.SelectedMembers);
                    this.MoveSelectedMembers(membersTmp, sSource.SelectedMembers);

                    // Reset min/max & co.
                    sTarget.SubTotals.Avg = false;
                    sTarget.SubTotals.Count = false;
                    sTarget.SubTotals.Max = false;
                    sTarget.SubTotals.Min = false;
                    sTarget.SubTotals.Stddev = false;
                    sTarget.SubTotals.Sum = false;
                    sTarget.SubTotals.Variance = false;
                }
                else
                {
                    // Exchange positions of two lists in different axes
                    axisS[nIdxS] = objT;
                    // Between rows and columns, whole wrappers trade slots, so members and
                    // subtotals stay with their lists.
                    axisT[nIdxT] = objS;
                }
            }
            else
            {
                // Moving list:
                // Remove list from slicer or axis ...
                var selectedMembers = this.InnerRemoveFromSlicersAndAxes(listSource, out axisS, out locS, out objS, out nIdxS);

                // Retrieve target list
                if (listTarget.UName.Equals(listSource.UName))
                {
                    // The target is the source itself, so it takes the source's former container
                    // and index. Before puts it back in its old slot and After one further on,
                    // e.g. from index 2 to 2 or 3.
                    axisT = axisS;
                    locT = locS;
                    nIdxT = nIdxS;
                    objT = objS;
                }
                else
                {
                    // This search runs after the removal, so nIdxT is the target's index in the
                    // container without the source. Example: with the source at 1 and the target
                    // at 3 in the same slicer, the target is at 2 after removal, and After inserts
                    // at 3, right behind it.
                    this.FindOlapList(listTarget.UName, out axisT, out locT, out nIdxT, out objT);
                }

                object list = null;
                // New wrappers start with empty members and default subtotals. When forced and the
                // source existed, InnerRemoveFromSlicersAndAxes has already taken it out, so no
                // duplicate remains.
                if (objS == null || forceSource)
                {
                    // The source list does not exist in any container, it's simply moved from catalog view.
                    if (locT == ListLocation.Slicer)
                    {
                        list = new Slicer { ServerList = listSource };
                    }
                    else
                    {
                        list = new DrilledList { ServerList = listSource };
                    }
                }
                else if (locS == locT)
                {
                    // List is moved within same container, i.e. only position changed
                    list = objS;
                }
                else if (locT == ListLocation.Slicer)
                {
                    // The source list is located in either row or column and needs to be moved to slicer.
                    var slicerT = new Slicer { ServerList = listSource };
                    // Axis to slicer: a new Slicer takes over the removed drilled list's members.
                    // Its subtotals and drill path are dropped with the old wrapper.
                    if (selectedMembers != null)
                    {
                        this.MoveSelectedMembers(selectedMembers, slicerT.SelectedMembers);
                    }

                    list = slicerT;
                }
                else if (locS == ListLocation.Slicer)
                {
                    // The source list is located in a slicer and needs to be moved to either row or column.
                    var drilledListT = new DrilledList { ServerList = listSource };
                    if (selectedMembers != null)
                    {
                        this.MoveSelectedMembers(selectedMembers, drilledListT.SelectedMembers);                        
                    }

                    list = drilledListT;
                }
                else
                {
                    // Row to column, or back: the existing wrapper moves with all its settings.
                    list = objS;
                }

                // Now insert list at locT, nIdxT + mode.
                int nIndexInserted = nIdxT + (mode == InsertMode.After ? 1 : 0);
                // Any index at or past Count appends. For example, a target at the last index, 4,
                // of 5 entries with After gives 5, which appends.
                if (nIndexInserted >= axisT.Count)
                {
                    // The container type follows locT: Slicers holds Slicer wrappers and axes hold
                    // DrilledList wrappers, so list is cast to match.
                    if (locT == ListLocation.Slicer)
                    {
                        (axisT as SlicerArray).Add(list as Slicer);
                    }
                    else
                    {
                        (axisT as DrilledListArray).Add(list as DrilledList);
                    }
                }
                else
                {
                    if (locT == ListLocation.Slicer)
                    {
                        (axisT as SlicerArray).Insert(nIndexInserted, list as Slicer);
                    }
                    else
                    {
                        (axisT as DrilledListArray).Insert(nIndexInserted, list as DrilledList);
                    }
                }
            }

            // A swap reports both lists: the source with NoRecalc true, then the target with false
            // as the closing event. A move reports only the source.
            if (mode == InsertMode.Swap)
            {
                this.OnListMoved(new ListMovedEventArgs(listSource, true));
                this.OnListMoved(new ListMovedEventArgs(listTarget, false));
                return;
            }

            // Insertion
            this.OnListMoved(new ListMovedEventArgs(listSource, false));
        }

        /// <summary>
        /// Removes the list wherever it is and appends it to the end of the slicer or of the row or
        /// column axis. It carries the chosen members but not the subtotals or drill state. An
        /// unknown location throws only after the removal has already taken place.
        /// </summary>
        public void TranslateList(ServerListModel listSource, ListLocation location)
        {
            // Remove List from slicer or axis and move to location
            var selectedMembers = this.InnerRemoveFromSlicersAndAxes(listSource);
            switch (location)
            {
                case ListLocation.Slicer:
                    var slicer = new Slicer
                    {
                        ServerList = listSource
                    };
                    if (selectedMembers != null)
                    {
                        this.MoveSelectedMembers(selectedMembers, slicer.SelectedMembers);                        
                    }

                    this.Slicers.Add(slicer);
                    break;
                case ListLocation.Row:
                case ListLocation.Column:
                    // Axes is indexed by the AxisType value, so the order of Axes must match that
                    // enum.
                    AxisType axisType = location == ListLocation.Row ? AxisType.Rows : AxisType.Columns;

                    var drilldList = new DrilledList
                    {
                        ServerList = listSource
                    };

                    if (selectedMembers != null)
                    {
                        this.MoveSelectedMembers(selectedMembers, drilldList.SelectedMembers);                        
                    }

                    var axis = ((ArrayList)this.Axes)[(int)axisType] as Axis;
                    // If that entry is not an Axis, the list stays removed and is not re-added,
                    // yet ListMoved is still raised.
                    if (axis != null)
                    {
                        axis.DrilledLists.Add(drilldList);
                    }

                    break;
                default:
                    throw new InvalidEnumArgumentException("ListLocation", (int)location, typeof(ListLocation));
            }

            
            this.OnListMoved(new ListMovedEventArgs(listSource, false));
        }

        /// <summary>
        /// Copies the members and then empties the source. toArray is cleared first, filled from
        /// fromArray in order, and then fromArray is cleared. Example: from [a, b] and to [c] end
        /// as to [a, b] and from []. The two arguments must be different arrays, because one shared
        /// array would end up empty.
        /// </summary>
        private void MoveSelectedMembers(MemberArray fromArray, MemberArray toArray)
        {
            toArray.Clear();
            foreach (string s in fromArray)
            {
                toArray.Add(s);
            }

            fromArray.Clear();
        }

        /// <summary>
        /// Raises ListMoved with NoRecalc false even when no list matched.
        /// </summary>
        public void RemoveFromSlicersAndAxes(ServerListModel list)
        {
            this.InnerRemoveFromSlicersAndAxes(list);
            this.OnListMoved(new ListMovedEventArgs(list, false));
        }

        private MemberArray InnerRemoveFromSlicersAndAxes(ServerListModel list)
        {
            ArrayBase container;
            ListLocation loc;
            object wrapper;
            int pos;
            var memberArray = this.InnerRemoveFromSlicersAndAxes(list, out container, out loc, out wrapper, out pos);
            return memberArray;
        }

        /// <summary>
        /// Checks the slicers first, then each axis in order, and removes only the first wrapper
        /// whose ServerList.UName matches. It returns that wrapper's SelectedMembers and reports
        /// its container, location, former index and wrapper. When nothing matches it returns null,
        /// with location Slicer, index -1, and a null container and wrapper.
        /// </summary>
        private MemberArray InnerRemoveFromSlicersAndAxes(ServerListModel list, out ArrayBase container, out ListLocation loc, out object wrapper, out int pos)
        {
            container = null;
            wrapper = null;
            loc = ListLocation.Slicer;
            pos = -1;

            for (int i = 0; i < this.Slicers.Count; ++i)
            {
                Slicer slicer = (Slicer)this.Slicers[i];
                if (slicer.ServerList.UName.Equals(list.UName))
                {
                    this.Slicers.RemoveAt(i);
                    wrapper = slicer;
                    loc = ListLocation.Slicer;
                    pos = i;
                    container = this.Slicers;
                    return slicer.SelectedMembers;
                }
            }
            
            foreach (Axis axis in this.Axes)
            {
                for (int i = 0; i < axis.DrilledLists.Count; ++i)
                {
                    DrilledList dList = (DrilledList)axis.DrilledLists[i];
                    if (dList.ServerList.UName.Equals(list.UName))
                    {
                        axis.DrilledLists.RemoveAt(i);
                        wrapper = dList;
                        // Any axis type other than Columns is reported as Row.
                        loc = (axis.AxisType == AxisType.Columns ? ListLocation.Column : ListLocation.Row);
                        pos = i;
                        container = axis.DrilledLists;
                        var memberArray = dList.SelectedMembers;
                        return memberArray;
                    }
                }
            }

            return null;
        }
        
        public ServerListModel FindOlapList(string sUName, out ListLocation location, out int position)
        {
            object wrapper;
            ArrayBase axis;
            return this.FindOlapList(sUName, out axis, out location, out position, out wrapper);
        }
        
        /// <summary>
        /// Finds a list by UName without changing anything, and a list present in both places is
        /// reported from the slicer. On a miss the result is null, position is -1, and wrapper and
        /// axis are null, but location stays Slicer, so callers must test the result rather than
        /// the location.
        /// </summary>
        public ServerListModel FindOlapList(string sUName, out ArrayBase axis, out ListLocation location, out int position, out object wrapper)
        {
            location = ListLocation.Slicer;
            position = -1;
            wrapper = null;
            axis = null;

            // Prefer slicer.
            foreach (Slicer slicer in this.Slicers)
            {
                // Incremented before the test, so the first entry reports position 0.
                ++position;
                if (slicer.ServerList.UName.Equals(sUName))
                {
                    location = ListLocation.Slicer;
                    wrapper = slicer;
                    axis = this.Slicers;
                    return slicer.ServerList;
                }
            }

            foreach (Axis drilledList in this.Axes)
            {
                // Reset for each axis, so position is the index inside the matching axis's
                // DrilledLists.
                position = -1;
                foreach (DrilledList odList in drilledList.DrilledLists)
                {
                    ++position;
                    if (odList.ServerList.UName.Equals(sUName))
                    {
                        // Only Rows maps to Row; any other axis type is reported as Column.
                        location = drilledList.AxisType == AxisType.Rows ? ListLocation.Row : ListLocation.Column;
                        wrapper = odList;
                        axis = drilledList.DrilledLists;
                        return odList.ServerList;
                    }
                }
            }

            // Reset because, after the loops, position holds the last index of the last axis
            // searched.
            position = -1;
            return null;
        }

        /// <summary>
        /// Returns the list at idxList in the slicer or in the row or column axis, with Axes again
        /// indexed by AxisType. An index outside the container fails in the array access, and Row
        /// or Column needs the matching Axes entry to exist.
        /// </summary>
        public ServerListModel GetOlapList(ListLocation ll, int idxList)
        {
            ServerListModel retVal = null;
            switch (ll)
            {
                case ListLocation.Slicer:
                    SlicerArray slicers = this.Slicers;
                    Slicer slicer = slicers[idxList] as Slicer;
                    retVal = slicer.ServerList;
                    break;
                case ListLocation.Row:
                case ListLocation.Column:
                    AxisType t = ll == ListLocation.Row ? AxisType.Rows : AxisType.Columns;
                    Axis axis = this.Axes[(int)t] as Axis;
                    DrilledList list = axis.DrilledLists[idxList] as DrilledList;
                    retVal = list.ServerList;
                    break;
                default:
                    throw new ArgumentException(@"Invalid ListLocation.", "ListLocationll");
            }

            return retVal;
        }

        [XmlElement("Alias")]
        public string Alias
        {
            get { return this.alias; }
            set { this.alias = value; }
        }

        [XmlElement("CubeUName")]
        public string CubeUName
        {
            get { return this.cubeUName; }
            set { this.cubeUName = value; }
        }

        [XmlElement("CubeName")]
        public string CubeName
        {
            // Falls back to CubeUName when no name is set. XmlSerializer writes this getter's
            // value, so a view with only CubeUName comes back from XML with CubeName holding that
            // same string.
            get { return this.cubeName != null ? this.cubeName : this.cubeUName; }
            set { this.cubeName = value; }
        }

        [XmlArrayItem("Axis", typeof(Axis)), XmlArray("Axes")]
        public AxisArray Axes
        {
            get { return this.axes; }
            set { this.axes = value; }
        }

        [XmlArray("Slicers"), XmlArrayItem("Slicer", typeof(Slicer))]
        public SlicerArray Slicers
        {
            get { return this.slicers; }
            set { this.slicers = value; }
        }

        [XmlElement("Ranking")]
        public Ranking Ranking
        {
            get { return this.ranking; }
            set { this.ranking = value; }
        }

        [XmlElement("Presentation")]
        public Presentation Presentation
        {
            get { return this.presentation; }
            set { this.presentation = value; }
        }

        [XmlElement("ExceptionRanges")]
        public ExceptionRanges ExceptionRanges
        {
            get { return this.exceptionRanges; }
            set { this.exceptionRanges = value; }
        }

        [XmlElement("Formatting")]
        public Formatting Formatting
        {
            get { return this.formatting; }
            set { this.formatting = value; }
        }

        /// <summary>
        /// Sent with ListMoved. OlapList is the list concerned, or null for the closing event of
        /// AddSelectedDimsToSlice. NoRecalc true marks a notice that is followed by another within
        /// the same operation.
        /// </summary>
        public class ListMovedEventArgs : EventArgs
        {
            internal ServerListModel serverList;
            internal bool bNoRecalc;
            public ListMovedEventArgs(ServerListModel serverList, bool bNoRecalc)
            {
                this.serverList = serverList;
                this.bNoRecalc = bNoRecalc;
            }

            public ServerListModel OlapList
            {
                get { return this.serverList; }
            }

            public bool NoRecalc
            {
                get { return this.bNoRecalc; }
            }
        }

        public delegate void ListMovedEventHandler(object sender, ListMovedEventArgs e);
    }
}
