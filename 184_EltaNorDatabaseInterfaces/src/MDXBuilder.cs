using System;
using System.Collections.Generic;
using System.Text;

using EltaNor.DatabaseInterfaces.Writeback;

namespace EltaNor.DatabaseInterfaces
{

    /// <summary>
    /// Builds MDX text from string fragments for select, writeback, spreading and KPI queries.
    /// Writeback and spreading text replace the select query completely once they are set.
    /// </summary>
    public class MDXBuilder
    {
        public MDXBuilder(DatabaseDescriptor dbDescriptor)
        {
            descriptor = dbDescriptor;
            Reset();
        }

        /// <summary>
        /// Clears every query part but keeps the descriptor, so one builder can be reused for
        /// another query.
        /// </summary>
        public void Reset()
        {
            cube = null;
            axisDefinitions = new List<string>();
            slicers = null;
            axisDimensionProperties = new List<string>();
            cellProperties = null;
            writeback = null;
            
            splashing = null;
            kpiType = null;
            kpiName = null;
        }

        /// <summary>
        /// Set name of cube to use in query.
        /// Cube name is mandatory for GetMdx() to return results. All other are optional.
        /// </summary>
        public string Cube
        {
            set
            {
                cube = value;
                // Names that already start with '[' are kept as they are; "Sales" becomes
                // "[Sales]". An empty string throws here because index 0 does not exist.
                if (cube[0] != '[')
                {
                    cube = '[' + cube + ']';
                }
            }
        }

        /// <summary>
        /// Generates final MDX.
        /// </summary>
        /// <returns>Resulting MDX.</returns>
        public string GetMDX()
        {
            if (cube == null)
            {
                throw new Exception("Cube is null.");
            }

            StringBuilder b = new StringBuilder();
            bool bFirst = false;

            // Writeback takes priority over spreading, and both take priority over the select; the
            // other stored parts are ignored when either is set.
            if (writeback != null)
            {
                b.Append(writeback);
            }
            else if (splashing != null)
            {
                b.Append(splashing);
            }
            else
            {
                // The KPI is exposed as a calculated measure so it can be placed in the WHERE
                // clause below.
                if (kpiType != null)
                {
                    b.Append("With Member [measures].[CALC_KPI] As '");
                    b.Append(kpiType);
                    b.Append("(\"");
                    b.Append(kpiName);
                    b.Append("\")' ");
                }

                b.Append("Select ");

                // Axes are numbered by their position in the list, not by the number passed to
                // Axis; the first added is Axis(0).
                for (int i = 0; i < axisDefinitions.Count; i++)
                {
                    if (bFirst)
                    {
                        b.Append(',');
                    }
                    else
                    {
                        bFirst = true;
                    }
                    
                    b.Append(axisDefinitions[i]);
                    b.Append(" on Axis(");
                    b.Append(i);
                    b.Append(")");

                    // The properties list is kept parallel to the axis list, with null entries for
                    // "no properties". Every added axis also adds a property entry; the bounds
                    // check guards against a missing one.
                    if ((i < axisDimensionProperties.Count)
                         && (axisDimensionProperties[i] != null))
                    {
                        b.Append(" DIMENSION PROPERTIES ");
                        b.Append(axisDimensionProperties[i]);
                    }
                }

                b.Append(" From ");
                b.Append(cube);

                if (slicers != null)
                {
                    b.Append(" Where (");
                    b.Append(slicers);
                    
                    if (kpiType != null)
                    {
                        // An empty slicer string would otherwise leave a leading comma inside the
                        // tuple.
                        if (slicers.Length > 0)
                        {
                            b.Append(',');
                        }
                        
                        b.Append("[measures].[CALC_KPI]");
                    }

                    b.Append(')');
                }
                else if (kpiType != null)
                {
                    b.Append(" Where (");
                    b.Append("[measures].[CALC_KPI]");
                    b.Append(')');
                }

                // Cell properties are dropped whenever a KPI query is built.
                if (cellProperties != null && kpiType == null)
                {
                    b.Append(" CELL PROPERTIES ");
                    b.Append(cellProperties);
                }
            }

            return b.ToString();
        }

        /// <summary>
        /// Set all members to be displayed on the columns axis.
        /// Depending on members, it can make a set for columns axis definition (e.g. when list passed is 1+2+3).
        /// </summary>
        /// <param name="members">List of members to be displayed on axis.</param>
        /// <param name="properties">List of properties to be displayed for axis. Pass NULL if none needed.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool Columns(IList<string> members, IList<string> properties)
        {
            return Axis(0, members, properties);
        }

