/*
 * Turns a wizard-built view definition into a single MDX query and, through Execute, runs that
 * query against an OLAP database. GenerateMDX drives the build in a fixed order. Init resets the
 * per-run state and reads the registry settings. GenerateSlicer builds the WHERE tuple and the
 * aggregate members for slicers with several selections. GenerateAxis runs once for each of the
 * two axes to produce the list named sets and the axis clauses. Optional passes then add
 * exception-range, presentation-type and ranking cell calculations before the SELECT and CELL
 * PROPERTIES text. Nearly all state lives in instance fields that later steps read from earlier
 * ones, so one instance serves one build at a time and the call order matters.
 * GetRidOfInvalidMemberUniqueNamesFromView is separate: it probes every member unique name in a
 * view and removes the ones the cube rejects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using QuaneRa.Executor;
using QuaneRa.Executor.ListToMdx;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.ViewExecutor
{
    /// <summary>
    ///  Class represents transformation from view object model to MDX language 
    /// </summary>
    internal class ViewExecutor : IViewExecutor
    {
        /// <summary>
        /// object model root
        /// </summary>
        private IObjectModelRoot m_root;
        /// <summary>
        /// view defined by wizard
        /// </summary>
        protected View m_view;

        /// <summary>
        /// OLAP database instance
        /// </summary>
        protected IOlapDatabase m_dataBase;

        /// <summary>
        /// info if dimensions of rows axis have values that are not sent to components on the server level (as Aggregator)
        /// </summary>
        protected bool m_hasCalculationsOnRows = false;
        /// <summary>
        /// info if dimensions of columns axis have values that are not sent to components on the server level (as Aggregator)
        /// </summary>
        protected bool m_hasCalculationsOnColumns = false;


        /// <summary>
        /// NamedSets used in query (columns, rows, slicers) without artificial ones for ranking
        /// </summary>
        protected ArrayList m_sNamedSets;

        /// <summary>
        /// Named Sets used for subtotals only
        /// </summary>
        protected ArrayList m_sAxisNamedSets;

        /// <summary>
        /// transformator object that will be used to get MDX set values from drill list
        /// </summary>
        protected IListTransformer m_listTrafo;

        /// <summary>
        /// transformed rows definitions
        /// </summary>
        protected string m_sRows;

        /// <summary>
        /// transformed columns definitions
        /// </summary>
        protected string m_sColumns;

        /// <summary>
        /// transformed slicers definitions
        /// </summary>
        protected string m_sSlicer;

        /// <summary>
        /// resulting MDX query
        /// </summary>
        protected string m_sResultMDX;

        /// <summary>
        /// Cell properties section of the query
        /// </summary>
        protected string m_sCellProperties;

        /// <summary>
        /// MDX code for Exception Ranges
        /// </summary>
        protected string m_sExceptionRanges;

        /// <summary>
        /// array of maximums from subtotals
        /// </summary>
        protected StringBuilder m_sSubTotalMaxs;

        /// <summary>
        /// array of minimums from subtotals
        /// </summary>
        protected StringBuilder m_sSubTotalMins;

        /// <summary>
        /// Subotatals section of the query
        /// </summary>
        protected StringBuilder m_sSubTotals;

        /// <summary>
        /// NamedSets for slicers
        /// </summary>
        protected StringBuilder m_sSlicerNamedSets;

        /// <summary>
        /// Representation MDX code for ranking
        /// </summary>
        protected string m_sRanking;

        /// <summary>
        /// Definition of strippedCalculatedMembers used for ranking
        /// </summary>
        protected string m_sStrippedMembers;

        /// <summary>
        /// Definition of strippedCalculatedMembers for columns
        /// </summary>
        protected string m_sStrippedColumnMembers;

        /// <summary>
        /// Definition of strippedCalculatedMembers for rows
        /// </summary>
        protected string m_sStrippedRowMembers;

        /// <summary>
        /// flag specifying whether subtotals calculated members were alredy created
        /// </summary>
        protected bool m_bSubTotalsCreated;

        /// <summary>
        /// MDX code for presentation cells out of ranking and exception ranges
        /// </summary>
        protected string m_sPresentationRest;

        /// <summary>
        /// columns of additional calculated members for RSI
        /// </summary>
        protected string m_sColumnsForRSI;

        /// <summary>
        /// subtotals of columns or rows dimensions
        /// </summary>
        protected ArrayList m_alSubTotalsSum;

        /// <summary>
        /// subtotals of columns or rows dimensions MDX code
        /// </summary>
        protected StringBuilder m_sSumSubTotals;

        /// <summary>
        /// Presentation types MDX code
        /// </summary>
        protected StringBuilder m_sPresentation;

        /// <summary>
        /// dimensions properties MDX code
        /// </summary>
        protected ArrayList m_alDimPropColumns;

        /// <summary>
        /// dimensions properties MDX code
        /// </summary>
        protected ArrayList m_alDimPropRows;

        /// <summary>
        /// colums axis index
        /// </summary>
        private int m_columns;

        /// <summary>
        /// rows axis index
        /// </summary>
        private int m_rows;

        /// <summary>
        /// Row Axis Definition
        /// </summary>
        protected StringBuilder m_sRowsAxisDefinition;

        /// <summary>
        /// Column Axis Definition
        /// </summary>
        protected StringBuilder m_sColumnsAxisDefinition;

        /// <summary>
        /// flag specifying if format_string cell properties should be added regardless used client formatting type
        /// </summary>
        protected bool m_fForceFormatStringUsage;

        /// <summary>
        /// This one is used for generation of exceptions and presentation type for dimensions and in the same time for  StripCalculatedMembers definitions
        /// </summary>
        protected StringBuilder m_sAxisContentForStrippedMembers;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="root">TORVODEX object model root</param>
        public ViewExecutor(IObjectModelRoot root)
        {
            // The root stays for the executor's whole lifetime; Init uses it to create the
            // list-executor factory, and ReadRegistrySettings uses it to build the registry path.
            m_root = root;
            // Init resets the flag and the counter again at the start of every build, so these
            // assignments only define the state before the first build.
            m_bSubTotalsCreated = false;
            m_isubTotalFunctionCounter = 0;
        }

        /// <summary>
        /// Row Axis defintion
        /// </summary>
        public string RowAxisDefinition 
        {
            get
            {
                // The builder exists only after Init has run once; until then the getter logs an
                // info message and returns an empty string rather than throwing. Once built, the
                // text holds the helper list sets of the rows axis followed by its axis clause.
                if (m_sRowsAxisDefinition != null)
                    return m_sRowsAxisDefinition.ToString();

                LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor.RowAxisDefinition is empty");
                return "";
            }
        }

        /// <summary>
        /// Column Axis defintion
        /// </summary>
        public string ColumnAxisDefiniton 
        {
            get
            {
                // Same rule as the row getter: empty string and a log entry before the first
                // build, otherwise the columns helper sets followed by the columns axis clause.
                if (m_sColumnsAxisDefinition != null)
                    return m_sColumnsAxisDefinition.ToString();

                LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor.ColumnAxisDefinition is empty");
                return "";
            }
        }

        #region IViewExecutor Members

        /// <summary>
        /// counter needed to have unique names for temporary MDX functions such as aggregation function calculations
        /// </summary>
        private int m_isubTotalFunctionCounter;

        /// <summary>
        /// flag that defines if executor creates query with or without aggregators
        /// </summary>
        private bool _withAggregations = false;

        /// <summary>
        /// flag set to true if there is more than one selection on slicer in whole view definition
        /// </summary>
        private bool m_multipleSelectionOnSlicers = false;

        /// <summary>
        /// Set to true if null-supression is based on facttable, 
        /// otherwise false 
        /// </summary>
        private bool _bNullSuppresionBasedOnFactTable = false;

        /// <summary>
        /// From registry - can be "Aggregate" or "Sum".
        /// </summary>
        private string _sAggregationMethod;

        /// <summary>
        /// Executes the specified view with the statistical overview defined by the aggregator property and parameter withAggregations
        /// </summary>
        /// <param name="view">view</param>
        /// <param name="database">database</param>
        /// <param name="withAggregations">flag that defines if executor creates query with or without aggregators</param>
        /// <param name="hasCalculationsOnRows">info if dimensions of rows axis have values that are not sent to components on the server level (as Aggregator)</param>
        /// <param name="hasCalculationsOnColumns">info if dimensions of columns axis have values that are not sent to components on the server level (as Aggregator)</param>
        /// <returns></returns>
        public IDataSet Execute(View view, IOlapDatabase database, bool withAggregations, bool hasCalculationsOnRows, bool hasCalculationsOnColumns)
        {
            // The aggregation flag is read by AddDimensionProperties during the axis build to add
            // the extra member properties that aggregators need; Transform sets the view and
            // database fields again itself.
            m_dataBase = database;
            m_view = view;
            _withAggregations = withAggregations;

            try
            {
                // The whole MDX text is built before ExecuteDataSet runs; an exception from either
                // step reaches the caller after the finally block has run.
                IDataSet dataSet = database.ExecuteDataSet(Transform(view, database, hasCalculationsOnRows, hasCalculationsOnColumns));
                return dataSet;
            }
            finally
            {
                // Resetting the flag in finally means a later direct call to Transform or
                // TransformToArray builds without aggregation properties, even when this execution
                // threw.
                _withAggregations = false;
            }
        }



        /// <summary>
        /// Executes the specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="database">The database.</param>
        /// <param name="hasCalculationsOnRows">if set to <c>true</c> [has calculations on rows].</param>
        /// <param name="hasCalculationsOnColumns">if set to <c>true</c> [has calculations on columns].</param>
        /// <returns></returns>
        public string Transform(View view, IOlapDatabase database, bool hasCalculationsOnRows, bool hasCalculationsOnColumns)
        {
            // The calculation flags are kept in fields because ApplyZeroSuppression reads them
            // later, per axis, to decide whether the provider-side zero filter functions may be
            // used.
            m_dataBase = database;
            m_view = view;
            m_hasCalculationsOnRows = hasCalculationsOnRows;
            m_hasCalculationsOnColumns = hasCalculationsOnColumns;
            ArrayList al;
            // Passing true makes the build include the slicer aggregate members and the WHERE
            // clause; TransformToArray passes false instead.
            GenerateMDX(out al, true);

            IEnumerator enumerator = al.GetEnumerator();
            enumerator.Reset();

            // Fragments are joined with no separator, so each fragment must carry its own leading
            // or trailing spaces; the joined text also stays in m_sResultMDX.
            m_sResultMDX = "";
            while (enumerator.MoveNext())
            {
                string s = (string)enumerator.Current;
                m_sResultMDX += s;
            }

            // The full query text is logged at info level before it is returned.
            LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor.Transform : result MDX: {0}", m_sResultMDX);
            return m_sResultMDX;
        }

        /// <summary>
        /// Trasforms the view to array. Used for testing purposes.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="database">The database.</param>
        /// <param name="array">The array.</param>
        public void TransformToArray(View view, IOlapDatabase database, out ArrayList array)
        {
            // The calculation flags are not set here, so values left by an earlier Transform call
            // still steer zero suppression; without slicers the result has no WHERE clause and
            // m_multipleSelectionOnSlicers stays false.
            m_dataBase = database;
            m_view = view;
            GenerateMDX(out array, false);
        }

        /// <summary>
        /// Checks if any of memberUniqueNames inside view definition is invalid, if so, remove those members from view definition and inform user.
        /// </summary>
        /// <param name="view">view definition</param>
        /// <returns>collection with invalid members</returns>
        public StringCollection GetRidOfInvalidMemberUniqueNamesFromView(ref View view, IOlapDatabase database)
        {
            // Each rejected name is added once per occurrence, so a member used twice in the view
            // is reported twice.
            StringCollection responseCollection = new StringCollection();

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, XmlDocument fetches no external DTDs or entities while it loads
            // the serialized view.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(view.Serialize());
            // GetElementsByTagName returns a live list, so matching nodes are only collected here
            // and removed in a second loop; removing them inside this loop would shift the
            // indices.
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("MemberUName");
            List<XmlNode> removeQueue = new List<XmlNode>();

            for (int i = 0; i < nodeList.Count; i++)
            {
                // Each check runs a probe query against the cube through
                // CheckMemberUniqueNameValidity, so this costs one server round trip per
                // MemberUName element.
                if (!CheckMemberUniqueNameValidity(nodeList[i].InnerText, view.ViewDefinition.CubeUName, database))
                {
                    removeQueue.Add(nodeList[i]);
                    responseCollection.Add(nodeList[i].InnerText);
                }
            }

            // do the removal:
            for (int i = 0; i < removeQueue.Count; i++)
            {
                XmlNode child = removeQueue[i];
                XmlNode parent = child.ParentNode;
                // For these wrapper elements the member is the operand of a set function, so the
                // whole wrapper is removed from its own parent; under any other parent only the
                // MemberUName element is dropped. Example: a Children element holding an invalid
                // member disappears entirely instead of staying behind empty.
                switch (parent.Name)
                {
                    case "PeriodsToDate":
                    case "Siblings":
                    case "LastPeriods":
                    case "Descendants":
                    case "Member":
                    case "Children":
                    case "Parent":
                        XmlNode grandPa = parent.ParentNode;
                        grandPa.RemoveChild(parent);
                        break;
                    default:
                        parent.RemoveChild(child);
                        break;
                }
            }

            // The caller's reference is replaced by a new View deserialized from the edited XML;
            // the object passed in is not edited.
            view = View.Deserialize(xmlDoc.OuterXml);
            return responseCollection;
        }

        /// <summary>
        /// Generates MDX
        /// </summary>
        /// <param name="arrayList">ArrayList with resulting MDXS</param>
        /// <param name="bWithSlicers">Query with or without slicers.</param>
        protected void GenerateMDX(out ArrayList arrayList, bool bWithSlicers)
        {
            // Init must run first, because it creates the collections and the list transformer
            // that every later step writes into and it loads the registry settings the axis build
            // reads.
            Init();
            if (bWithSlicers)
            {
                // Slicers come before the axes because GenerateSlicer sets
                // m_multipleSelectionOnSlicers, which ApplyZeroSuppression reads when it chooses
                // the zero filter for Alea.
                GenerateSlicer();
            }
            // After this call m_sNamedSets, m_sAxisNamedSets, m_sColumns, m_sRows and the stripped
            // row and column member sets are filled; the ranking step below depends on the last
            // two.
            GenerateBothAxes();

            arrayList = new ArrayList();
            // WITH is always emitted. The list named sets, subtotal members and formatting
            // calculations collected during the axis build follow it in the order they were added.
            arrayList.Add("WITH ");

            IEnumerator enumerator = m_sNamedSets.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                arrayList.Add((string)enumerator.Current);
            }

            // The axis sets come after the list sets they refer to; within them, GenerateAxis
            // keeps [____Columns] ahead of [____Rows].
            enumerator = m_sAxisNamedSets.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                arrayList.Add((string)enumerator.Current);
            }

            // Aggregate members for slicers exist only when GenerateSlicer ran and found a slicer
            // with more than one selected member.
            if (m_sSlicerNamedSets.Length > 0)
                arrayList.Add(m_sSlicerNamedSets.ToString());


            //don't generate for Instance.XML (e.g. OLE DB for OLAP)
            if (m_dataBase.Descriptor.Provider != ProviderType.Alea && m_view.ViewDefinition.ExceptionRanges.Enable && m_view.ViewDefinition.ExceptionRanges.ExceptionRange.Count > 0)
            {
                // Exception ranges are emitted only for providers other than Alea, and only when
                // they are enabled and at least one range exists. Because these cell calculations
                // set colours, format_string and the colour cell properties are then requested in
                // GenerateCellProperties.
                GenerateExceptionRanges();
                arrayList.Add(m_sExceptionRanges);
                m_fForceFormatStringUsage = true;
            }

            // Every result type except the plain Result gets the SubTotalSum_ members and the
            // [_____ScaledValues] calculation, which moves cell values to percentages at pass
            // 1002.
            if (m_view.ViewDefinition.Presentation.ResultType != ResultType.Result)
            {
                GeneratePresentationType();
                arrayList.Add(m_sSumSubTotals.ToString());
                arrayList.Add(m_sPresentation.ToString());
                m_fForceFormatStringUsage = true;
            }
            // Ranking needs both a ranking type and a positive count; GenerateRanking reads the
            // stripped row and column member sets that GenerateAxis stored.
            if (m_view.ViewDefinition.Ranking.Type != RankingType.NoRanking && m_view.ViewDefinition.Ranking.Count > 0)
            {
                // GenerateRankingNamedSet appends to m_sRanking, so the field is cleared first to
                // keep calculations from a previous build out of this query.
                m_sRanking = "";
                GenerateRanking();
                // The stripped-member sets and the [____Ranking] calculation go in front of the
                // per-rank presentation calculations that test its pass-1004 value.
                arrayList.Add(m_sStrippedMembers);
                arrayList.Add(m_sRanking);
                m_fForceFormatStringUsage = true;
            }
            // The pass-1005 rest calculation is added whenever a ranking type is set or exception
            // ranges are enabled, independent of the ranking count and of the provider check
            // above.
            if (m_view.ViewDefinition.Ranking.Type != RankingType.NoRanking || m_view.ViewDefinition.ExceptionRanges.Enable)
            {
                GeneratePresentationRest();
                arrayList.Add(m_sPresentationRest);
            }

            // m_sSubTotals holds the SubTotalMax_ and SubTotalMin_ members, and it is filled only
            // when an exception range made GenerateSubTotals run.
            if (m_sSubTotals.Length > 0)
            {
                arrayList.Add(m_sSubTotals.ToString());
            }

            // m_sColumns ends with a comma and m_sRows does not, so the columns part has to be
            // added first for the SELECT list to read correctly.
            arrayList.Add("SELECT ");
            arrayList.Add(m_sColumns);
            arrayList.Add(m_sRows);

            // The cube unique name is wrapped in brackets exactly as stored; nothing in it is
            // escaped.
            arrayList.Add("FROM  [" + m_view.ViewDefinition.CubeUName + "]");

            if (bWithSlicers)
            {
                // An empty slicer string means no slicer had any selection, so the WHERE clause is
                // left out.
                if (m_sSlicer.Length > 0)
                {
                    arrayList.Add("WHERE " + m_sSlicer);
                }
            }

            // Cell properties are generated last, because exception ranges, presentation types,
            // ranking and subtotal functions may all set m_fForceFormatStringUsage during the
            // earlier steps.
            GenerateCellProperties();
            arrayList.Add(m_sCellProperties);
        }


        /// <summary>
        /// Clears all member variables as it is required by MDX.
        /// </summary>
        protected void Init()
        {


            // Fresh collections are created on every build, so the same executor can be reused
            // without fragments of an earlier view leaking into the next query.
            m_sNamedSets = new ArrayList();
            m_sAxisNamedSets = new ArrayList();

            ListExecutorFactory listExecutorFactory = 
                new ListExecutorFactory(m_root, null);

            // A new transformer is created for each build and shared by every TransformList call;
            // its Set, ListNamedSets, DimensionProperties and LastDynamicSet describe only the
            // list transformed most recently.
            m_listTrafo = listExecutorFactory.GetServerListTransformer(m_dataBase);

            m_sRowsAxisDefinition = new StringBuilder();
            m_sColumnsAxisDefinition = new StringBuilder();

            m_sAxisContentForStrippedMembers = new StringBuilder();

            // Resetting the counter restarts the [____Formatting<function>_<n>] numbering at 1 for
            // each query.
            m_isubTotalFunctionCounter = 0;
            m_bSubTotalsCreated = false;
            m_fForceFormatStringUsage = false;

            // Dynamic mode starts switched on for Analysis Services and for databases reporting
            // IsAlea103; GenerateAxis then narrows it per axis, depending on value filters and
            // value sorts.
            if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices || m_dataBase.Descriptor.IsAlea103)
                m_listTrafo.DynamicMode = true;
            else
                m_listTrafo.DynamicMode = false;

            // m_sSubTotals is created here so that the length check in GenerateMDX works even when
            // no exception range calls GenerateSubTotals.
            m_sSlicerNamedSets = new StringBuilder();
            m_sSubTotals = new StringBuilder();
            m_alSubTotalsSum = new ArrayList();

            // Dimension properties are collected per axis slot, 0 and 1, and deduplicated by
            // AddDimensionProperties.
            m_alDimPropColumns = new ArrayList();
            m_alDimPropRows = new ArrayList();

            // generate Exception ranges ColorTypes
            if (m_view.ViewDefinition.ExceptionRanges.Enable)
            {
                // The colour type is derived, not read: a range is Constant only when both its
                // foreground and its background begin colours equal their end colours, and any
                // difference in either makes it Gradient. The result is written back into the
                // view's ExceptionRange objects.
                foreach (ExceptionRange exceptionRange in m_view.ViewDefinition.ExceptionRanges.ExceptionRange)
                {
                    if (exceptionRange.FColorBegin == exceptionRange.FColorEnd && exceptionRange.BColorBegin == exceptionRange.BColorEnd)
                    {
                        exceptionRange.ColorType = ColorType.Constant;
                    }
                    else
                    {
                        exceptionRange.ColorType = ColorType.Gradient;
                    }
                }
            }

            // -1 marks an axis type that has not been found; if neither of the first two axes is
            // Rows or Columns, GenerateAxis later throws its wrong-axis-index exception.
            m_columns = m_rows = -1;
            // get indices of both axes with  some sanity check 
            {
                // Only the first two entries of Axes are inspected, so the view must have at least
                // two axes or this indexing throws.
                for (int index = 0; index < 2; index++)
                {
                    Axis axis = ((Axis)m_view.ViewDefinition.Axes[index]);
                    if (axis.AxisType == AxisType.Rows)
                        m_rows = index;
                    else if (axis.AxisType == AxisType.Columns)
                        m_columns = index;
                }
                // GenerateSlicer sets this flag again when it runs after Init.
                // ReadRegistrySettings, called next, reloads the null-suppression and
                // aggregation-method settings; it reads the provider type, so m_dataBase must
                // already be set.
                m_multipleSelectionOnSlicers = false;

                //JIRA GNV-245
                ReadRegistrySettings();
            }
        }

        /// <summary>
        /// Generates MDXs for all axes.
        /// </summary>
        protected void GenerateBothAxes()
        {
            //first iteration (rows)
            GenerateAxis(0);
            //second iteration (columns)
            GenerateAxis(1);
        }

        /// <summary>
        /// Generates MDX for the selected axe.
        /// </summary>
        /// <param name="index">number of the axe</param>
        protected void GenerateAxis(int index)
        {
            //Get values from the registry
            StringBuilder regBuilder = new StringBuilder(m_root.ApplicationInfo.RegistryRoot + m_root.ApplicationInfo.ShortVersion);
            regBuilder.Append("\\axlc\\General");
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regBuilder.ToString());

            // index is the position in Axes, not the axis type; whether this is the rows or the
            // columns axis is decided by comparing it with m_rows and m_columns.
            Axis axis = (Axis)m_view.ViewDefinition.Axes[index];
            AxisFilter filters = axis.AxisFilter;

            StringBuilder selectionAxis = new StringBuilder();
            //helper array list for axis declarations made by subtotals
            ArrayList axisDefinitions = new ArrayList();
            //helper array list for axis declarations names of drilled lists
            ArrayList drilledList = new ArrayList();
            //Generate Axis selection statement;

            #region other axis Generate Axis selection statement
            Axis otherAxis = (Axis)m_view.ViewDefinition.Axes[(index == 0) ? 1 : 0];
            // The other axis's set expression is needed on this axis for NonEmpty,
            // NonEmptyCrossjoin, zero suppression and Count subtotals.
            AxisFilter otherAxisFilters = otherAxis.AxisFilter;

            StringBuilder nameSets = new StringBuilder();
            string sNonEmpty = "";

            // When rows are built, the other set is simply the [____Columns] named set. When
            // columns are built, it is [____Rows] if the rows axis has neither null nor zero
            // suppression; otherwise it is made from the NamedSetName values stored on the rows
            // axis's drilled lists.
            if (index == m_rows)
            {
                nameSets.Append("[____Columns]");
            }
            else
            {
                if (!otherAxisFilters.NullSuppression && !otherAxisFilters.ZeroSuppression)
                {
                    nameSets.Append("[____Rows]");
                }
                else if (otherAxis.DrilledLists.Count == 1)
                {
                    // With one list on the other axis, that list's named set is used directly.
                    nameSets.Append(((DrilledList)otherAxis.DrilledLists[0]).NamedSetName);
                }
                else if (otherAxis.DrilledLists.Count > 1)
                {
                    string sRightBrackets = "";
                    // Lists are nested from the last one inward. Example with lists A, B and C:
                    // i=2 appends 'Crossjoin(C,', i=1 appends 'Crossjoin(B,', then A and two
                    // closing brackets give Crossjoin(C,Crossjoin(B,A)).
                    for (int i = otherAxis.DrilledLists.Count - 1; i > 0; i--)
                    {
                        nameSets.Append("Crossjoin(");
                        nameSets.Append(((DrilledList)otherAxis.DrilledLists[i]).NamedSetName);
                        nameSets.Append(",");
                        sRightBrackets += ")";
                    }
                    nameSets.Append(((DrilledList)otherAxis.DrilledLists[0]).NamedSetName);
                    nameSets.Append(sRightBrackets);
                }
            }
            string otherAxisSet = nameSets.ToString();
            #endregion


            IEnumerator enumer;
            DrilledList dl;
            // The dynamic flag lives on the shared transformer and carries over from the previous
            // axis. This block runs only if the flag is still on; it switches it off and turns it
            // back on only when the axis has more than one list and one of them has a value-based
            // filter or sort. With one list or none it stays off, and the next axis then skips
            // this test.
            if (m_listTrafo.DynamicMode)
            {
                //in case of dynamic mode only last dats node is valid
                m_listTrafo.DynamicMode = false;
                if (axis.DrilledLists.Count > 1)
                {
                    enumer = axis.DrilledLists.GetEnumerator();
                    enumer.MoveNext();
                    dl = null;
                    do
                    {
                        dl = (DrilledList)enumer.Current;

                        // Lists without a simple set are skipped. The filter test comes first; if
                        // it finds no value filter, the sort test can still switch dynamic mode
                        // on. The first list that turns it on ends the scan.
                        if (dl.ServerList.SimpleSet != null)
                        {
                            if (dl.ServerList.SimpleSet.ComplexFilter != null)
                            {
                                m_listTrafo.DynamicMode = dl.ServerList.SimpleSet.ComplexFilter.ContainsValueFilter();
                                if (m_listTrafo.DynamicMode)
                                    // for DAta Stream dsi lists contain other elements than last one, so 
                                    // for loop as it took place in Pre-4 releases would have incorrect behavior
                                    break;
                            }
                            Sorting sorting = dl.ServerList.SimpleSet.Sorting;
                            if (sorting != null)
                            {
                                m_listTrafo.DynamicMode = sorting.ContainsValueSort();
                                if (m_listTrafo.DynamicMode)
                                    break;
                            }

                        }
                    }
                    while (enumer.MoveNext());

                }
            }

            // stripCalculatedMeasures mirrors selectionAxis but wraps each list set in
            // StripCalculatedMembers; the finished text is passed to ApplyZeroSuppression.
            StringBuilder stripCalculatedMeasures = new StringBuilder();
            if (axis.DrilledLists.Count == 1)
            {
                // A single list on this axis: it is transformed, its set name is stored on the
                // list, and GenerateSubTotalsFunctions may define a '_Complete' union set that
                // then replaces NamedSetName.
                dl = (DrilledList)axis.DrilledLists[0];
                TransformList(dl); 
                dl.NamedSetName = m_listTrafo.Set;
                drilledList.Add(m_listTrafo.Set);

                // With generateSet true, the subtotal members are unioned into their own named set
                // instead of being returned, so the return value is not needed here.
                GenerateSubTotalsFunctions(dl, filters.ZeroSuppression, filters.NullSuppression, otherAxisSet, true);
                // this one is used for generation of exceptions and presentation type for dimensions and in the same time for  StripCalculatedMembers definitions
                m_sAxisContentForStrippedMembers.Append(m_listTrafo.Set);

                // ListNamedSets are the helper set definitions produced by the last Transform;
                // they go into the axis definition text and, at the end of this method, into
                // m_sNamedSets.
                enumer = m_listTrafo.ListNamedSets.GetEnumerator();
                enumer.Reset();
                while (enumer.MoveNext())
                {
                    axisDefinitions.Add((string)enumer.Current);
                }

                // Example: named set [S] with no options gives ' {[S]} '; with VisualTotals it
                // becomes '{VisualTotals(  {[S]} )}'.
                selectionAxis.Append(" {");
                selectionAxis.Append(dl.NamedSetName);
                selectionAxis.Append("} ");

                stripCalculatedMeasures.Append(" {StripCalculatedMembers(");
                stripCalculatedMeasures.Append(dl.NamedSetName);
                stripCalculatedMeasures.Append(")} ");
                //Visual totals should be used also for condition which results to display "Non empty", because this condition is rather the same as NonEmpty command 
                if (m_view.ViewDefinition.Presentation.VisualTotals)
                {
                    selectionAxis.Insert(0, "{VisualTotals( ");
                    selectionAxis.Append(")}");
                    stripCalculatedMeasures.Insert(0, "{VisualTotals( ");
                    stripCalculatedMeasures.Append(")}");
                }

                // null suppresion
                if (filters.NullSuppression || filters.ZeroSuppression)
                {
                    // Nonempty command for main axis
                    if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                    {
                        // On Analysis Services compatible with AS2005 the set becomes
                        // NonEmpty(set,otherAxisSet), so the server drops members that are empty
                        // against the other axis. Other providers get the ' Non Empty' keyword in
                        // front of the axis clause instead, which zero suppression may remove
                        // later.
                        selectionAxis.Insert(0, "NonEmpty(");
                        if (otherAxisSet != null)
                        {
                            selectionAxis.Append(",");
                            selectionAxis.Append(otherAxisSet);
                        }
                        selectionAxis.Append(")");
                    }
                    else
                    {
                        sNonEmpty = " Non Empty";
                    }
                }
                // Properties are recorded right after the transform, so
                // m_listTrafo.DimensionProperties still belongs to this list.
                AddDimensionProperties(dl, index);
            }
            // MORE THAN ONE LIST
            else if (axis.DrilledLists.Count > 1)
            {
                enumer = axis.DrilledLists.GetEnumerator();
                // crossjoin for each two lists
                if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && axis.DrilledLists.Count >= 4 && !m_listTrafo.DynamicMode)
                {
                    // Four or more lists on Analysis Services outside dynamic mode: every list is
                    // transformed first and its display expression collected in sets; the
                    // crossjoin is then split into two halves, each a left-nested chain.
                    List<string> sets = new List<string>(axis.DrilledLists.Count);

                    while (enumer.MoveNext())
                    {
                        DrilledList dl1 = (DrilledList)enumer.Current;
                        TransformList(dl1);
                        dl1.NamedSetName = m_listTrafo.Set;
                        drilledList.Add(m_listTrafo.Set);
                        // With generateSet false, the subtotal members come back as a braced set
                        // literal and are unioned with the list set below instead of getting a
                        // _Complete set.
                        string generatedSet = GenerateSubTotalsFunctions(dl1, filters.ZeroSuppression, filters.NullSuppression, otherAxisSet, false);

                        // this one is used for generation of exceptions and presentation type for dimensions and in the same time for  StripCalculatedMembers definitions
                        m_sAxisContentForStrippedMembers.Insert(0, "Crossjoin({");
                        // Each list wraps the accumulated text as Crossjoin({previous}, {set});
                        // for lists A and then B, starting from empty, this gives
                        // Crossjoin({Crossjoin({}, {A})}, {B}).
                        m_sAxisContentForStrippedMembers.Append("}, {");
                        m_sAxisContentForStrippedMembers.Append(m_listTrafo.Set);
                        m_sAxisContentForStrippedMembers.Append("})");

                        // The text kept per list is the list set, or the list set united with the
                        // subtotal literal, or, whenever VisualTotals is on, {VisualTotals(list
                        // set)} with no subtotals in it.
                        string tmpStr = dl1.NamedSetName;
                        if (generatedSet == null)
                            tmpStr = dl1.NamedSetName;
                        else
                            tmpStr = "Union(" + dl1.NamedSetName + "," + generatedSet + ")";

                        if (m_view.ViewDefinition.Presentation.VisualTotals)
                            tmpStr = "{VisualTotals(" + dl1.NamedSetName + ")}";

                        sets.Add(tmpStr);

                        IEnumerator setsEnumer = m_listTrafo.ListNamedSets.GetEnumerator();
                        setsEnumer.Reset();
                        while (setsEnumer.MoveNext())
                        {
                            axisDefinitions.Add((string)setsEnumer.Current);
                        }
                        AddDimensionProperties(dl1, index);
                    }
                    // crossjoin for each two lists in resulting set
                    int halfIt = sets.Count / 2;
                    // halfIt splits the lists in two. With 5 sets, m1 is Crossjoin(s0,s1) and m3
                    // is Crossjoin(Crossjoin(s2,s3),s4); with 6 sets, m1 is
                    // Crossjoin(Crossjoin(s0,s1),s2) and m3 is built the same way over s3 to s5.
                    // Since there are at least 4 sets here, each half has at least two sets and
                    // every set is used once. buidler2 and builder12 build the same chains with
                    // each set wrapped in StripCalculatedMembers.
                    StringBuilder buidler = new StringBuilder();
                    StringBuilder buidler2 = new StringBuilder();
                    buidler.Append("Crossjoin(");
                    buidler.Append(sets[0]);
                    buidler.Append(",");
                    buidler.Append(sets[1]);
                    buidler.Append(")");
                    buidler2.Append("Crossjoin(StripCalculatedMembers(");
                    buidler2.Append(sets[0]);
                    buidler2.Append("),StripCalculatedMembers(");
                    buidler2.Append(sets[1]);
                    buidler2.Append("))");
                    // Each further set of the first half becomes the right operand of a new outer
                    // Crossjoin.
                    for (int t = 2; t < halfIt; t++)
                    {
                        buidler.Insert(0, "Crossjoin(");
                        buidler.Append(",");
                        buidler.Append(sets[t]);
                        buidler.Append(")");
                        buidler2.Insert(0, "Crossjoin(");
                        buidler2.Append(",StripCalculatedMembers(");
                        buidler2.Append(sets[t]);
                        buidler2.Append("))");
                    }

                    // w is the size of the second half, which receives the extra set when the
                    // count is odd, as in the 5-set example.
                    int w = sets.Count - halfIt;
                    StringBuilder builder1 = new StringBuilder();
                    StringBuilder builder12 = new StringBuilder();
                    builder1.Append("Crossjoin(");
                    builder1.Append(sets[halfIt]);
                    builder1.Append(",");
                    builder1.Append(sets[halfIt + 1]);
                    builder1.Append(")");

                    builder12.Append("Crossjoin(StripCalculatedMembers(");
                    builder12.Append(sets[halfIt]);
                    builder12.Append("),StripCalculatedMembers(");
                    builder12.Append(sets[halfIt + 1]);
                    builder12.Append("))");

                    for (int t = 2; t < w; t++)
                    {
                        builder1.Insert(0, "Crossjoin(");
                        builder1.Append(",");
                        builder1.Append(sets[halfIt + t]);
                        builder1.Append(")");

                        builder12.Insert(0, "Crossjoin(");
                        builder12.Append(",StripCalculatedMembers(");
                        builder12.Append(sets[halfIt + t]);
                        builder12.Append("))");
                    }

                    string m1 = buidler.ToString();
                    string m2 = buidler2.ToString();
                    string m3 = builder1.ToString();
                    string m4 = builder12.ToString();

                    if (filters.NullSuppression || filters.ZeroSuppression)
                    {
                        // Without fact-table based suppression, servers compatible with AS2005 get
                        // a nested NonEmpty, shaped
                        // NonEmpty(Crossjoin(NonEmpty(m1,Crossjoin(m3,other)),m3),other). The
                        // first half is reduced to members that are non-empty against the second
                        // half crossed with the other axis, and the final crossjoin is filtered
                        // again against the other axis.
                        if (!_bNullSuppresionBasedOnFactTable)
                        {
                            // Nonempty command for main axis
                            if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                            {
                                selectionAxis.Append("NonEmpty(Crossjoin(NonEmpty(");
                                selectionAxis.Append(m1);
                                selectionAxis.Append(",Crossjoin(");
                                selectionAxis.Append(m3);
                                selectionAxis.Append(",");
                                selectionAxis.Append(otherAxisSet);
                                selectionAxis.Append(")),");
                                selectionAxis.Append(m3);
                                selectionAxis.Append("),");
                                selectionAxis.Append(otherAxisSet);
                                selectionAxis.Append(")");
                            }
                            else
                            {
                                // Other providers get a plain crossjoin of both halves and depend
                                // on the ' Non Empty' keyword; only this path and the unsuppressed
                                // path fill the stripped expression.
                                selectionAxis.Append("Crossjoin(");
                                selectionAxis.Append(m1);
                                selectionAxis.Append(",");
                                selectionAxis.Append(m3);
                                selectionAxis.Append(")");
                                stripCalculatedMeasures.Append("Crossjoin(");
                                stripCalculatedMeasures.Append(m2);
                                stripCalculatedMeasures.Append(",");
                                stripCalculatedMeasures.Append(m4);
                                stripCalculatedMeasures.Append(")");
                                sNonEmpty = " Non Empty";
                            }
                        }
                        else
                        {
                            // Fact-table based suppression uses NonEmptyCrossjoin over both halves
                            // and the other axis; the final 2 tells NonEmptyCrossjoin to return
                            // only the first two sets, so the other axis acts purely as the
                            // filter.
                            selectionAxis.Append("NonEmptyCrossjoin(");
                            selectionAxis.Append(m1);
                            selectionAxis.Append(",");
                            selectionAxis.Append(m3);
                            selectionAxis.Append(",");
                            selectionAxis.Append(otherAxisSet);
                            selectionAxis.Append(",2)");
                        }
                    }
                    else
                    {
                        // No suppression at all: a plain crossjoin of the two halves, plus its
                        // stripped counterpart.
                        selectionAxis.Append("Crossjoin(");
                        selectionAxis.Append(m1);
                        selectionAxis.Append(",");
                        selectionAxis.Append(m3);
                        selectionAxis.Append(")");
                        stripCalculatedMeasures.Append("Crossjoin(");
                        stripCalculatedMeasures.Append(m2);
                        stripCalculatedMeasures.Append(",");
                        stripCalculatedMeasures.Append(m4);
                        stripCalculatedMeasures.Append(")");
                    }
                }
                else
                {
                    // Fewer than four lists, another provider, or dynamic mode: the first list is
                    // handled on its own here, and each further list is combined with it in the
                    // loop below.
                    enumer.MoveNext();
                    dl = (DrilledList)enumer.Current;
                    TransformList(dl);
                    dl.NamedSetName = m_listTrafo.Set;
                    drilledList.Add(m_listTrafo.Set);
                    string generatedSet = GenerateSubTotalsFunctions(dl, filters.ZeroSuppression, filters.NullSuppression, otherAxisSet, false);

                    // this one is used for generation of exceptions and presentation type for dimensions and in the same time for  StripCalculatedMembers definitions
                    m_sAxisContentForStrippedMembers.Append(m_listTrafo.Set);

                    IEnumerator setsEnumer = m_listTrafo.ListNamedSets.GetEnumerator();
                    setsEnumer.Reset();
                    while (setsEnumer.MoveNext())
                    {
                        axisDefinitions.Add((string)setsEnumer.Current);
                    }

                    // The first list's hierarchy name is kept for the Generate form, where the
                    // next list is crossed with this hierarchy's CurrentMember.
                    string hierarchyUName = (string)dl.ServerList.HierarchyUName;
                    if (generatedSet == null)
                    {
                        // In dynamic mode the transformer's LastDynamicSet expression is used
                        // instead of the named set, and no stripped expression is built.
                        if (m_listTrafo.DynamicMode)
                            selectionAxis.Append(m_listTrafo.LastDynamicSet);
                        else
                        {
                            selectionAxis.Append(dl.NamedSetName);
                            stripCalculatedMeasures.Append("StripCalculatedMembers(");
                            stripCalculatedMeasures.Append(dl.NamedSetName);
                            stripCalculatedMeasures.Append(")");
                        }
                    }
                    else
                    {
                        if (m_listTrafo.DynamicMode)
                        {
                            selectionAxis.Append("Union(");
                            selectionAxis.Append(m_listTrafo.LastDynamicSet);
                            selectionAxis.Append(",");
                            selectionAxis.Append(generatedSet);
                            selectionAxis.Append(")");
                        }
                        else
                        {
                            selectionAxis.Append("Union(");
                            selectionAxis.Append(dl.NamedSetName);
                            selectionAxis.Append(",");
                            selectionAxis.Append(generatedSet);
                            selectionAxis.Append(")");

                            stripCalculatedMeasures.Append("StripCalculatedMembers(Union(");
                            stripCalculatedMeasures.Append(dl.NamedSetName);
                            stripCalculatedMeasures.Append(",");
                            stripCalculatedMeasures.Append(generatedSet);
                            stripCalculatedMeasures.Append("))");
                        }

                    }
                    // VisualTotals wraps the whole expression of the first list, subtotal union
                    // included.
                    if (m_view.ViewDefinition.Presentation.VisualTotals)
                    {
                        selectionAxis.Insert(0, "{VisualTotals(");
                        selectionAxis.Append(")}");
                        stripCalculatedMeasures.Insert(0, "{VisualTotals(");
                        stripCalculatedMeasures.Append(")}");
                    }

                    AddDimensionProperties(dl, index);

                    // dlnn holds the expression built so far for the first list. In dynamic mode
                    // it becomes the outer set of the first Generate call, so selectionAxis is
                    // emptied and rebuilt from scratch.
                    string dlnn = selectionAxis.ToString();

                    // addBrackets collects the closing text for every Generate and NonEmpty opened
                    // in dynamic mode; it is appended once at the end, after the innermost set.
                    string addBrackets = "";

                    if (m_listTrafo.DynamicMode)
                    {
                        selectionAxis.Clear();
                    }

                    // i counts down once per remaining list, so counter == i picks the one list
                    // that gets the suppression wrapper. Example with 3 lists: the loop sees i=2
                    // and then i=1, and counter 1 matches the last list; in dynamic mode counter
                    // is 2, so the second list matches instead.
                    int i = axis.DrilledLists.Count;
                    int counter = 1;
                    if (m_listTrafo.DynamicMode)
                        counter = i - 1;
                    // sbGenerateFilter is the tail used by NonEmptyCrossjoin in fact-table mode:
                    // ', ' followed by every other-axis list named set and a count of 2. Example
                    // with other-axis sets [A] and [B]: ', [A],[B],2'.
                    StringBuilder sbGenerateFilter = new StringBuilder();
                    sbGenerateFilter.Append(", ");
                    if (_bNullSuppresionBasedOnFactTable)
                    {
                        for(int j = 0; j<otherAxis.DrilledLists.Count; j++)
                        {
                            sbGenerateFilter.Append(((DrilledList)otherAxis.DrilledLists[j]).NamedSetName);
                            sbGenerateFilter.Append(",");
                        }
                        sbGenerateFilter.Append("2");
                    }
                    while (enumer.MoveNext())
                    {
                        i--;
                        dl = (DrilledList)enumer.Current;
                        TransformList(dl);
                        dl.NamedSetName = m_listTrafo.Set;
                        drilledList.Add(m_listTrafo.Set);
                        // Each further list is transformed and may get a subtotal literal, just
                        // like the first list.
                        generatedSet = GenerateSubTotalsFunctions(dl, filters.ZeroSuppression, filters.NullSuppression, otherAxisSet, false);

                        // this one is used for generation of exceptions and presentation type for dimensions and in the same time for  StripCalculatedMembers definitions
                        m_sAxisContentForStrippedMembers.Insert(0, "Crossjoin({");
                        m_sAxisContentForStrippedMembers.Append("}, {");
                        m_sAxisContentForStrippedMembers.Append(m_listTrafo.Set);
                        m_sAxisContentForStrippedMembers.Append("})");


                        // tmpStr is the list's display expression and tmpStrStripped its stripped
                        // counterpart; the branches below choose between the dynamic set, the
                        // named set and a Union with subtotals, and VisualTotals overrides both.
                        string tmpStr = dl.NamedSetName;
                        string tmpStrStripped = "StripCalculatedMembers(" + dl.NamedSetName + ")";

                        if (generatedSet == null)
                        {
                            if (m_listTrafo.DynamicMode)
                            {
                                tmpStr = m_listTrafo.LastDynamicSet;
                            }
                            else
                            {
                                tmpStr = dl.NamedSetName;
                                tmpStrStripped = "StripCalculatedMembers(" + dl.NamedSetName + ")";
                            }

                        }
                        else
                        {
                            if (m_listTrafo.DynamicMode)
                            {
                                tmpStr = "Union(" + m_listTrafo.LastDynamicSet + "," + generatedSet + ")";
                            }
                            else
                            {
                                tmpStr = "Union(" + dl.NamedSetName + "," + generatedSet + ")";
                                tmpStrStripped = "StripCalculatedMembers(Union(" + dl.NamedSetName + "," + generatedSet + "))";
                            }

                        }
                        if (m_view.ViewDefinition.Presentation.VisualTotals)
                        {
                            tmpStr = "{VisualTotals(" + dl.NamedSetName + ")}";
                            tmpStrStripped = "{VisualTotals(StripCalculatedMembers(" + dl.NamedSetName + "))}";
                        }


                        if (filters.NullSuppression || filters.ZeroSuppression)
                        {
                            // Only the list picked by counter gets the NonEmpty, Non Empty or
                            // NonEmptyCrossjoin handling; every other list is joined with a plain
                            // Crossjoin or Generate.
                            if (counter == i)
                            {
                                if (!_bNullSuppresionBasedOnFactTable)
                                {
                                    if (m_listTrafo.DynamicMode)
                                    {
                                        // Nonempty command for main axis
                                        if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                                        {
                                            // In dynamic mode NonEmpty is opened before the
                                            // Generate. Its closing ',other)' goes into
                                            // addBrackets ahead of the Generate's own '))' being
                                            // prepended, so it ends up closing last.
                                            selectionAxis.Append("NonEmpty(");
                                            if (otherAxisSet != null)
                                            {
                                                addBrackets = "," + otherAxisSet + ")" + addBrackets;
                                            }
                                            else
                                            {
                                                addBrackets = ")" + addBrackets;
                                            }
                                        }
                                        else
                                        {
                                            sNonEmpty = " Non Empty";
                                        }

                                        // Generate form: with the first list expression P,
                                        // hierarchy [H] and next list set N, the text becomes
                                        // Generate(P, Crossjoin({([H].CurrentMember)}, {N})), so N
                                        // is evaluated once for each member of P.
                                        selectionAxis.Append("Generate(");
                                        selectionAxis.Append(dlnn);
                                        selectionAxis.Append(", Crossjoin({(");
                                        selectionAxis.Append(hierarchyUName);
                                        selectionAxis.Append(".CurrentMember)}, ");
                                        dlnn = "{" + tmpStr + "}";
                                        addBrackets = "))" + addBrackets;
                                    }
                                    else
                                    {
                                        // Outside dynamic mode, the whole expression so far is
                                        // crossjoined with this list and then wrapped in NonEmpty
                                        // against the other axis on servers compatible with
                                        // AS2005; other providers get the keyword.
                                        selectionAxis.Insert(0, "Crossjoin(");
                                        selectionAxis.Append(", ");
                                        selectionAxis.Append(tmpStr);
                                        selectionAxis.Append(")");

                                        stripCalculatedMeasures.Insert(0, "Crossjoin(");
                                        stripCalculatedMeasures.Append(", ");
                                        stripCalculatedMeasures.Append(tmpStrStripped);
                                        stripCalculatedMeasures.Append(")");

                                        // Nonempty command for main axis
                                        if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                                        {
                                            selectionAxis.Insert(0, "NonEmpty(");
                                            if (otherAxisSet != null)
                                            {
                                                selectionAxis.Append(",");
                                                selectionAxis.Append(otherAxisSet);
                                            }
                                            selectionAxis.Append(")");
                                        }
                                        else
                                        {
                                            sNonEmpty = " Non Empty";
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_listTrafo.DynamicMode)
                                    {
                                        // Fact-table mode in dynamic form: NonEmptyCrossjoin
                                        // replaces Crossjoin inside the Generate, and the filter
                                        // tail closes it through addBrackets.
                                        selectionAxis.Append("Generate(");
                                        selectionAxis.Append(dlnn);
                                        selectionAxis.Append(", NonEmptyCrossjoin({(");
                                        selectionAxis.Append(hierarchyUName);
                                        selectionAxis.Append(".CurrentMember)}, ");
                                        dlnn = "{" + tmpStr + "}";
                                        addBrackets = sbGenerateFilter.ToString() + "))" + addBrackets;
                                    }
                                    else
                                    {
                                        // Example outside dynamic mode, with selection X, list set
                                        // N and other-axis sets [A] and [B]: NonEmptyCrossjoin(X,
                                        // N, [A],[B],2).
                                        selectionAxis.Insert(0, "NonEmptyCrossjoin(");
                                        selectionAxis.Append(", ");
                                        selectionAxis.Append(tmpStr);
                                        selectionAxis.Append(sbGenerateFilter);
                                        selectionAxis.Append(")");
                                    }
                                }
                            }
                            else
                            {
                                // When dynamic filtering  is used then ordinary CrossJoin is used as NonEmpty may cause problems with main slicers
                                if (m_listTrafo.DynamicMode)
                                {
                                    // Lists not chosen for suppression are joined without any
                                    // empty filter.
                                    selectionAxis.Append("Generate(");
                                    selectionAxis.Append(dlnn);
                                    selectionAxis.Append(", Crossjoin({(");
                                    selectionAxis.Append(hierarchyUName);
                                    selectionAxis.Append(".CurrentMember)}, ");
                                    dlnn = "{" + tmpStr + "}";
                                    addBrackets = "))" + addBrackets;
                                }
                                else
                                {
                                    // Example: selection X and list set N give Crossjoin({X},
                                    // {N}), and the stripped text gets the same shape.
                                    selectionAxis.Insert(0, "Crossjoin({");
                                    selectionAxis.Append("}, {");
                                    selectionAxis.Append(tmpStr);
                                    selectionAxis.Append("})");

                                    stripCalculatedMeasures.Insert(0, "Crossjoin({");
                                    stripCalculatedMeasures.Append("}, {");
                                    stripCalculatedMeasures.Append(tmpStrStripped);
                                    stripCalculatedMeasures.Append("})");
                                }
                            }
                        }
                        else
                        {
                            // When dynamic filtering  is used then ordinary CrossJoin is used as NonEmpty may cause problems with main slicers
                            if (m_listTrafo.DynamicMode)
                            {
                                selectionAxis.Append("Generate(");
                                selectionAxis.Append(dlnn);
                                selectionAxis.Append(", Crossjoin({(");
                                selectionAxis.Append(hierarchyUName);
                                selectionAxis.Append(".CurrentMember)}, ");
                                dlnn = "{" + tmpStr + "}";
                                addBrackets = "))" + addBrackets;
                            }
                            else
                            {
                                selectionAxis.Insert(0, "Crossjoin({");
                                selectionAxis.Append("}, {");
                                selectionAxis.Append(tmpStr);
                                selectionAxis.Append("})");

                                stripCalculatedMeasures.Insert(0, "Crossjoin({");
                                stripCalculatedMeasures.Append("}, {");
                                stripCalculatedMeasures.Append(tmpStrStripped);
                                stripCalculatedMeasures.Append("})");
                            }
                        }


                        // This list's helper named sets are added to the axis definitions too.
                        setsEnumer = m_listTrafo.ListNamedSets.GetEnumerator();
                        setsEnumer.Reset();
                        while (setsEnumer.MoveNext())
                        {
                            axisDefinitions.Add((string)setsEnumer.Current);
                        }
                        AddDimensionProperties(dl, index);

                        // Updated last, so the next list's Generate is crossed with this list's
                        // hierarchy.
                        hierarchyUName = (string)dl.ServerList.HierarchyUName;
                    }
                    // In dynamic mode the innermost set and all the accumulated closing brackets
                    // are appended once here. Example with two lists: Generate(P,
                    // Crossjoin({([H].CurrentMember)}, {N})).
                    if (m_listTrafo.DynamicMode)
                    {
                        selectionAxis.Append(dlnn);
                        selectionAxis.Append(addBrackets);
                    }
                }
            }
            else // empty axis - put selection definition "{}" instead
            {
                // Empty axis: an empty set, wrapped in NonEmpty or given the Non Empty keyword in
                // the same way as the single-list case.
                selectionAxis.Append(" {} ");

                // null suppresion
                if (filters.NullSuppression || filters.ZeroSuppression)
                {
                    // Nonempty command for main axis
                    if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices && m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                    {
                        selectionAxis.Insert(0, "NonEmpty(");
                        if (otherAxisSet != null)
                        {
                            selectionAxis.Append(",");
                            selectionAxis.Append(otherAxisSet);
                        }
                        selectionAxis.Append(")");
                    }
                    else
                    {
                        sNonEmpty = " Non Empty";
                    }
                }
                // The stripped expression now refers to the same StringBuilder as the selection,
                // so both strings below read the same text.
                stripCalculatedMeasures = selectionAxis;
            }

            // definition of the axis
            string sAxis = "";
            string sAxisStripped = "";
            sAxis += selectionAxis.ToString();
            sAxisStripped += stripCalculatedMeasures.ToString();

            // zero suppression
            ApplyZeroSuppression(axis, ref sAxis, sAxisStripped, filters, otherAxis, otherAxisSet);
            // Whenever zero suppression is on, ApplyZeroSuppression has turned sAxis into a
            // non-zero filter, so the Non Empty keyword is dropped and that filter alone decides
            // which members stay.
            if (filters.ZeroSuppression)
            {
                sNonEmpty = "";
            }

            // create the string part that defines axis
            string axisType;
            // The index must match one of the axis positions found in Init; otherwise a
            // DWCoreException is thrown before this axis's named set is stored.
            if (index == m_columns)
            {
                axisType = "Columns";
            }
            else if (index == m_rows)
            {
                axisType = "Rows";
            }
            else
            {
                LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor.GenerateAxis : wrong axis index");
                throw (new DWCoreException("Wrong axis index"));
            }


            if (index == m_columns)
            {
                // The columns set is inserted at the front of m_sAxisNamedSets and the rows set
                // appended, so [____Columns] is declared first whichever position is built first.
                // Example text: '  SET [____Rows] as'<axis>' '.
                m_sAxisNamedSets.Insert(0, "  SET [____" + axisType + "] as'" + sAxis + "' ");
            }
            else
            {
                m_sAxisNamedSets.Add("  SET [____" + axisType + "] as'" + sAxis + "' ");
            }


            //creates part of axis selection that defines ranking
            if (m_view.ViewDefinition.Ranking.Count > 0)
            {
                // The stripped set used for ranking is the transformer set for a single list, or a
                // left-nested CrossJoin of the list sets for several lists; with no lists, any
                // earlier value stays.
                if (axis.DrilledLists.Count == 1)
                {
                    if (index == m_columns)
                    {
                        m_sStrippedColumnMembers = m_listTrafo.Set;
                    }
                    else if (index == m_rows)
                    {
                        m_sStrippedRowMembers = m_listTrafo.Set;
                    }
                }
                else if (axis.DrilledLists.Count > 1)
                {
                    // The first operand is the first list's NamedSetName, which may be its
                    // '_Complete' set; later operands come from drilledList, the plain transformer
                    // set names in order, skipping the first. Example with names N0, S1 and S2:
                    // CrossJoin(CrossJoin(N0,S1),S2).
                    enumer = axis.DrilledLists.GetEnumerator();
                    enumer.MoveNext();
                    DrilledList dl1 = (DrilledList)enumer.Current;
                    string sCrossjoin = dl1.NamedSetName;
                    IEnumerator enumer3 = drilledList.GetEnumerator();
                    enumer3.MoveNext();

                    while (enumer.MoveNext())
                    {
                        string sNextSet;
                        if (enumer3.MoveNext())
                        {
                            sNextSet = (string)enumer3.Current;
                        }
                        else
                        {
                            sNextSet = dl1.NamedSetName;
                        }
                        dl1 = (DrilledList)enumer.Current;
                        sCrossjoin = "CrossJoin(" + sCrossjoin + "," + sNextSet + ")";
                    }
                    if (index == m_columns)
                    {
                        m_sStrippedColumnMembers = sCrossjoin;

                    }
                    else if (index == m_rows)
                    {
                        m_sStrippedRowMembers = sCrossjoin;
                    }
                }
                // The accumulated stripped-member text is cleared only when ranking is used;
                // otherwise it keeps growing into the next axis's build.
                m_sAxisContentForStrippedMembers.Remove(0, m_sAxisContentForStrippedMembers.Length);
            }

            // ' DIMENSION PROPERTIES a, b' is added only when this axis slot collected at least
            // one property.
            string sDimensionProperties = GetDimensionPropertiesDefinition(index);
            if (sDimensionProperties.Length > 0)
                sDimensionProperties = " DIMENSION PROPERTIES " + sDimensionProperties;

            // create transposed definitions
            string sTransposed = null;
            // Transposing swaps only the axis keywords, so [____Columns] is shown on rows. The
            // columns part always ends with a comma because it comes first in SELECT.
            if (m_view.ViewDefinition.Presentation.Transposed)
            {
                if (index == m_columns)
                {
                    sTransposed = " on rows, ";
                }
                else
                {
                    sTransposed = " on columns ";
                }
            }
            else
            {
                if (index == m_columns)
                {
                    sTransposed = " on columns, ";
                }
                else
                {
                    sTransposed = " on rows ";
                }
            }

            // add axis definintion to resulting array
            IEnumerator enum4 = null;
            if (index == m_columns)
            {
                // Example with the Non Empty keyword and one property P: ' Non Empty[____Columns]
                // DIMENSION PROPERTIES P on columns, '.
                m_sColumns = sNonEmpty + "[____Columns] " + sDimensionProperties + sTransposed;
                // The public axis definition text is the helper list sets followed by the axis
                // clause.
                enum4 = axisDefinitions.GetEnumerator();
                enum4.Reset();
                while (enum4.MoveNext())
                {
                    m_sColumnsAxisDefinition.Append((string)enum4.Current);
                }
                m_sColumnsAxisDefinition.Append(m_sColumns);
            }
            else if (index == m_rows)
            {
                // The rows part is built the same way, without a trailing comma, because it closes
                // the SELECT list.
                m_sRows = sNonEmpty + "[____Rows] " + sDimensionProperties + sTransposed;
                enum4 = axisDefinitions.GetEnumerator();
                enum4.Reset();
                while (enum4.MoveNext())
                {
                    m_sRowsAxisDefinition.Append((string)enum4.Current);
                }
                m_sRowsAxisDefinition.Append(m_sRows);
            }
            else
            {
                LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor.GenerateAxis : wrong axis index");
                throw (new Exception());
            }


            // The helper named sets also go into m_sNamedSets, so they come before the axis sets
            // in the WITH clause.
            enum4 = axisDefinitions.GetEnumerator();
            enum4.Reset();
            while (enum4.MoveNext())
            {
                m_sNamedSets.Add((string)enum4.Current);
            }
        }

        /// <summary>
        /// On top of axis definition it adds definition that suppresses zero values (same like the one for Empty values). Both values are saved into appropriate string.
        /// </summary>
        /// <param name="axis">axis</param>
        /// <param name="sAxis">axis defintion</param>
        /// <param name="sAxisStripped">Stripped members axis defintion</param>
        /// <param name="filter">axis filters</param>
        /// <param name="otherAxis">other axis filters</param>
        /// <param name="otherAxisSet">other axis set</param>
        private void ApplyZeroSuppression(Axis axis, ref string sAxis, string sAxisStripped, AxisFilter filter, Axis otherAxis, string otherAxisSet)
        {
            // Nothing happens unless zero suppression is on; when it is on, every path replaces
            // sAxis with a filtered expression.
            if (filter.ZeroSuppression)
            {
                
                // The Alea filter functions are used only when no slicer has several selections,
                // and only for an axis the caller reported as free of calculations; the
                // transformer reports how much filtering it supports.
                if (m_dataBase.Descriptor.Provider == ProviderType.Alea && !m_multipleSelectionOnSlicers)
                {
                    // more optimal for TORVODEX IV.X but just for axis without calculations
                    if ((axis.AxisType == AxisType.Rows && !m_hasCalculationsOnRows) || (axis.AxisType == AxisType.Columns && !m_hasCalculationsOnColumns))
                    {
                        if (m_listTrafo.IsNewFilterFunctionSupported() == FilterFunctionSupport.ExtendedFilter)
                        {
                            // Example: axis X and other set O give FilterZS(X,O).
                            sAxis = "FilterZS(" + sAxis + "," + otherAxisSet + ")";
                            return;
                        }
                        else
                        {
                            // the more dimensions in the other dimension the less reliable is the TORVODEX filtering function, so
                            // when there are more than  1 drill lists
                            if ((otherAxis.DrilledLists.Count > 1 && m_listTrafo.IsNewFilterFunctionSupported() >= FilterFunctionSupport.FilterOnCrossjoin) || otherAxis.DrilledLists.Count == 1 && m_listTrafo.IsNewFilterFunctionSupported() >= FilterFunctionSupport.SimpleFilter)
                            {
                                // Example: Filter(X,Count(FilterZS(O)) > 0). This form is used
                                // when the other axis has several lists and crossjoin filtering is
                                // supported, or has one list and simple filtering is supported.
                                sAxis = "Filter(" + sAxis + ",Count(FilterZS(" + otherAxisSet + ")) > 0)";
                                return;
                            }
                        }
                    }
                }
                int iL;
                // Generic fallbacks follow. With one list on the other axis, a member stays when
                // at least one other-axis tuple is non-zero:
                // Filter(X,Count(Filter(O,dimensions(0).CurrentMember <> 0)) > 0).
                if (otherAxis.DrilledLists.Count == 1)
                {
                    sAxis = "Filter(" + sAxis + ",Count(Filter(" + otherAxisSet + ",dimensions(0).CurrentMember <> 0)) > 0)";
                }
                else if (m_dataBase.Descriptor.Provider == ProviderType.Alea)
                {
                    // For Alea with several other-axis lists, the value is read through a tuple of
                    // the other lists' current members, listed from the last list to the first; in
                    // dynamic mode that tuple is read at calculation pass 1000.
                    sAxis = "Filter(" + sAxis + ",Count(Filter(" + otherAxisSet + ",";
                    string sCondition = ""; // mdx code used for condition
                    // Example with other lists on [H0] and [H1]: the condition tuple is
                    // ([H1].CurrentMember,[H0].CurrentMember).
                    for (iL = otherAxis.DrilledLists.Count - 1; iL >= 0; iL--)
                    {
                        sCondition += (string)((DrilledList)otherAxis.DrilledLists[iL]).ServerList.HierarchyUName;
                        sCondition += ".CurrentMember";
                        if (iL != 0) sCondition += ",";
                    }
                    if (m_listTrafo.DynamicMode)
                        sAxis += "CalculationPassValue(";
                    sAxis += "(";
                    sAxis += sCondition;
                    sAxis += ")";
                    if (m_listTrafo.DynamicMode)
                        sAxis += ", 1000)";
                    sAxis += " <> 0)) > 0)";
                }
                else
                {
                    // Other providers: the two loop passes produce Filter(X, Max(O)<>0 or
                    // Min(O)<>0), so a member stays when the largest or the smallest value across
                    // the other axis is non-zero.
                    sAxis = "Filter(" + sAxis;
                    sAxis += ", Max(";
                    for (iL = 0; iL < 2; iL++)
                    {
                        sAxis += otherAxisSet;
                        if (iL == 0)
                            sAxis += ")<>0 or Min(";
                        else
                            sAxis += ")<>0)";
                    }
                }
            }
        }

        /// <summary>
        /// Generates MDX for slicers.
        /// </summary>
        protected void GenerateSlicer()
        {
            StringBuilder builder = new StringBuilder();
            // The flag is recomputed on every call; any slicer with two or more selections sets
            // it.
            m_multipleSelectionOnSlicers = false;
            foreach (Slicer slice in m_view.ViewDefinition.Slicers)
            {
                // Slicers with no selection add nothing. A single selection is used directly as
                // the member; several are replaced by an aggregate member defined in
                // m_sSlicerNamedSets.
                if (slice.SelectedMembers.Count != 0)
                {
                    if (slice.SelectedMembers.Count == 1)
                    {
                        builder.Append((string)slice.SelectedMembers[0] + ",  ");
                    }
                    else
                    {
                        m_multipleSelectionOnSlicers = true;
                        builder.Append(GenerateAggregationMember(slice) + ",  ");
                    }
                }
            }
            if (builder.Length > 0)
            {
                // Each entry ends with ',  ' (a comma and two spaces); removing two characters
                // starting three from the end drops the last comma and one space. Example:
                // '[R].[N],  [P].[Multiple Selection],  ' becomes '( [R].[N],  [P].[Multiple
                // Selection]  ) '.
                builder = builder.Remove(builder.Length - 3, 2);
                m_sSlicer = "( " + builder.ToString() + " ) ";
            }
            else
            {
                // With no selections m_sSlicer stays empty, which GenerateMDX takes as 'no WHERE
                // clause'.
                m_sSlicer = builder.ToString();
            }

        }

        /// <summary>
        /// Generates aggregation defintion for more values selected in one dimension.
        /// </summary>
        /// <param name="slice">slicer</param>
        protected string GenerateAggregationMember(Slicer slice)
        {
            // The member is named after the slicer hierarchy, for example [Product].[Multiple
            // Selection].
            string sAggregateName = GenerateAggregationName(slice.ServerList.HierarchyUName.Value.ToString());

            // The aggregation function comes from ReadRegistrySettings and is either Aggregate,
            // the default, or Sum.
            string sSlicerDeclaration = "Member " + sAggregateName + " as'" + _sAggregationMethod + "({";

            foreach (string selection in slice.SelectedMembers)
            {
                // Selections sit inside a single-quoted MDX definition, so single quotes are
                // doubled; for Analysis Services double quotes are doubled as well.
                string sSelection = selection.Replace("'", "''");
                if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
                {
                    sSelection = sSelection.Replace("\"", "\"\"");
                }

                sSlicerDeclaration += sSelection + ", ";
            }
            // After the final ', ' is removed, selections [P].[A] and [P].[B] give Member
            // [P].[Multiple Selection] as'Aggregate({[P].[A], [P].[B]})'.
            sSlicerDeclaration = sSlicerDeclaration.Remove(sSlicerDeclaration.Length - 2, 2);
            sSlicerDeclaration += "})'";
            m_sSlicerNamedSets.Append(sSlicerDeclaration);
            return sAggregateName;
        }

        /// <summary>
        /// appends suffix to create aggregation member
        /// </summary>
        /// <param name="hierName">aggregation member name</param>
        protected string GenerateAggregationName(string hierName)
        {
            // Example: [Product] becomes [Product].[Multiple Selection].
            return hierName + ".[Multiple Selection]";
        }

        /// <summary>
        /// Generates cell properties
        /// </summary>
        protected void GenerateCellProperties()
        {
            // TM1 gets no CELL PROPERTIES clause at all.
            if (m_dataBase.Descriptor.Provider == ProviderType.TM1)
            {
                m_sCellProperties = "";
                return;
            }
            if (m_view.ViewDefinition.Formatting.Type == FormattingType.UseClientFormatting)
            {
                // With client formatting, colour and format properties are requested when an
                // earlier step forced them; otherwise Analysis Services gets format_string with
                // value, and every other provider only value.
                if (m_fForceFormatStringUsage)
                {
                    m_sCellProperties = " CELL PROPERTIES back_color,fore_color,format_string,cell_evaluation_list,value ";
                }
                else
                {
                    if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
                    {
                        m_sCellProperties = " CELL PROPERTIES format_string,value ";
                    }
                    else
                    {
                        m_sCellProperties = " CELL PROPERTIES value ";
                    }
                }
            }
            else if (m_view.ViewDefinition.Formatting.Type == FormattingType.UseProviderFormatting)
            {
                // Provider formatting requests the server's formatted value together with the raw
                // value; any other formatting type gets only the value.
                m_sCellProperties = " CELL PROPERTIES formatted_value,value ";
            }
            else
            {
                m_sCellProperties = " CELL PROPERTIES value ";
            }

        }

        /// <summary>
        /// Generates MDX code for exception ranges
        /// </summary>
        protected void GenerateExceptionRanges()
        {
            bool fNeedsSubTotals = false;
            m_sExceptionRanges = "";
            for (int i = 0; i < m_view.ViewDefinition.ExceptionRanges.ExceptionRange.Count; i++)
            {
                ExceptionRange exceptionRange = (ExceptionRange)m_view.ViewDefinition.ExceptionRanges.ExceptionRange[i];
                // Percent ranges and gradient ranges both need the SubTotalMax_ and SubTotalMin_
                // members; m_bSubTotalsCreated makes GenerateSubTotals build them at most once per
                // query.
                if (exceptionRange.ValueType == BoundaryType.Percent || exceptionRange.ColorType == ColorType.Gradient)
                {
                    if (exceptionRange.ValueType == BoundaryType.Percent)
                    {
                        fNeedsSubTotals = true;
                    }
                    GenerateSubTotals();
                }
                // Each range adds its own pass-1005 colour calculation, numbered from 1.
                m_sExceptionRanges += GenerateExceptionRangeNamedSet(i);
            }

            // calculates values and binaryLand relative upperLower boundaries according to main cell values
            if (fNeedsSubTotals)
            {
                // [____EReportCondition] rescales each cell at pass 1003 to its position between
                // the subtotal minimum and maximum, which the percent conditions then test.
                // Example: min 10, max 110 and value 60 give abs(60-10)/(110-10) = 0.5, which a 40
                // to 60 percent Between range (0.4 to 0.6) matches. It is placed in front of the
                // per-range calculations.
                m_sExceptionRanges = "CELL CALCULATION [____EReportCondition] for '({})' as 'CalculationPassValue(Abs(Dimensions(0).CurrentMember-("+
                    m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" +
                    m_sSubTotalMins + ")),1001)',Calculation_Pass_Number=1003, SOLVE_ORDER=1003 " + m_sExceptionRanges;
            }
        }

        /// <summary>
        /// Generates MDX code for ranking
        /// </summary>
        protected void GenerateRanking()
        {
            // The stripped row and column member sets must already have been stored by
            // GenerateAxis.
            GenerateStrippedMembers();
            
            // Counts down, so calculations are emitted for ranks N, N-1, and so on down to 1; each
            // one colours and labels the cells whose rank equals its index.
            for (int i = m_view.ViewDefinition.Ranking.Count; i > 0; i--)
            {
                GenerateRankingNamedSet(i);
            }

            if (m_view.ViewDefinition.Ranking.Count > 0)
            {
                // Appends [____Ranking], whose pass-1004 value is the cell's rank within the top
                // or bottom N set.
                m_sStrippedMembers = m_sStrippedMembers + "CELL CALCULATION [____Ranking] for '({})' as'" + GenerateRankingCondition();
            }

        }

        /// <summary>
        /// Generates MDX code for presentation cells out of presentation rest
        /// </summary>
        protected void GeneratePresentationRest()
        {
            // Copies the pass-1002 value into pass 1005 for every cell, so cells not matched by a
            // ranking or exception-range calculation still carry a value at that pass.
            m_sPresentationRest = " CELL CALCULATION [____PresenationRest] for '({})' as' CalculationPassValue(Dimensions(0).CurrentMember,1002)'";
            m_sPresentationRest += ",Calculation_Pass_Number=1005 " ;
            m_sPresentationRest += ", SOLVE_ORDER=1005";
        }

        /// <summary>
        /// Generates MDX code for storing min and max members of ranking data to calculated members.  Ranking condition is then based on these calculated members.
        /// </summary>
        protected void GenerateStrippedMembers()
        {
            // Example: with stripped row members CrossJoin([A],[B]) the text reads '  SET
            // [___AxisRowsStrippedCalculatedMembers] as 'CrossJoin([A],[B])' '.
            m_sStrippedMembers = "  SET [___AxisRowsStrippedCalculatedMembers] as '" + m_sStrippedRowMembers + "' ";
            m_sStrippedMembers = m_sStrippedMembers + "  SET [___AxisColumnsStrippedCalculatedMembers] as '" + m_sStrippedColumnMembers + "' ";
        }

        /// <summary>
        /// Generates MDX condition for ranking part.  Ranking condition is then based on calculated members
        /// </summary>
        /// <returns>returns MDX ranking condition</returns>
        protected string GenerateRankingCondition()
        {
            string rankingCondition = "Rank(( ";
            string dimensions = "";

            // Here Axes[0] is treated as the columns axis and Axes[1] as the rows axis,
            // independent of m_columns and m_rows.
            Axis axisColumns = (Axis)m_view.ViewDefinition.Axes[0];
            Axis axisRows = (Axis)m_view.ViewDefinition.Axes[1];

            // Columns types rank the tuple of the columns lists' current members within the top or
            // bottom N of the stripped rows set, and rows types do the reverse. Table types build
            // the tuple from both axes and rank it within the crossjoin of both stripped sets.
            switch (m_view.ViewDefinition.Ranking.Type)
            {
                case RankingType.LastNOfColumns:
                    {
                        for (int i = 0; i < axisColumns.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisColumns.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        // Drops the comma after the last CurrentMember; the axes used must have at
                        // least one drilled list, or Remove(-1, 1) throws.
                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";

                        dimensions = dimensions + " BottomCount([___AxisRowsStrippedCalculatedMembers], " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
                case RankingType.LastNOfRows:
                    {
                        for (int i = 0; i < axisRows.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisRows.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";

                        dimensions = dimensions + " BottomCount([___AxisColumnsStrippedCalculatedMembers], " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
                case RankingType.TopNOfColumns:
                    {
                        for (int i = 0; i < axisColumns.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisColumns.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";

                        dimensions = dimensions + " TopCount([___AxisRowsStrippedCalculatedMembers], " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
                case RankingType.TopNOfRows:
                    {
                        for (int i = 0; i < axisRows.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisRows.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";

                        dimensions = dimensions + " TopCount([___AxisColumnsStrippedCalculatedMembers], " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
                case RankingType.LastNOfTable:
                    {
                        for (int i = 0; i < axisColumns.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisColumns.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }
                        for (int i = 0; i < axisRows.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisRows.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";

                        dimensions = dimensions + " BottomCount(CrossJoin([___AxisRowsStrippedCalculatedMembers],[___AxisColumnsStrippedCalculatedMembers]), " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
                case RankingType.TopNOfTable:
                    {
                        for (int i = 0; i < axisColumns.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisColumns.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }
                        for (int i = 0; i < axisRows.DrilledLists.Count; i++)
                        {
                            DrilledList dl = axisRows.DrilledLists[i] as DrilledList;
                            dimensions = dimensions + (string)dl.ServerList.HierarchyUName + ".CurrentMember,";
                        }

                        dimensions = dimensions.Remove(dimensions.Length - 1, 1);
                        dimensions += "),";
                        dimensions = dimensions + " TopCount(CrossJoin([___AxisRowsStrippedCalculatedMembers],[___AxisColumnsStrippedCalculatedMembers]), " + m_view.ViewDefinition.Ranking.Count.ToString();
                        break;
                    }
            }
            // Full example for TopNOfRows with one row list [H] and count 5: Rank((
            // [H].CurrentMember), TopCount([___AxisColumnsStrippedCalculatedMembers], 5,
            // CalculationPassValue(Dimensions(0).CurrentMember, 1002)))', followed by the
            // pass-1004 settings. The quote closes the definition opened in GenerateRanking.
            rankingCondition = rankingCondition + dimensions + ", CalculationPassValue(Dimensions(0).CurrentMember, 1002)))', Calculation_Pass_Number=1004, SOLVE_ORDER=1004 ";
            return rankingCondition;
        }


        /// <summary>
        /// Generates bakcground /fore colors according to values from ranking functions
        /// </summary>
        /// <param name="index">index of the range</param>
        protected void GenerateRankingNamedSet(int index)
        {
            // Example for index 2: [____PresentationRanking2], which applies when the pass-1004
            // rank equals 2.
            string name = "[____PresentationRanking" + index.ToString() + "]";
            string cellCalculation = "'CalculationPassValue(Dimensions(0).CurrentMember, 1002)',";
            string condition = "Condition='CalculationPassValue(Dimensions(0).CurrentMember, 1004)=" + index.ToString() + "',";

            string sDefinition = null;

            // Plain results use a number format and every other result type a percent format,
            // matching the scaled values produced by GeneratePresentationType.
            if (m_view.ViewDefinition.Presentation.ResultType == ResultType.Result)
            {
                sDefinition = "#,#0.00";
            }
            else
            {
                sDefinition = "0.00%";
            }
            // The format string puts the rank in front of the value: for index 2 and a plain
            // result it is "2)"* #,#0.00;"2)"* -#,#0.00, one section for positive and one for
            // negative values. The colours come from the ranking settings.
            string sMDXToResultMdx = "Back_Color='" + GenerateColor(m_view.ViewDefinition.Ranking.BColorRankedValues) +
                        "', Fore_Color='" + GenerateColor(m_view.ViewDefinition.Ranking.FColorRankedValues) +
                        "', format_string='\"" + index.ToString() +
                        ")\"* " + sDefinition +
                        ";\"" + index.ToString() + ")\"* -" + sDefinition +
                        "',Calculation_pass_number=2005, SOLVE_ORDER=1005";
            m_sRanking = m_sRanking + "CELL CALCULATION " + name + " for '({})' as " +
                cellCalculation + " " + condition + " " + sMDXToResultMdx + " ";
        }

        /// <summary>
        /// Generates values for subtotals
        /// </summary>
        protected void GenerateSubTotals()
        {
            // if subtotal calcucaltion was not generated for rows or columns generate it
            if (!m_bSubTotalsCreated)
            {
                // Runs once per query: the first caller creates the Max and Min builders and
                // m_sSubTotals, and later calls in the same build keep them.
                m_sSubTotalMaxs = new StringBuilder();
                m_sSubTotalMins = new StringBuilder();
                m_sSubTotals = new StringBuilder();

                // Walks Axes[1] first and then Axes[0], adding a SubTotalMax_ and a SubTotalMin_
                // member for every drilled list.
                for (int index = 1; index >= 0; index--)
                {
                    Axis axis = (Axis)m_view.ViewDefinition.Axes[index];
                    foreach (DrilledList dl in axis.DrilledLists)
                    {
                        TransformList(dl);
                        GenerateSubTotalMembers(dl);
                    }
                }
                // removes comma and space characters
                m_sSubTotalMaxs = m_sSubTotalMaxs.Remove(m_sSubTotalMaxs.Length - 2, 2);
                // Strips the last ', ' from both lists, leaving for example '[H1].[SubTotalMin_],
                // [H0].[SubTotalMin_]', which the exception-range formulas use as a tuple; at
                // least one drilled list must have been added.
                m_sSubTotalMins = m_sSubTotalMins.Remove(m_sSubTotalMins.Length - 2, 2);
            }
            m_bSubTotalsCreated = true;
        }

        /// <summary>
        /// Generates colors definition for exception ranges as a set
        /// </summary>
        /// <param name="index">index of the range</param>
        protected string GenerateExceptionRangeNamedSet(int index)
        {
            ExceptionRange exceptionRange = (ExceptionRange)m_view.ViewDefinition.ExceptionRanges.ExceptionRange[index];
            // Names are 1-based: range 0 becomes [____PresentationExeceptionRange1].
            index++;
            string name = "[____PresentationExeceptionRange" + index.ToString() + "]";
            string sSelectedMeasure;
            // check if exception range is dependent on specific measure
            if (exceptionRange.Measure != null && exceptionRange.Measure.Length > 0)
            {
                // No measure, or '<current measure>', means the cell's own value; a bare name gets
                // brackets, so Sales becomes [Sales]; a name already containing '[' is used as
                // given.
                if (exceptionRange.Measure.IndexOf("<current measure>") >= 0)
                {
                    sSelectedMeasure = "Dimensions(0).CurrentMember";
                }
                else if (exceptionRange.Measure.IndexOf("[") < 0)
                {
                    sSelectedMeasure = "[" + exceptionRange.Measure + "]";
                }
                else
                {
                    sSelectedMeasure = exceptionRange.Measure;
                }
            }
            else
            {
                sSelectedMeasure = "Dimensions(0).CurrentMember";
            }
            // check ranking condition
            string condition = this.GenerateConditionForExceptionRanking(exceptionRange, sSelectedMeasure);

            StringBuilder sbColors = new StringBuilder();

            string sLBound, sUBound;
            // The condition was built above, so a None operator has already thrown. Every
            // remaining operator except Between is listed here, so the colour ramp is used only
            // for Between ranges of gradient type, and all others use the begin colours.
            if (exceptionRange.ColorType == ColorType.Constant ||
                exceptionRange.Condition == ComparisonOperator.Equals ||
                exceptionRange.Condition == ComparisonOperator.GreaterOrEqual ||
                exceptionRange.Condition == ComparisonOperator.GreaterThan ||
                exceptionRange.Condition == ComparisonOperator.LessOrEqual ||
                exceptionRange.Condition == ComparisonOperator.LessThan ||
                exceptionRange.Condition == ComparisonOperator.NotEquals ||
                exceptionRange.Condition == ComparisonOperator.NotBetween)
            {
                sbColors.Append(", Back_Color='");
                sbColors.Append(GenerateColor(exceptionRange.BColorBegin));
                sbColors.Append("', Fore_Color='");
                sbColors.Append(GenerateColor(exceptionRange.FColorBegin));
                sbColors.Append("'");
                
            }
            else
            {
                if (exceptionRange.ValueType == BoundaryType.Percent)
                {
                    // Percent bounds are divided by 100 to match the 0 to 1 scale of pass 1003, so
                    // 25 becomes 0.25. For a boundary type that is neither Percent nor Absolute,
                    // no colours are added.
                    sLBound = (exceptionRange.LBound / 100.00).ToString();
                    sUBound = (exceptionRange.UBound / 100.00).ToString();
                    GenerateColorMDX(ref sbColors, sLBound, sUBound, exceptionRange);
                }
                else if (exceptionRange.ValueType == BoundaryType.Absolute)
                {
                    sLBound = exceptionRange.LBound.ToString();
                    sUBound = exceptionRange.UBound.ToString();
                    GenerateColorMDX(ref sbColors, sLBound, sUBound, exceptionRange);
                }
            }
            //the format string of the cells is set only when client formatting is used,
            //so that provider formatting of the business view is not overridden (TFS#3716)

            if (m_view.ViewDefinition.Formatting.Type == FormattingType.UseClientFormatting)
            {
                // The format string is added only with client formatting, leaving provider
                // formatting alone; plain results use Standard and other result types a
                // percentage.
                if (m_view.ViewDefinition.Presentation.ResultType == ResultType.Result)
                {
                    sbColors.Append(", Format_String='Standard'");
                }
                else
                {
                    sbColors.Append(", Format_String='0.00%'");
                }
            }
            sbColors.Append(", Calculation_Pass_Number=1005 ");

            // The calculation reads the pass-1002 value, applies where the condition holds, and
            // uses pass number and solve order 1005.
            string cellCalculation = "CELL CALCULATION " + name + " for '({})' as " +
                " 'CalculationPassValue(Dimensions(0).CurrentMember,1002)' ," +
                condition + " " + sbColors.ToString() +
                ", SOLVE_ORDER=1005 ";

            return cellCalculation;
        }

        /// <summary>
        /// Generates RGB color expression used in MDXs
        /// </summary>
        /// <param name="color">color to be converted</param>
        /// <returns>returns RGB colors used in MDXs</returns>
        protected string GenerateColor(EltaNor.ViewExecutor.ViewObjectModel.Color color)
        {
            // Produces the MDX RGB call text, for example RGB(255, 0, 0); GenerateColorMDX takes
            // this value apart again with integer division.
            return "RGB(" + color.Red.ToString() + ", " + color.Green.ToString() + ", " + color.Blue.ToString() + ")";
        }

        /// <summary>
        /// Generates MDX code that creates background and foreground colors according to ranges and values in cells
        /// </summary>
        /// <param name="sbColors">resulting stringBuilder</param>
        /// <param name="sLBound">actual step of ramp</param>
        /// <param name="sUBound">actual step +1 of ramp</param>
        /// <param name="exceptionRange">actual exception range</param>
        protected void GenerateColorMDX(ref StringBuilder sbColors, string sLBound, string sUBound, ExceptionRange exceptionRange)
        {
            // ToString of a double can use a decimal comma in some cultures, while MDX needs a
            // dot, so '0,25' becomes '0.25'.
            sLBound = sLBound.Replace(',', '.');
            sUBound = sUBound.Replace(',', '.');

            // Each channel is abs(begin + fraction * (end - begin)). The channel bytes of the
            // packed RGB value are extracted with int(x) - int(x/256)*256 applied to x, x/256 and
            // x/256/256, which gives red, green and blue in turn, since RGB packs red into the
            // lowest byte.
            sbColors.Append(", Back_Color='RGB(");
            sbColors.Append(
                "abs((int(" + GenerateColor(exceptionRange.BColorBegin) +
                ")-int(" + GenerateColor(exceptionRange.BColorBegin) + "/256)*256)+");
            // Absolute ranges use fraction = (value - L) / (U - L). Example: L 10, U 20, value 15,
            // begin channel 0 and end channel 200 give 0 + 0.5 * 200 = 100.
            sbColors.Append("(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);
            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                // Percent ranges use fraction = ((value - L) / (U - L) - min) / (max - min), with
                // min and max taken from the SubTotalMin_ and SubTotalMax_ tuples built by
                // GenerateSubTotals.
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.BColorEnd) + ")-int(" + GenerateColor(exceptionRange.BColorEnd) +
                "/256)*256)-(int(" + GenerateColor(exceptionRange.BColorBegin) + ")-int(" + GenerateColor(exceptionRange.BColorBegin) + "/256)*256)))");
            sbColors.Append(", ");

            sbColors.Append("abs((int(" + GenerateColor(exceptionRange.BColorBegin) + "/256)-int(" + GenerateColor(exceptionRange.BColorBegin) +
                "/256/256)*256)+(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);

            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.BColorEnd) + "/256)-int(" + GenerateColor(exceptionRange.BColorEnd) +
                "/256/256)*256)-(int(" + GenerateColor(exceptionRange.BColorBegin) + "/256)-int(" + GenerateColor(exceptionRange.BColorBegin) +
                "/256/256)*256)))");
            sbColors.Append(",");

            sbColors.Append("abs((int(" + GenerateColor(exceptionRange.BColorBegin) + "/256/256)-int(" + GenerateColor(exceptionRange.BColorBegin) +
                "/256/256/256)*256)+(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);

            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.BColorEnd) + "/256/256)-int(" + GenerateColor(exceptionRange.BColorEnd) +
                " /256/256/256)*256)-(int(" + GenerateColor(exceptionRange.BColorBegin) + "/256/256)-int(" + GenerateColor(exceptionRange.BColorBegin) +
                "/256/256/256)*256)))");
            // Closes the background RGB call; the foreground part below repeats the same three
            // channel formulas using the foreground colours.
            sbColors.Append(")'" + ", ");

            sbColors.Append("Fore_Color='RGB(");

            sbColors.Append("abs((int(" + GenerateColor(exceptionRange.FColorBegin) + ")-int(" + GenerateColor(exceptionRange.FColorBegin) +
                "/256)*256)+");
            sbColors.Append("(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);

            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.FColorEnd) + ")-int(" + GenerateColor(exceptionRange.FColorEnd) +
                "/256)*256)-(int(" + GenerateColor(exceptionRange.FColorBegin) + ")-int(" + GenerateColor(exceptionRange.FColorBegin) + "/256)*256)))");
            sbColors.Append(",");

            sbColors.Append("abs((int(" + GenerateColor(exceptionRange.FColorBegin) + "/256)-int(" + GenerateColor(exceptionRange.FColorBegin) +
                "/256/256)*256)+(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);

            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.FColorEnd) + "/256)-int(" + GenerateColor(exceptionRange.FColorEnd) +
                "/256/256)*256)-(int(" + GenerateColor(exceptionRange.FColorBegin) + "/256)-int(" + GenerateColor(exceptionRange.FColorBegin) +
                "/256/256)*256)))");
            sbColors.Append(",");

            sbColors.Append("abs((int(" + GenerateColor(exceptionRange.FColorBegin) + "/256/256)-int(" + GenerateColor(exceptionRange.FColorBegin) +
                "/256/256/256)*256)+(((Dimensions(0).CurrentMember-(" + sLBound + "))/(" + sUBound + "-(" + sLBound);

            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                sbColors.Append(")))-(" + m_sSubTotalMins + "))/((" + m_sSubTotalMaxs + ")-(" + m_sSubTotalMins + "))*((int(");
            }
            else
            {
                sbColors.Append("))))*((int(");
            }

            sbColors.Append(GenerateColor(exceptionRange.FColorEnd) + "/256/256)-int(" + GenerateColor(exceptionRange.FColorEnd) +
                "/256/256/256)*256)-(int(" + GenerateColor(exceptionRange.FColorBegin) + "/256/256)-int(" + GenerateColor(exceptionRange.FColorBegin) +
                "/256/256/256)*256)))");
            sbColors.Append(")'");
        }

        /// <summary>
        /// Generates condition for exception ranges
        /// </summary>
        /// <param name="exceptionRange">actual exception range</param>
        /// <param name="measureName">otherwise ranking condition will consider all members</param>
        protected string GenerateConditionForExceptionRanking(ExceptionRange exceptionRange, string measureName)
        {
            string condition = "Condition=";
            string lBound, uBound;
            // Bounds are formatted as in the colour ramp: percent values are divided by 100 and
            // decimal commas become dots.
            if (exceptionRange.ValueType == BoundaryType.Percent)
            {
                lBound = (exceptionRange.LBound / 100.00).ToString();
                uBound = (exceptionRange.UBound / 100.00).ToString();
                lBound = lBound.Replace(",", ".");
                uBound = uBound.Replace(",", ".");
            }
            else
            {
                lBound = exceptionRange.LBound.ToString();
                uBound = exceptionRange.UBound.ToString();
                lBound = lBound.Replace(",", ".");
                uBound = uBound.Replace(",", ".");
            }

            // Every test reads the measure at pass 1003, which holds the rescaled value for
            // percent ranges. Example: Between 10 and 20 on [Sales] gives
            // Condition='CalculationPassValue([Sales], 1003) >= 10 AND
            // CalculationPassValue([Sales], 1003) <= 20'. Single-bound operators use only LBound.
            switch (exceptionRange.Condition)
            {
                case ComparisonOperator.Between:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) >= " + lBound + " AND CalculationPassValue(" + measureName + ", 1003) <= " + uBound + "'";
                    break;
                case ComparisonOperator.NotBetween:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) < " + lBound + " OR CalculationPassValue(" + measureName + ", 1003) > " + uBound + "'";
                    break;
                case ComparisonOperator.Equals:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) = " + lBound + "'";
                    break;
                case ComparisonOperator.GreaterOrEqual:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) >= " + lBound + "'";
                    break;
                case ComparisonOperator.GreaterThan:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) > " + lBound + "'";
                    break;
                case ComparisonOperator.LessOrEqual:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) <= " + lBound + "'";
                    break;
                case ComparisonOperator.LessThan:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) < " + lBound + "'";
                    break;
                case ComparisonOperator.NotEquals:
                    condition = condition + "'CalculationPassValue(" + measureName + ", 1003) <> " + lBound + "'";
                    break;
                case ComparisonOperator.None:
                    // A None operator aborts the whole query build with a DWCoreException.
                    throw new DWCoreException("None comparison operator");

            }

            return condition;
        }

        /// <summary>
        /// Generates maximums and minimums for subtotals needed for exception ranges. Generated values are used later to generate color.
        /// </summary>
        /// <param name="list">drilled list</param>
        protected void GenerateSubTotalMembers(DrilledList list)
        {
            // The list is transformed again so that m_listTrafo.Set belongs to this list when the
            // Max and Min members are written.
            TransformList(list);
            // The member names are collected into the tuples used by [____EReportCondition] and by
            // the percent colour ramp.
            m_sSubTotalMaxs.Append((string)list.ServerList.HierarchyUName + ".[SubTotalMax_], ");
            m_sSubTotalMins.Append((string)list.ServerList.HierarchyUName + ".[SubTotalMin_], ");

            string sDefinition = "MEMBER " + (string)list.ServerList.HierarchyUName + ".[SubTotalMax_] as  'Max({";
            sDefinition += m_listTrafo.Set;
            sDefinition += "})' ";
            // Example: MEMBER [H].[SubTotalMax_] as  'Max({S})' , visible=0 on Analysis Services,
            // where the helper member is hidden; other providers get no visible property.
            if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
            {
                sDefinition += ", visible=0 ";
            }
            m_sSubTotals.Append(sDefinition);

            sDefinition = "MEMBER " + (string)list.ServerList.HierarchyUName + ".[SubTotalMin_] as 'Min({";
            sDefinition += m_listTrafo.Set;
            sDefinition += "})' ";
            if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
            {
                sDefinition += ", visible=0 ";
            }

            m_sSubTotals.Append(sDefinition);
        }

        /// <summary>
        /// prepends suffix to create aggregation member
        /// </summary>
        /// <param name="hierachyName">Some member name</param>
        /// <returns>resulting aggregation member</returns>
        protected string GenerateNamedSetName(string hierachyName)
        {
            // Inserts right after the opening bracket: [Product] becomes [____Product].
            return hierachyName.Insert(1, "____");
        }

        /// <summary>
        /// Geneates subtotals for various PresentationTypes.
        /// </summary>
        protected void GeneratePresentationType()
        {
            // New builders are created on each call, while m_alSubTotalsSum fills up from the axes
            // chosen by the result type.
            m_sSumSubTotals = new StringBuilder();
            m_sPresentation = new StringBuilder();

            int iColumnsdimsCount = 0;
            // Percent of columns sums over the rows lists, percent of rows over the columns lists,
            // and percent of table and index of expected values over both; for the index, the
            // number of column sums is noted so that column and row sums can be told apart.
            switch (m_view.ViewDefinition.Presentation.ResultType)
            {
                case ResultType.PercentOfColumns:
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_rows]);
                    break;
                case ResultType.PercentOfRows:
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_columns]);
                    break;
                case ResultType.PercentOfTable:
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_columns]);
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_rows]);
                    break;
                case ResultType.IndexOfExpectedValues:
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_columns]);
                    iColumnsdimsCount = m_alSubTotalsSum.Count;
                    GenerateSumSubTotals((Axis)m_view.ViewDefinition.Axes[m_rows]);
                    break;
            }
            // The three percent types pass 0, which means one combined divisor.
            GenerateScaledValuesCondition(iColumnsdimsCount);
        }

        /// <summary>
        /// Generates filtering calculation for some value range
        /// </summary>
        /// <param name="iColumnsdimsCount">useful for col profile, row profile values (0 for the other ones)</param>
        protected void GenerateScaledValuesCondition(int iColumnsdimsCount)
        {
            m_sPresentation.Append(" CELL CALCULATION [_____ScaledValues] for '({})' as ' CalculationPassValue(Dimensions(0).CurrentMember / ( ");
            string sSums = "";
            string sQuotiant;
            string sColumnsSums = "";
            string sRowsSums = "";
            string sComputing = "";

            // sSums lists every SubTotalSum_ member; when a column count is given, the same
            // members are also split into column and row lists.
            for (int i = 0; i < m_alSubTotalsSum.Count; i++)
            {
                sSums = sSums + (string)m_alSubTotalsSum[i] + ", ";
                if (iColumnsdimsCount > 0)
                {
                    if (i < iColumnsdimsCount)
                    {
                        sColumnsSums = sColumnsSums + (string)m_alSubTotalsSum[i] + ", ";
                    }
                    else
                    {
                        sRowsSums = sRowsSums + (string)m_alSubTotalsSum[i] + ", ";
                    }
                }
            }
            // Removing the trailing ', ' needs at least one sum member.
            sSums = sSums.Remove(sSums.Length - 2, 2);
            sQuotiant = sSums;

            if (iColumnsdimsCount > 0)
            {
                sColumnsSums = sColumnsSums.Remove(sColumnsSums.Length - 2, 2);
                sRowsSums = sRowsSums.Remove(sRowsSums.Length - 2, 2);
                // Index of expected values divides the value by columnSums * rowSums / allSums.
                // Example with column list [C] and row list [R]: ( [C].[SubTotalSum_]) * (
                // [R].[SubTotalSum_]) /([C].[SubTotalSum_], [R].[SubTotalSum_]).
                sComputing = "( " + sColumnsSums + ") * ( " + sRowsSums + ") /(" + sQuotiant + ")";
            }
            else
            {
                sComputing = sQuotiant;
            }
            // The ratio is computed from pass-1001 values and stored at pass 1002 as a percentage;
            // the ranking, exception and rest calculations read this pass-1002 value.
            m_sPresentation.Append(sComputing + "), 1001)' , format_string='0.00%',calculation_pass_number=1002, SOLVE_ORDER=1002 ");
        }

        /// <summary>
        /// For presentation type subtotals: sums subtotals of columns or rows dimensions.
        /// </summary>
        /// <param name="axis">axis whose drilled lists are summed</param>
        protected void GenerateSumSubTotals(Axis axis)
        {
            string sDefinition = "";
            string memberName;
            foreach (DrilledList dlist in axis.DrilledLists)
            {
                // Each list is transformed so that m_listTrafo.Set is its set when the Sum member
                // is written.
                TransformList(dlist);
                memberName = (string)dlist.ServerList.HierarchyUName + ".[SubTotalSum_]";
                // Example: Member [H].[SubTotalSum_] as   ' Sum(S)', with ,visible=0 on Analysis
                // Services; with VisualTotals the set is wrapped as {VisualTotals( S )}.
                sDefinition = sDefinition + "Member " + memberName + " as   ' Sum(";
                if (m_view.ViewDefinition.Presentation.VisualTotals)
                {
                    sDefinition += " {VisualTotals( ";
                }
                sDefinition += m_listTrafo.Set;
                if (m_view.ViewDefinition.Presentation.VisualTotals)
                {
                    sDefinition += " )} ";
                }
                sDefinition += ")'";
                if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
                {
                    sDefinition += ",visible=0";
                }
                sDefinition += " ";
                // The member name is recorded for GenerateScaledValuesCondition; all definitions
                // are appended together after the loop.
                m_alSubTotalsSum.Add(memberName);
            }
            m_sSumSubTotals.Append(sDefinition);
        }

        /// <summary>
        /// Adds dimension properties of the transformed drilled list to the properties of the given axis,
        /// including the properties needed for aggregations.
        /// </summary>
        /// <param name="dl">drilled list whose properties are added</param>
        /// <param name="axisIndex">axis number (0 columns, 1 rows)</param>
        protected void AddDimensionProperties(DrilledList dl, int axisIndex)
        {
            ArrayList array = null;
            // Slot 0 stores column properties and slot 1 row properties; GenerateAxis passes the
            // axis position, matching GetDimensionPropertiesDefinition.
            if (axisIndex == 0)
            {
                array = m_alDimPropColumns;
            }
            else if (axisIndex == 1)
            {
                array = m_alDimPropRows;
            }

            // The transformer's comma-separated property list for the list just transformed is
            // split and trimmed. Duplicates are skipped, as is any entry containing
            // Children_Cardinality, Parent_Level or Member_Type, compared case-insensitively.
            if (m_listTrafo.DimensionProperties.Length > 0)
            {
                char[] splitChars = ",".ToCharArray();
                string[] arrDimProps = m_listTrafo.DimensionProperties.Split(splitChars);
                foreach (string str in arrDimProps)
                {
                    string trimStr = str.Trim();
                    if (!array.Contains(trimStr) && trimStr.IndexOf("Children_Cardinality", StringComparison.CurrentCultureIgnoreCase) < 0
                        && trimStr.IndexOf("Parent_Level", StringComparison.CurrentCultureIgnoreCase) < 0 && trimStr.IndexOf("Member_Type", StringComparison.CurrentCultureIgnoreCase) < 0)
                    {
                        array.Add(trimStr);
                    }
                }
            }

            //generate additional dimension properties for aggregations
            if (_withAggregations)
            {
                // Aggregation mode adds MEMBER_TYPE, then MEMBER_WEIGHT for Alea, EXPRESSION for
                // AS2000 or CUSTOM_ROLLUP for AS2005-compatible servers, each only if not already
                // present.
                if (!array.Contains("MEMBER_TYPE"))
                {
                    array.Add("MEMBER_TYPE");
                }
                if (m_dataBase.Descriptor.Provider == ProviderType.Alea)
                {
                    if (!array.Contains("MEMBER_WEIGHT"))
                    {
                        array.Add("MEMBER_WEIGHT");
                    }
                }
                else if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
                {
                    if (m_dataBase.Descriptor.IsAS2000)
                    {
                        if (!array.Contains("EXPRESSION"))
                            array.Add("EXPRESSION");
                    }
                    else if (m_dataBase.Descriptor.IsCompatible(ServerVersion.AS2005))
                    {
                        if (!array.Contains("CUSTOM_ROLLUP"))
                            array.Add("CUSTOM_ROLLUP");
                    }
                }

                IDimension dim1 = null;
                EltaNor.DatabaseObjectModel.Olap.IHierarchy hier1 = null;
                // Any exception during the cube lookup is swallowed; the properties added above
                // remain and only the unary-operator property is left out.
                try
                {
                    // For Analysis Services and TM1 the list's dimension is searched first among
                    // the cube's measure dimensions and then among all its dimensions, and after
                    // that its hierarchy; every comparison is a case-insensitive match on unique
                    // name.
                    if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices ||
                        m_dataBase.Descriptor.Provider == ProviderType.TM1)
                    {
                        IDimensions dims = null;
                        dims = m_dataBase.Cubes[m_listTrafo.CubeName].MeasureDimensions;
                        foreach (IDimension dim in dims)
                        {
                            if (string.Compare(dim.UniqueName, dl.ServerList.DimensionUName.Value, true) == 0)
                            {
                                // we found the dim
                                dim1 = dim;
                                break;
                            }
                        }
                        if (dim1 == null)
                        {
                            dims = m_dataBase.Cubes[m_listTrafo.CubeName].Dimensions;
                            foreach (IDimension dim in dims)
                            {
                                if (string.Compare(dim.UniqueName, dl.ServerList.DimensionUName.Value, true) == 0)
                                {
                                    // we found the dim
                                    dim1 = dim;
                                    break;
                                }
                            }
                        }

                        if (dim1 != null)
                        {
                            foreach (EltaNor.DatabaseObjectModel.IHierarchyBase hierBase in dim1.Hierarchies)
                            {
                                EltaNor.DatabaseObjectModel.Olap.IHierarchy hier = (EltaNor.DatabaseObjectModel.Olap.IHierarchy)hierBase;
                                if (string.Compare(hier.UniqueName, dl.ServerList.HierarchyUName.Value, true) == 0)
                                {
                                    // we found the hier
                                    hier1 = hier;
                                    break;
                                }
                            }
                        }

                        if (hier1 != null)
                        {
                            string sUnaryHierName = String.Empty;
                            // On Analysis Services, a hierarchy with any level that has a unary
                            // operator gets <hierarchy>.[UNARY_OPERATOR]; on TM1 a measure
                            // dimension gets <hierarchy>.[EXPRESSION].
                            if (m_dataBase.Descriptor.Provider == ProviderType.AnalysisServices)
                            {
                                foreach (EltaNor.DatabaseObjectModel.Olap.ILevel lvl in hier1.Levels)
                                {
                                    if (lvl.HasUnaryOperator == true)
                                    {
                                        sUnaryHierName = dl.ServerList.HierarchyUName.Value + ".[UNARY_OPERATOR]";
                                        break;
                                    }
                                }
                            }
                            else if (m_dataBase.Descriptor.Provider == ProviderType.TM1 && dim1.DimensionType == DimensionType.Measure)
                            {
                                sUnaryHierName = dl.ServerList.HierarchyUName.Value + ".[EXPRESSION]";

                            }
                            // The property is added only if one was chosen and it is not already
                            // in the list.
                            if (sUnaryHierName != String.Empty && !array.Contains(sUnaryHierName))
                            {
                                array.Add(sUnaryHierName);
                            }
                        }

                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns dimensions that should be added to the query in order to be able to display selected parameters
        /// </summary>
        /// <param name="index">Axe number(0 colums, 1 rows) - needed to store number of dimensions (column or row)</param>
        /// <returns>dimension properties definition</returns>
        protected string GetDimensionPropertiesDefinition(int index)
        {
            StringBuilder defBuilder = new StringBuilder();
            ArrayList arrList = null;

            if (index == 0)
            {
                arrList = m_alDimPropColumns;
            }
            else if (index == 1)
            {
                arrList = m_alDimPropRows;
            }
            // Example: properties P and Q give 'P, Q'; an empty list gives an empty string, and
            // GenerateAxis then leaves out the DIMENSION PROPERTIES clause.
            foreach (string dimProp in arrList)
            {
                defBuilder.Append(dimProp + ", ");
            }

            if (defBuilder.Length > 2)
            {
                defBuilder = defBuilder.Remove(defBuilder.Length - 2, 2);
            }

            return defBuilder.ToString();
        }

        /// <summary>
        /// This function create MDX declaration for subtotals, if it's needed (substotals are enabled for drilled list)
        /// </summary>
        /// <param name="dl">drilled list object (actual list transformed into MDX)</param>
        /// <param name="zeroSuppression">zero suppression flag</param>
        /// <param name="otherAxisSet">MDX of other axis</param>
        /// <returns>resulting MDX - can be NULL in case of no subtotals</returns>
        protected string GenerateSubTotalsFunctions(DrilledList dl, bool zeroSuppression, bool emptySuppression, string otherAxisSet, bool generateSet)
        {
            string ret = null;
            StringBuilder createSubTotals = new StringBuilder();

            // Only when subtotals are enabled does each selected function add a hidden calculated
            // member [hierarchy].[*Function] and a formatting cell calculation to m_sNamedSets,
            // and force colour and format cell properties.
            if (dl.SubTotals.Enable)
            {
                // The list is transformed again so that m_listTrafo.Set belongs to this list.
                TransformList(dl);

                if (dl.SubTotals.Avg)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Avg");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Avg"));
                    createSubTotals.Append(tmpStr + ", ");
                }

                if (dl.SubTotals.Count)
                {
                    m_fForceFormatStringUsage = true;
                    // Count runs over a filtered set when suppression is on. Empty suppression
                    // keeps members whose value, or whose sum over the other axis, is not empty;
                    // zero suppression, if also on, replaces that with a non-zero test on the same
                    // base set.
                    string set = m_listTrafo.Set;
                    if (emptySuppression)
                    {
                        if (otherAxisSet == null)
                            set = "Filter(" + m_listTrafo.Set + ",0 = IsEmpty(Dimensions(0).CurrentMember))";
                        else
                            set = "Filter(" + m_listTrafo.Set + ",0 = IsEmpty(Sum(" + otherAxisSet + ",Dimensions(0).CurrentMember)))";
                    }
                    if (zeroSuppression)
                    {
                        if (otherAxisSet == null)
                            set = "Filter(" + m_listTrafo.Set + ",(Dimensions(0).CurrentMember) <> 0)";
                        else
                            set = "Filter(" + m_listTrafo.Set + ",Sum(" + otherAxisSet + ",Dimensions(0).CurrentMember) <> 0)";
                    }
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, set, "Count");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Count"));
                    createSubTotals.Append(tmpStr + ", ");
                }
                if (dl.SubTotals.Max)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Max");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Max"));
                    createSubTotals.Append(tmpStr + ", ");
                }
                if (dl.SubTotals.Min)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Min");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Min"));
                    createSubTotals.Append(tmpStr + ", ");
                }
                if (dl.SubTotals.Stddev)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Stddev");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Stddev"));
                    createSubTotals.Append(tmpStr + ", ");
                }
                if (dl.SubTotals.Sum)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Sum");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Sum"));
                    createSubTotals.Append(tmpStr + ", ");
                }
                if (dl.SubTotals.Variance)
                {
                    m_fForceFormatStringUsage = true;
                    string tmpStr = GenerateSubTotalFunctionDeclaration((string)dl.ServerList.HierarchyUName, m_listTrafo.Set, "Variance");
                    m_sNamedSets.Add(GenerateSubTotalFormattingDeclaration(tmpStr, "Variance"));
                    createSubTotals.Append(tmpStr + ", ");
                }             
            }

            // Removes the trailing ', ', leaving for example '[H].[*Sum], [H].[*Max]'.
            if (createSubTotals.Length > 0)
            {
                createSubTotals = createSubTotals.Remove(createSubTotals.Length - 2, 2);
                // With generateSet true (one list on the axis), a named set '<set>_Complete' is
                // defined as the union of the list set and the subtotal members, and the list
                // takes that name. Example: [S] becomes [S_Complete], defined as SET [S_Complete]
                // as ' Union([S], {[H].[*Sum]})'.
                if (generateSet == true)
                {
                    string sSetName = m_listTrafo.Set;
                    dl.NamedSetName = sSetName.Insert(sSetName.Length - 1, "_Complete");
                    m_sNamedSets.Add("  SET " + dl.NamedSetName + " as ' Union(" + m_listTrafo.Set + ", {" + createSubTotals + "})' ");
                }
                else
                {
                    // Otherwise the caller receives the braced member list and unions it itself.
                    ret = "{" + createSubTotals.ToString() + "}";
                }
            }
            else
            {
                // Without subtotals the list's name is reset to the transformer set, replacing any
                // _Complete name from an earlier build.
                dl.NamedSetName = m_listTrafo.Set;
            }
            return ret;
        }

        /// <summary>
        /// Generates one by one syntax for subtotals declaration without list (more sets chosen)
        /// </summary>
        /// <param name="hierUName">name of hierarchy</param>
        /// <param name="setName">chosen set</param>
        /// <param name="function">function name (max, min, count)</param>
        /// <returns>resulting name</returns>
        protected string GenerateSubTotalFunctionDeclaration(string hierUName, string setName, string function)
        {
            // Example: hierarchy [H] and function Sum give member [H].[*Sum], defined as ' Sum( {S
            // })', visible =0. The definition enters m_sNamedSets before the caller adds the
            // formatting calculation that refers to it.
            string sRes = hierUName + ".[*" + function + "]";
            m_sNamedSets.Add("MEMBER " + sRes + " as ' " + function + "( {" + setName + " })', visible =0 ");
            return sRes;
        }

        /// <summary>
        /// calculated member of subtotals stores settings that fit to view settings (back,fore colors, format_string)
        /// </summary>
        /// <param name="setName">calculated member that should receive format definitions</param>
        /// <param name="function">Subtotal function</param>
        /// <returns>formatting calculated member</returns>
        protected string GenerateSubTotalFormattingDeclaration(string setName, string function)
        {
            // The counter keeps calculation names unique within a query, for example
            // [____FormattingSum_1] and then [____FormattingMax_2]; Init resets it.
            m_isubTotalFunctionCounter++;
            // The calculation covers only the subtotal member, copies its pass-1002 value and
            // applies the view's subtotal colours at pass 1005.
            return "CELL CALCULATION [____Formatting" + function + "_" + m_isubTotalFunctionCounter.ToString() + "] for '({" + setName +
                "})' as ' CalculationPassValue(Dimensions(0).CurrentMember, 1002)', back_color = '" +
                GenerateColor(m_view.ViewDefinition.Presentation.BColorSubTotals) + "', fore_color='" +
                GenerateColor(m_view.ViewDefinition.Presentation.FColorSubTotals) + "', Calculation_Pass_Number=1005, SOLVE_ORDER=1005 ";
        }

        /// <summary>
        /// Transforms drilled list into set using ListTransformator.
        /// </summary>
        /// <param name="drilledList">drill list</param>
        protected void TransformList(DrilledList drilledList)
        {
            ServerListModel serverAxisItem = drilledList.ServerList;
            // A fresh default CalculationParameters is used on every call; results are read
            // afterwards from the transformer's properties, which the next transform overwrites.
            var calculationParameters = new CalculationParameters();

            m_listTrafo.Transform(serverAxisItem, calculationParameters,m_dataBase.Descriptor);
        }

        /// <summary>
        /// checks if there is some subtotal function desiged
        /// </summary>
        /// <param name="dl">drilled list</param>
        /// <returns>true if there is at least one subtotal, false otherwise</returns>
        protected bool HasDrilledListSubtotals(DrilledList dl)
        {
            // Returns true only when Enable is set and at least one of the seven function flags is
            // on.
            bool ret = false;
            if (dl.SubTotals.Avg)
            {
                ret = true;
            }
            if (dl.SubTotals.Count)
            {
                ret = true;
            }
            if (dl.SubTotals.Max)
            {
                ret = true;
            }
            if (dl.SubTotals.Min)
            {
                ret = true;
            }
            if (dl.SubTotals.Stddev)
            {
                ret = true;
            }
            if (dl.SubTotals.Sum)
            {
                ret = true;
            }
            if (dl.SubTotals.Variance)
            {
                ret = true;
            }

            return ret && dl.SubTotals.Enable;
        }


        #endregion

        /// <summary>
        /// Auxiliary function that generates remaining additional memebers for RSI, the first one was generated earlier.
        /// </summary>
        /// <param name="hierName">name of hierarchy</param>
        /// <param name="slicerHierName">name of slicer hierarchy</param>
        /// <param name="index">index of Generated column, string appended to __NAME, __UNIQUE_NAME, and __LEVEL_NUMBER columns. Necessary only if there are more than one slicers.</param>
        /// <returns>resulting string</returns>
        protected string GenerateAdditionalCalculatedMembersForRSISingleHierarchy(string hierName, string slicerHierName, int index)
        {
            // Defines four hidden members on the slicer hierarchy that expose the name, unique
            // name, parent unique name and level ordinal of the given hierarchy's current member.
            // Example with index 1: [S].[__NAME_1__], [S].[__UNIQUE_NAME_1__],
            // [S].[__PARENT_UNIQUE_NAME_1__] and [S].[__LEVEL_NUMBER_1__].
            StringBuilder sbMdx = new StringBuilder();
            string member_prop_solve_vis = "',solve_order=1,visible=0 ";
            string sIndex = index.ToString();
            sbMdx.Append("member " + slicerHierName + ".[__NAME_" + sIndex + "__] as '" + hierName + ".Currentmember.Name" + member_prop_solve_vis);
            sbMdx.Append("member " + slicerHierName + ".[__UNIQUE_NAME_" + sIndex + "__] as '" + hierName + ".Currentmember.UniqueName" + member_prop_solve_vis);
            sbMdx.Append("member " + slicerHierName + ".[__PARENT_UNIQUE_NAME_" + sIndex + "__] as '" + hierName + ".Currentmember.Parent.UniqueName" + member_prop_solve_vis);
            sbMdx.Append("member " + slicerHierName + ".[__LEVEL_NUMBER_" + sIndex + "__] as '" + hierName + ".Currentmember.Level.Ordinal" + member_prop_solve_vis);

            // The same four names are appended to m_sColumnsForRSI, each preceded by a comma,
            // while the definitions themselves are returned.
            m_sColumnsForRSI += " ," + slicerHierName + ".[__NAME_" + sIndex + "__] , " + slicerHierName +
                ".[__UNIQUE_NAME_" + sIndex + "__] ," + slicerHierName + ".[__PARENT_UNIQUE_NAME_" + sIndex + "__] ," +
                slicerHierName + ".[__LEVEL_NUMBER_" + sIndex + "__] ";

            return sbMdx.ToString();
        }

        /// <summary>
        /// Checks who membersUniqueNames from view exist in appropriate OLAP database
        /// </summary>
        /// <param name="memberUN">member unique name from view</param>
        /// <param name="cubeName">name of the cube</param>
        /// <param name="db">OLAP database</param>
        /// <returns>true if definiton is valid, otherwise false</returns>
        protected bool CheckMemberUniqueNameValidity(string memberUN, string cubeName, IOlapDatabase db)
        {
            bool bRet = false;
            // The probe selects the member alone on rows with an empty column set; a member the
            // cube does not accept makes ExecuteDataSet throw.
            string sMdx = "SELECT {" + memberUN + "} on rows, {} on columns from [" + cubeName + "] ";
            IDataSet ds = null;
            try
            {
                ds = db.ExecuteDataSet(sMdx);
            }
            catch (Exception ex)
            {
                // Any exception counts as invalid; it is logged with the member name and the
                // exception text and is not rethrown.
                LOG.WriteInfo((LogDWCore)LogId.LogAllExceptions, "IViewExecutor: Member name {0} is not valid and has been removed from view definition; \n {1}", memberUN, ex.ToString());
            }
            // A returned data set means the member is valid, and the set is closed straight away
            // because only the success of the query matters.
            if (ds != null)
            {
                bRet = true;
            }
            if (ds != null)
            {
                ds.Close();
            }
            return bRet;
        }

        /// <summary>
        /// Read Values from the registry
        /// </summary>
        internal void ReadRegistrySettings()
        {
            // The settings live under the application's registry root plus its short version, in
            // the General subkey; both the current-user and the local-machine keys are opened.
            StringBuilder regBuilder = new StringBuilder(m_root.ApplicationInfo.RegistryRoot + m_root.ApplicationInfo.ShortVersion);
            regBuilder.Append("\\axlc\\General");
            Microsoft.Win32.RegistryKey regKeyCurrentUser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regBuilder.ToString());
            Microsoft.Win32.RegistryKey regKeyLocalMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBuilder.ToString());

            // JIRA GNV-245 Null Suppression based on fact table
            _bNullSuppresionBasedOnFactTable = false;
            // These defaults apply whenever a key or value is missing: no fact-table null
            // suppression, and the Aggregate method.
            _sAggregationMethod = "Aggregate";
            // Both values are read only when the current-user key exists; the aggregation method
            // itself comes from the local-machine key.
            if (regKeyCurrentUser != null)
            {
                
                object regValueTmpl = regKeyCurrentUser.GetValue("NullSuppresionBasedOnFactTable");
                if (regValueTmpl != null)
                {
                    try
                    {
                        // The fact-table null-suppression flag is honoured only for providers
                        // other than Alea and TM1; a value Convert.ToBoolean cannot parse is
                        // ignored and leaves the flag false.
                        if (m_dataBase.Descriptor.Provider != ProviderType.Alea && m_dataBase.Descriptor.Provider != ProviderType.TM1)
                        {
                            _bNullSuppresionBasedOnFactTable = Convert.ToBoolean(regValueTmpl);
                        }
                    }
                    catch (Exception)
                    { }
                }

                object regValue = null;
                if (regKeyLocalMachine != null)
                    regValue = regKeyLocalMachine.GetValue("AggregationMethod");
                if (regValue != null)
                {
                    try
                    {
                        string tmp = regValue.ToString();
                        // Only Sum or Aggregate, compared case-insensitively, replace the default;
                        // the stored spelling is then used as the MDX function name in
                        // GenerateAggregationMember.
                        if (String.Compare(tmp, "Sum", true) == 0 ||
                            String.Compare(tmp, "Aggregate", true) == 0)
                        {
                            // we are getting only valid strings from registry
                            _sAggregationMethod = tmp;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
        }
    }
}
