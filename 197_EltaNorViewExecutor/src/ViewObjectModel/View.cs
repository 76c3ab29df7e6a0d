/*
 * Builds and round-trips the main OLAP view: a ViewDefinition with row and column axes, slicers
 * and formatting settings, serialized through XmlSerializer. GetDefaultView makes a starting view
 * for a cube. It picks a dimension and hierarchy for each of the two axes, adds slicers for other
 * hierarchies according to a mode flag, then sets fixed defaults for exception ranges, formatting,
 * presentation and ranking. AddUnusedDimsToSlice can later add a slicer for each cube dimension
 * not already used. The Deserialize overloads turn XML back into a View, and
 * IsThereAnyDrillPathInformation checks the axes for drill state.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.ViewExecutor.ViewObjectModel;
using System.Collections.Specialized;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class View: BaseView
	{
		//---------------------------------------------------------------
		public const String VIEW_VERSION_1_2 = "1.2";
		public const String VIEW_VERSION_5 = "5.0.0";
        public const String VIEW_VERSION_6 = "6";
        public const String VIEW_VERSION_10_1 = "10.1";
        public const String VIEW_VERSION_10_2 = "10.2";

		/// <summary>Current version of the xsd</summary>
        // Always update it everytime save to xsd
        public const String VIEW_VERSION_CURRENT = VIEW_VERSION_10_2;
		//---------------------------------------------------------------

		//---------------------------------------------------------------
		private ViewDefinition viewDefinition;
        //---------------------------------------------------------------
		bool isAleaAccessCube;
		//---------------------------------------------------------------
		// Constructors
		//---------------------------------------------------------------
		/// <summary>
		/// Creates an empty <see cref="View"/> with the <see cref="Version"/>
		/// set to the current version.
		/// </summary>
		public View()
		{ 
			// XmlSerializer runs this public constructor before reading. A document without a
			// Version attribute therefore ends up with the current version, and one without a
			// ViewDefinition element keeps this empty one.
			this.ViewDefinition = new ViewDefinition();  //make sure ViewDefinition is not null
			Version = VIEW_VERSION_CURRENT;
            isAleaAccessCube = false;
		}

		//---------------------------------------------------------------
		// ViewDefinition
		//---------------------------------------------------------------
		/// <summary>
		/// Gets or sets the information used to execute the downloaded 
		/// query specification.
		/// </summary>
		/// <remarks>
		/// Serialization Formatting
		/// <code>
		///		<xsd:element name="ViewDefinition">
		///			<xsd:complexType>
		///				<xsd:sequence>
		///					<xsd:element name="Alias" type="xsd:string"/>
		///					<xsd:element name="CubeName" type="xsd:string">
		///						
		///						<xsd:element name="Axes" type="Collections:AxisArray"/>
		///						<xsd:element name="Slicers" type="Collections:SlicerArray"/>  
		///						<xsd:element name="Formatting" type="Formatting"/>
		///						<xsd:element name="Presentation" type="Presentation"/>
		///							<xsd:element name="Server" type="Collections:ServerListArray"/>  
		///							<xsd:element name="Language" type="xsd:string"/>  
		///						<xsd:element name="QueryParameters" type="Collections:ParameterArray"/>  
		///						<xsd:element name="ExceptionRanges" type="ExceptionRanges"/>  
		///						
		///						<xsd:element name="AxesFilter" type="AxesFilter"/>  
		///						<xsd:element name="Ranking" type="Ranking"></xsd:element>
		///						<xsd:element name="ParameterOverride" type="ParameterOverride"/>  
		///							<xsd:element name="AdoMd" type="AdoMd">  
		///								<xsd:element name="DrilledDown" type="xsd:boolean" minOccurs="0"/> 
		///							<xsd:element name="Custom" type="xsd:boolean"	>
		///							<xsd:element name="Xmla" type="Xmla">  
		///					</xsd:complexType>
		///				</xsd:element>
		///			</xsd:complexType>
		///		</xsd:element>
		/// </code>
		/// </remarks>
		[XmlElement("ViewDefinition")]
		public ViewDefinition ViewDefinition
		{
			set {viewDefinition = value;}
			get {return viewDefinition;}
		}

        /// <summary>
        /// Not written to XML, so it is true only on a view built by GetDefaultView for one of the
        /// three Alea cube types. A constructed, deserialized or cloned view reports false.
        /// </summary>
        [XmlIgnore]
        public bool IsAleaAccessCube
        {
            get
            {
                return this.isAleaAccessCube;
            }
        }

        #region Methods

        #region Public Methods

        #region GetDefaultView Methods


		/// <summary>
		/// Null axis dimensions or hierarchies are chosen automatically.
		/// iAddUnusedHierarchiesToSlicer selects the slicer mode: 0 adds one slicer per dimension
		/// that is on neither axis; 1 adds a slicer for every hierarchy not on an axis, including
		/// other hierarchies of axis dimensions. Any other value adds none, except on an Alea cube,
		/// where it behaves like 1.
		/// </summary>
		public static View GetDefaultView(
			String alias, 
			ICube cube,
			IDimension rowAxisDimension,
			IDimension columnAxisDimension,
			IHierarchy rowAxisHierarchy,
			IHierarchy columnAxisHierarchy,
			Int32 iAddUnusedHierarchiesToSlicer)
		{
			View view = new View();
						
            view.viewDefinition.Alias = alias;
			view.ViewDefinition.CubeName = cube.Caption;
			view.ViewDefinition.CubeUName = cube.UniqueName;

			IEnumerator mDimEnum = cube.Dimensions.GetEnumerator();
			IEnumerator mMeasureDimEnum = cube.MeasureDimensions.GetEnumerator();

			IEnumerator dimEnum = mDimEnum;


			Axis rowAxis = new Axis(); 
			Axis columnAxis = new Axis(); 

			view.ViewDefinition.Axes.Add(rowAxis);
			view.ViewDefinition.Axes.Add(columnAxis);

			IDimension dimension = null;
			IHierarchy hierarchy = null;

            // Computed before the axis loop because both axes choose their dimension differently
            // for these three cube types.
            view.isAleaAccessCube = (cube.CubeType == EltaNor.DatabaseObjectModel.Olap.CubeType.AleaCubeAccess) ||
                            (cube.CubeType == EltaNor.DatabaseObjectModel.Olap.CubeType.AleaDimensionAccess) ||
                            (cube.CubeType == EltaNor.DatabaseObjectModel.Olap.CubeType.AleaMultiDimensionAccess);
            

			// Iterate the axes
			for(int axisOrder = 0; axisOrder < 2; axisOrder++)
			{
				//------------------------------------
				// Build axis
				//------------------------------------

				// Get axis
				Axis axis = (view.viewDefinition.Axes[axisOrder]) as Axis;
				// The loop index is cast straight to AxisType, so the row axis (index 0) and the
				// column axis (index 1) follow the enum's numeric values.
				axis.AxisType = (AxisType)axisOrder;

				//------------------------------------
				// Setup servers list model
				//------------------------------------
				
				// Create server list
				ServerListModel serverList = new ServerListModel();

				// Set values in the server				
				serverList.CubeUName = cube.UniqueName;
				serverList.Alias = alias;
				
				// Fresh enumerators on each pass, because the previous pass may have advanced
				// them.
				mDimEnum = cube.Dimensions.GetEnumerator();
				mMeasureDimEnum = cube.MeasureDimensions.GetEnumerator();
				
				if(axisOrder == 1)
				{
					// Column axis: an explicit dimension wins. On an Alea cube it takes the first
					// dimension whose unique name is not "[#__GRP__]" (case-insensitive), falling
					// back to the first measure dimension. Otherwise it takes the first measure
					// dimension.
					if(columnAxisDimension != null)
					{
						dimension = columnAxisDimension;
					}
					else if (view.isAleaAccessCube) 
                    {
						dimEnum = mDimEnum;
						while(dimEnum.MoveNext()) 
						{
							dimension = (IDimension)dimEnum.Current;
							if (String.Compare(dimension.UniqueName, "[#__GRP__]", true) != 0) 
							{
								columnAxisDimension = dimension;
								break;
							}
						}
						
						if (columnAxisDimension == null) 
						{
							dimEnum = mMeasureDimEnum;
							dimEnum.MoveNext();
							dimension = columnAxisDimension = (IDimension)dimEnum.Current;
						}
					}
					else if(columnAxisDimension == null)
					{
						dimEnum = mMeasureDimEnum;
						dimEnum.MoveNext();
						dimension = columnAxisDimension = (IDimension)dimEnum.Current;
					}
					hierarchy = columnAxisHierarchy;
				}
				else //	axisorder == 0
				{
					// Row axis: an explicit dimension wins. On an Alea cube it takes the dimension
					// whose unique name equals "[#__GRP__]" (case-insensitive), else the first
					// measure dimension. Otherwise it takes the first entry of cube.Dimensions.
					if(rowAxisDimension != null)
					{
						dimension = rowAxisDimension;
					}
					else if (view.isAleaAccessCube) 
					{
						dimEnum = mDimEnum;
						while(dimEnum.MoveNext()) 
						{
							dimension = (IDimension)dimEnum.Current;
							if (String.Compare(dimension.UniqueName, "[#__GRP__]", true) == 0) 
							{
								rowAxisDimension = dimension;
								break;
							}
						}
						if (rowAxisDimension == null) 
						{
							dimEnum = mMeasureDimEnum;
							dimEnum.MoveNext();
							dimension = rowAxisDimension = (IDimension)dimEnum.Current;
						}
					}
					else if(rowAxisDimension == null)
					{
						dimEnum = mDimEnum;
						dimEnum.MoveNext();
						dimension = rowAxisDimension = (IDimension)dimEnum.Current;
					}
					hierarchy = rowAxisHierarchy;
				}

				// Set dimension, hierarchy, and level			
				serverList.DimensionUName = dimension.UniqueName;

				// A supplied hierarchy is used as is. Otherwise the search tries the hierarchy
				// matching the dimension's DefaultHierarchyUniqueName, then the first hierarchy.
				// UName joins the dimension and hierarchy unique names with a dot, or is the
				// dimension name alone when hierarchy is still null.
				if(hierarchy != null)
				{
					serverList.HierarchyUName = hierarchy.UniqueName;
					serverList.UName = serverList.DimensionUName + '.' + hierarchy.UniqueName;
					serverList.Name = hierarchy.Caption;
				}
				else
				{
					// Search for dimension default hierarchy 
					if (dimension.DefaultHierarchyUniqueName != null) 
					{
						foreach(IHierarchy h in dimension.Hierarchies) 
						{
							if (h.UniqueName == dimension.DefaultHierarchyUniqueName) 
							{
								hierarchy = h;
								break;
							}
						}
					}
					
					// Not found the dimension default hierarchy => get the first
					if(hierarchy == null)
					{
						IEnumerator hierarchyEnum = dimension.Hierarchies.GetEnumerator();
						hierarchyEnum.MoveNext();
						hierarchy = (IHierarchy)hierarchyEnum.Current;
					}
					
					if(hierarchy != null)
					{
						serverList.HierarchyUName = hierarchy.UniqueName;
						serverList.UName = serverList.DimensionUName + '.' + serverList.HierarchyUName;
						serverList.Name = hierarchy.Caption;
					}
					else
					{
						serverList.UName = serverList.DimensionUName;
						serverList.Name = dimension.Caption;
					}
				}

				// Save hierarchy to be used in the slicer

				// Add the new drilled list having no drilled members
				if(axisOrder == 1)
				{
					// The resolved hierarchy is written back into the parameter so the slicer pass
					// can skip hierarchies already placed on an axis.
					columnAxisHierarchy = hierarchy;
				}
				else
				{
					rowAxisHierarchy = hierarchy;

				}
				
				// Each axis gets one drilled list with no drilled members, wrapping the server
				// list built above.
				DrilledList drilledList = new DrilledList();
				drilledList.ServerList = serverList;
				axis.DrilledLists.Add(drilledList);
				
				// Create default axis filter
				axis.AxisFilter = new AxisFilter();

			}

			// Cleanup 
			if(iAddUnusedHierarchiesToSlicer == 0 || iAddUnusedHierarchiesToSlicer == 1 || view.isAleaAccessCube)
			{
                // Allows one switch from measure dimensions to cube.Dimensions. When the measure
                // dimensions run out the enumerator is replaced and bContinue cleared, and the
                // next exhaustion ends the loop. Measure dimensions are therefore visited first,
                // then regular ones. If the cube has no measure dimensions, the whole pass is
                // skipped and no slicers are added.
                Boolean bContinue = true;
				mMeasureDimEnum = cube.MeasureDimensions.GetEnumerator();
				if (mMeasureDimEnum.MoveNext()) 
				{
					while (true) 
					{
						dimension = (IDimension)mMeasureDimEnum.Current;
						// On an Alea cube the dimension "[DefMeDim]" (case-insensitive) never gets
						// slicers.
						if (view.isAleaAccessCube && String.Compare(dimension.UniqueName, "[DefMeDim]", true) == 0) 
						{
						} 
						else if ((iAddUnusedHierarchiesToSlicer!=0) || 
                                       ((dimension.UniqueName != rowAxisDimension.UniqueName) &&
                                       (dimension.UniqueName != columnAxisDimension.UniqueName)) )
                        {
		                    // With mode 0 only dimensions off both axes reach this loop; with any
		                    // other mode every dimension does, and only hierarchies already on an
		                    // axis are skipped.
		                    foreach (IHierarchy dimensionHierarchy in dimension.Hierarchies) 
		                    {
                                IHierarchy h = dimensionHierarchy;
                                if (h != null && (
                                               (h.UniqueName != rowAxisHierarchy.UniqueName) && 
                                               (h.UniqueName != columnAxisHierarchy.UniqueName) ))
                                {
                                    // exam default hierarchy for this dim
                                    if(iAddUnusedHierarchiesToSlicer==0)
                                    {
                                        // Search for dimension default hierarchy 
                                        IHierarchy defaultHierarchy = null;
                                        // Mode 0 puts the slicer on the dimension's default
                                        // hierarchy when one is found, instead of the first
                                        // non-axis hierarchy.
                                        if (dimension.DefaultHierarchyUniqueName != null) 
                                        {
                                            foreach(IHierarchy h1 in dimension.Hierarchies) 
                                            {
                                                if (h1.UniqueName == dimension.DefaultHierarchyUniqueName) 
                                                {
                                                    defaultHierarchy = h1;
                                                    break;
                                                }
                                            }
                                        }

                                        if(defaultHierarchy != null)
                                            h = defaultHierarchy;
                                    }
                                    // create a slicer for this default hierarchy on this dim
                                    ServerListModel serverList = new ServerListModel();

                                    // Set values in the server				
                                    serverList.CubeUName = cube.UniqueName;
                                    serverList.Alias = alias;

                                    // Set dimension, hierarchy, and level			
                                    serverList.DimensionUName = dimension.UniqueName;
                                    serverList.HierarchyUName = h.UniqueName;

                                    // Encapsulate server list in the drilled list
                                    Slicer slicer = new Slicer();
                                    slicer.ServerList = serverList;
                                    ServerListModel selected = slicer.ServerList;
                                    // Uses the same dot-joined UName as the axis server lists, and
                                    // the slicer starts with no selected members.
                                    selected.UName = selected.DimensionUName + '.' + selected.HierarchyUName;
                                    selected.Name = h.Caption;
                                    slicer.SelectedMembers = new MemberArray();

                                    // Add the encapsulated server list to ViewDefinition
                                    view.ViewDefinition.Slicers.Add(slicer);

                                    // Mode 0 stops after one slicer per dimension; other modes go
                                    // on through all of the dimension's hierarchies.
                                    if (iAddUnusedHierarchiesToSlicer == 0)
                                        break;
                                }
                            }
						}
						if (!mMeasureDimEnum.MoveNext()) 
						{
							if (!bContinue) 
							{
								break;
							}
							mMeasureDimEnum = cube.Dimensions.GetEnumerator();
							mMeasureDimEnum.MoveNext();
							bContinue = false;
						}
                    }
                }
            }

			// Exception ranges
			view.ViewDefinition.ExceptionRanges.Enable = false;

			// Formatting
			view.ViewDefinition.Formatting.Type = FormattingType.UseClientFormatting;

			//Presentation
			view.ViewDefinition.Presentation.ResultType = ResultType.Result;

			//Ranking
			view.ViewDefinition.Ranking.Type = RankingType.NoRanking;

			return view;

			
		}

		#endregion

        #region AddUnusedDimsToSlice Methods

		/// <summary>
		/// Adds a slicer for each entry of cube.Dimensions (measure dimensions are not scanned)
		/// whose unique name is not already used by a slicer or an axis drilled list.
		/// StringCollection.Contains compares the names case-sensitively.
		/// </summary>
		public void AddUnusedDimsToSlice(
			ICube cube)
		{
			StringCollection sliceDimensionName = new StringCollection();
			foreach( Slicer slicer in this.ViewDefinition.Slicers)
			{
				sliceDimensionName.Add(slicer.ServerList.DimensionUName.Value);
			}

			foreach (Axis axis in this.ViewDefinition.Axes) 
			{
				foreach (DrilledList drilledList in axis.DrilledLists) 
				{
					sliceDimensionName.Add(drilledList.ServerList.DimensionUName.Value);
				}
			}

			
			foreach (IDimension dim in cube.Dimensions) 
			{
				IHierarchy hierarchy = null;
				// get first Hierarchies
				IEnumerator hierarchyEnum = dim.Hierarchies.GetEnumerator();
				// Dimensions whose first hierarchy is null are skipped. hierarchy is then reset so
				// the search below can tell whether the default was found.
				hierarchyEnum.MoveNext();
				hierarchy = (IHierarchy)hierarchyEnum.Current;

				if (hierarchy != null)
				{
					hierarchy = null;
					// forcing to the default hierarchy
					if (!sliceDimensionName.Contains(dim.UniqueName))

					{
						ServerListModel serverList = new ServerListModel();

						// Set values in the server				
						serverList.CubeUName = cube.UniqueName;
						serverList.Alias = this.ViewDefinition.Alias;

						// Set dimension, hierarchy, and level			
						serverList.DimensionUName = dim.UniqueName;

						// Takes the hierarchy whose unique name matches
						// DefaultHierarchyUniqueName, and falls back to the first hierarchy when
						// none matches.
						foreach(IHierarchy myHierarchy in dim.Hierarchies) 
						{
							if (myHierarchy.UniqueName == dim.DefaultHierarchyUniqueName) 
							{
								hierarchy = myHierarchy;
							}
						}

						if (hierarchy == null)
						{
							hierarchyEnum = dim.Hierarchies.GetEnumerator();
							hierarchyEnum.MoveNext();
							hierarchy = (IHierarchy)hierarchyEnum.Current;
						}

						serverList.HierarchyUName = hierarchy.UniqueName;


						// Encapsulate server list in the drilled list
						Slicer newSlicer = new Slicer();
						newSlicer.ServerList = serverList;
						ServerListModel selected = newSlicer.ServerList;
						selected.UName = selected.DimensionUName + '.' + selected.HierarchyUName;
						selected.Name = hierarchy.Caption;
						// Dimensions added here are not put into sliceDimensionName, so each
						// slicer comes only from the names collected before the loop.
						newSlicer.SelectedMembers= new MemberArray();

						// Add the encapsulated server list to ViewDefinition
						this.ViewDefinition.Slicers.Add(newSlicer);
					}
				}
			}
		}
		#endregion
		
		#region Deserialize Methods
 
		/// <summary>
		/// Deserializes a View object from an XmlReader.
		/// </summary>
		/// <param name="reader">The reader wich contains the View xml.</param>
		/// <returns>The View object.</returns>
		public static View Deserialize(XmlReader reader)
		{
			// Any exception while deserializing, including malformed XML or a root element that is
			// not View, yields null, so callers must check for null.
			View view = null;

			//deserialize
			try 
			{
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(View));
                view = (View)xmlSerializer.Deserialize(reader);
			}
			catch(Exception)
			{
			}


			//return view
			return view;
		}

		//---------------------------------------------------------------
		/// <summary>
		/// Deserializes a View object from an xml string.
		/// </summary>
		/// <param name="viewXml">The xml string wich contains the View xml.</param>
		/// <returns>The View object.</returns>
		public static View Deserialize(string viewXml)
		{
			// The string is parsed as one complete document, and with no resolver any external
			// DTDs or entities it references are not fetched.
			XmlTextReader reader  = new XmlTextReader(viewXml, XmlNodeType.Document, null);
			reader.XmlResolver = null;
			return Deserialize(reader);
		}
		#endregion
		#endregion

		#region Internal methods
		/// <summary>
		/// True when any drilled list on any axis has a drill-down state other than NoDrillDown or
		/// a non-empty DrillPath; every list is checked without stopping early.
		/// </summary>
		internal bool IsThereAnyDrillPathInformation() {
			bool result = false;
			foreach (Axis axis in this.ViewDefinition.Axes) 
			{
				foreach (DrilledList drilledList in axis.DrilledLists) 
				{
					if (drilledList.DrilledDown != DrillDownType.NoDrillDown) 
					{
						result = true;
					}
					if (drilledList.DrillPath.Count != 0) 
					{
						result = true;
					}
				}
			}
			return result;
		}
		#endregion

		#endregion

	}
} // End namespace EltaNor.ViewExecutor.ViewObjectModel
//---------------------------------------------------------------
// End file ...\Logic\ViewDefinition\View.cs
//---------------------------------------------------------------