        /// <summary>
        /// Set all members to be displayed on the rows axis.
        /// Depending on members, it can make a set for rows axis definition.
        /// </summary>
        /// <param name="members">List of members to be displayed on axis.</param>
        /// <param name="properties">List of properties to be displayed for axis. Pass NULL if none needed.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool Rows(IList<string> members, IList<string> properties)
        {
            return Axis(1, members, properties);
        }

        /// <summary>
        /// Set slicers to be used in query.
        /// </summary>
        /// <param name="members">List of members to be used as slicers.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool Slicers(IList<string> members)
        {
            return Axis(-1, members, null);
        }

        /// <summary>
        /// Use list of lists of members to form axes and slicers with.
        /// 
        /// Members are expected to be a list of one or more lists.
        /// Each list of this list is expected to have a non-zero number of entries to make a set in a axis definition or a single item for slicer spec.
        /// If a list has one member in it, that member will be used as a slicer, otherwise it will be placed on the axis.
        /// Lists are put on axes depending on position of axis member list in members list.
        /// </summary>
        /// <param name="members">List of members to be displayed on specified axis.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool AxisAndSlicers(IList<IList<string>> members)
        {
            // Returns false, rather than throwing, on a null or empty outer list or on any null or
            // empty inner list. Axes added before an empty inner list is found stay added.
            if ((members == null) || (members.Count == 0))
            {
                return false;
            }

            int axisNum = 0;
            StringBuilder builder = CreateStringBuilder(members.Count);
            
            bool bFirst = true;
            for (int i = 0; i < members.Count; i++)
            {
                if ((members[i] == null) || (members[i].Count == 0))
                {
                    return false;
                }

                // A one-member list becomes part of the slicer tuple; lists with several members
                // become consecutive axes. For example, [[a],[b,c],[d]] gives slicer "a,d" and
                // Axis(0) {b,c}.
                if (members[i].Count == 1)
                {
                    if (bFirst)
                    {
                        builder.Append(members[i][0]);
                        bFirst = false;
                    }
                    else
                    {
                        builder.Append(',');
                        builder.Append(members[i][0]);
                    }
                }
                else
                {
                    if (!Axis(axisNum, members[i], null))
                    {
                        return false;
                    }
                    
                    ++axisNum;
                }
            }

            // Slicers are replaced only if at least one single-member list was seen; otherwise the
            // earlier slicers are kept.
            if (!bFirst)
            {
                slicers = builder.ToString();
            }

            return true;
        }

        /// <summary>
        /// Set all members to be displayed on specified axis.
        /// </summary>
        /// <param name="axisNumber">Number of axis the members to be displayed on. Should be -1 for slicers, 0 for columns axis, 1 for rows axis.</param>
        /// <param name="members">List of members to be displayed on specified axis.</param>
        /// <param name="properties">List of properties to be displayed for axis. Pass NULL if none needed.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool Axis(int axisNumber, IList<string> members, IList<string> properties)
        {
            // Any value of -1 or above is accepted. Numbers of 0 or more all just append the next
            // axis, so the number given does not choose the position.
            if (axisNumber < -1)
            {
                throw new Exception("Incorrect axis number.");
            }

            if ((members == null) || (members.Count <= 0))
            {
                throw new Exception("No members to put on axis.");
            }

            if (axisNumber >= 0)
            {
                axisDefinitions.Add(MakeSet(members, true));

                if (properties != null)
                {
                    axisDimensionProperties.Add(MakeSet(properties, false));
                }
                else
                {
                    axisDimensionProperties.Add(null);
                }
            }
            else if (axisNumber == -1)
            {
                // A slicer call overwrites any earlier slicers instead of adding to them.
                slicers = MakeSet(members, false);
            }

            return true;
        }

        /// <summary>
        /// Set leaf members of specific member to be displayed on an axis.
        /// </summary>
        /// <param name="member">Name of member which leaves are displayed on specified axis.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool Leaves(string member)
        {
            if (member == null)
            {
                throw new Exception("No member to put on axis.");
            }

            StringBuilder builder = new StringBuilder();

            builder.Append("{descendants(");
            builder.Append(member);
            builder.Append(",");
            builder.Append(member);

            // Alea takes the level count from the Dimension; the other providers take it from the
            // Hierarchy.
            if (descriptor.Provider == ProviderType.Alea)
            {
                builder.Append(".Dimension.levels.count");
            }
            else
            {
                builder.Append(".Hierarchy.levels.count");
            }

            builder.Append(",leaves)}");

            // A null dimension property entry is added so the two lists stay in step for the
            // axes that follow.
            axisDefinitions.Add(builder.ToString());
            axisDimensionProperties.Add(null);

            return true;
        }

        /// <summary>
        /// Sets cell properties to be displayed for each resulting cell.
        /// </summary>
        /// <param name="properties">List of names of cell properties.</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool CellProperties(IList<string> properties)
        {
            if ((properties == null) || (properties.Count <= 0))
            {
                throw new Exception("No cell properties to put in MDX.");
            }

            cellProperties = MakeSet(properties, false);

            return cellProperties != null;
        }

        /// <summary>
        /// Makes MDX to write specified value to specified members (cell) of a cube.
        /// </summary>
        /// <param name="members">List of members making up the cell to write to.</param>
        /// <param name="val">The value to write.</param>
        /// 
        /// It is ASSUMED that all members of list specify the cell and will be in slicer by default.
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool SingleCellWriteback(IList<string> members, string val)
        {
            if ((members == null) || (members.Count <= 0))
            {
                throw new Exception("No members to specify cell for writeback.");
            }

            if (val == null)
            {
                throw new Exception("No value specifed for writeback.");
            }

            if (cube == null)
            {
                throw new Exception("No cube specifed for writeback.");
            }

            if (descriptor == null)
            {
                throw new Exception("We need to specify provider type for writeback.");
            }

            // Only the AS and Alea providers have writeback syntax; any other provider throws.
            if (descriptor.Provider == ProviderType.AS)
            {
                writeback = "UPDATE CUBE " + cube + " SET (" + MakeSet(members, false) + ") = " + val;
            }
            else if (descriptor.Provider == ProviderType.Alea)
            {
                writeback = "SELECT {WriteValue((" + MakeSet(members, false) + "), " + val + ")} on AXIS(0) FROM " + cube;
            }
            else
            {
                throw new Exception("Unknown provider for writeback.");
            }

            return true;
        }

        /// <summary>
        /// Builds a spreading statement that distributes newValue over the cells below
        /// destinationCell. It returns false instead of throwing when there is no descriptor, no
        /// cube, or the provider is not supported. currentCellValue is never read.
        /// </summary>
        public bool Spreading(WritebackCommand splasherCommand, IList<string> destinationCell, Double newValue, Double currentCellValue)
        {
            if (descriptor == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(cube))
            {
                return false;
            }

            if (descriptor.Provider == ProviderType.AS)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("UPDATE CUBE ");
                sb.Append(cube);
                sb.Append(" SET (");
                sb.Append(MakeSet(destinationCell, false));
                sb.Append(") = ");
                // Uses the invariant culture's number format, so the decimal separator is always
                // a point.
                sb.Append(newValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sb.Append(" ");

                // A Distribution value outside these cases adds no spreading clause, leaving a
                // plain UPDATE statement.
                switch (splasherCommand.Distribution)
                {
                    case WritebackDistribution.Equal:
                        if (splasherCommand.Type == WritebackType.Allocate)
                        {
                            sb.Append("USE_EQUAL_ALLOCATION");
                        }
                        else
                        {
                            sb.Append("USE_EQUAL_INCREMENT");
                        }
                        break;
                    case WritebackDistribution.Weighted:
                        if (splasherCommand.Type == WritebackType.Allocate)
                        {
                            sb.Append("USE_WEIGHTED_ALLOCATION ");
                        }
                        else
                        {
                            sb.Append("USE_WEIGHTED_INCREMENT ");
                        }
                        sb.Append(" BY ((Dimensions(0).CurrentMember)/(");
                        sb.Append(MakeSet(destinationCell, false));
                        sb.Append("))");
                        break;
                    // Copy and Like both weight by the source tuple. Each source member is used
                    // directly if it is a leaf, or mapped to its cousin at the current member
                    // otherwise.
                    case WritebackDistribution.Copy:
                    case WritebackDistribution.Like:
                        sb.Append("USE_WEIGHTED_ALLOCATION ");
                        sb.Append(" BY ((");
                        // SourceTuple must contain at least one item; an empty tuple makes MakeSet
                        // throw below.
                        for (int i = 0; i < splasherCommand.SourceTuple.Count; i++)
                        {
                            String member = splasherCommand.SourceTuple[i].ToString();
                            if (i > 0)
                            {
                                sb.Append(",");
                            }
                            sb.Append("StrToMember(Iif(IsLeaf(");
                            sb.Append(member);
                            sb.Append("),\"");
                            sb.Append(member);
                            sb.Append("\",\"Cousin(");
                            sb.Append(member);
                            sb.Append(".Dimension.CurrentMember,");
                            sb.Append(member);
                            sb.Append(")\"))");
                        }
                        sb.Append(")/(");
                        sb.Append(MakeSet(splasherCommand.SourceTuple, false));
                        sb.Append("))");
                        break;
                    // BaseValues is supported only for Allocate; any other Type returns false and
                    // leaves the spreading text unchanged.
                    case WritebackDistribution.BaseValues:
                        if (splasherCommand.Type == WritebackType.Allocate)
                        {
                            sb.Append("USE_EQUAL_ALLOCATION ");
                        }
                        else
                        {
                            return false;
                        }
                        sb.Append(" BY ((Dimensions(0).CurrentMember)/(");
                        sb.Append(MakeSet(destinationCell, false));
                        sb.Append("))");
                        break;
                }
                splashing = sb.ToString();
            }
            else if (descriptor.Provider == ProviderType.Alea)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT {SplashValue(");

                // Selects the numeric distribution mode passed to SplashValue. An unlisted
                // Distribution writes no mode and leaves a leading comma.
                switch (splasherCommand.Distribution)
                {
                    case WritebackDistribution.Equal:
                        sb.Append("0");
                        break;
                    case WritebackDistribution.Weighted:
                        sb.Append("1");
                        break;
                    case WritebackDistribution.Copy:
                    case WritebackDistribution.Like:
                        sb.Append("2");
                        break;
                    case WritebackDistribution.BaseValues:
                        sb.Append("4");
                        break;
                }

                sb.Append(",(");
                sb.Append(MakeSet(destinationCell, false));
                sb.Append("),");
                if (splasherCommand.Distribution == WritebackDistribution.Like || splasherCommand.Distribution == WritebackDistribution.Copy)
                {
                    sb.Append("(");
                    sb.Append(MakeSet(splasherCommand.SourceTuple, false));
                    sb.Append("),");
                }
                sb.Append(newValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // BaseValues omits the trailing arguments that every other mode appends.
                if (splasherCommand.Distribution != WritebackDistribution.BaseValues)
                {
                    sb.Append(",1=1,6,1=1");
                }
                sb.Append(")} on AXIS(0) FROM ");
                sb.Append(cube);

                splashing = sb.ToString();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Transforms a query to be suitable for retrieving KPI's.
        /// </summary>
        /// <param name="kpiType">Name of KPI property (e.g. "KPIValue").</param>
        /// <param name="kpiName">Name of KPI (e.g. "Sales Amount").</param>
        /// 
        /// Returns true if function succeeds or false otherwise.
        public bool KPI(string _kpiType, string _kpiName)
        {
            if ((_kpiType == null) || (_kpiType.Length == 0))
            {
                return false;
            }

            if ((_kpiName == null) || (_kpiName.Length == 0))
            {
                return false;
            }

            kpiType = _kpiType;
            kpiName = _kpiName;

            return true;
        }

        // ********************************
        // private stuff
        // ********************************

        private string MakeSet(IList<string> members, bool brackets)
        {
            // Joins members with commas and optionally wraps them in braces; for example, [a,b]
            // gives "{a,b}". A null or empty list throws.
            if ((members == null) || (members.Count <= 0))
            {
                throw new Exception("No members to put in set.");
            }

            StringBuilder builder = CreateStringBuilder(members.Count);

            if (brackets)
            {
                builder.Append('{');
            }
            builder.Append(members[0]);

            for (int i = 1; i < members.Count; i++)
            {
                builder.Append(',');
                builder.Append(members[i]);
            }

            if (brackets)
            {
                builder.Append('}');
            }

            return builder.ToString();
        }

        private string MakeSetFromArrayList(System.Collections.ArrayList members, bool brackets)
        {
            if ((members == null) || (members.Count <= 0))
            {
                throw new Exception("No members to put in set.");
            }

            StringBuilder builder = CreateStringBuilder(members.Count);

            if (brackets)
            {
                builder.Append('{');
            }
            builder.Append(members[0].ToString());

            for (int i = 1; i < members.Count; i++)
            {
                builder.Append(',');
                builder.Append(members[i].ToString());
            }

            if (brackets)
            {
                builder.Append('}');
            }

            return builder.ToString();
        }

        /// <summary>
        /// Pre-sizes the buffer at 16 characters per item. The checked integer multiply throws on
        /// overflow before the Double comparison can cap the value.
        /// </summary>
        private StringBuilder CreateStringBuilder(int itemsCount)
        {
            // NOTE: cast from Double to Int32 that doesn't fit throws exception
            const int ItemLength = 16;
            Double totalSize = checked(itemsCount * ItemLength);
            int capacity;
            if (totalSize > Int32.MaxValue)
            {
                capacity = Int32.MaxValue;
            }
            else
            {
                capacity = (int)totalSize;
            }

            return new StringBuilder(capacity);
        }

        // config
        private DatabaseDescriptor descriptor;

        // query
        private string cube;
        private string slicers;
        private List<String> axisDefinitions;
        private List<String> axisDimensionProperties;
        private string cellProperties;
        private string writeback;

        private string splashing;
        private string kpiType;
        private string kpiName;
    }

}
