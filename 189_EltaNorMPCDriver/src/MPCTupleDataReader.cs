/*
 * Reads the tuples of one axis in an XML query result row by row, as member properties. The
 * constructor chooses the axis by ordinal (-1 means the last one). It builds a DataTable of
 * columns from the HierarchyInfo property descriptions, recording how many columns each hierarchy
 * adds, and finds the matching Tuples element. Read moves a cursor over the Tuple elements.
 * GetItem maps a column index back to its hierarchy, finds the member at that position in the
 * current tuple and returns the property as a string or a clamped Int32. The reader stays closed
 * when the axis has no AxisInfo.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.ODBO;
using System.Data;
using System.Xml;
using EltaNor.Common;

namespace EltaNor.MPCDriver
{
    internal class MPCTupleDataReader : IODBODataReader
    {
        /// <summary>
        /// Starts true and becomes false only when the constructor finds the requested AxisInfo; a
        /// closed reader reports zero columns.
        /// </summary>
        private bool m_bClosed;
        /// <summary>
        /// Column schema only; no rows are ever added. ColumnName holds the property's name
        /// attribute, and Caption holds the XML element name to look up inside a Member.
        /// </summary>
        private DataTable m_tableColumns;
        private XmlDocument m_doc;
        /// <summary>
        /// The Tuples element of the selected axis, or null when the axis has no tuples, in which
        /// case both Read overloads return false.
        /// </summary>
        private XmlNode m_nodeMembers;
        /// <summary>
        /// Cursor on the current Tuple element; it is null until the first successful Read.
        /// </summary>
        private XmlNode m_currentMember;
        private int m_iAxisOrdinal;
        /// <summary>
        /// Number of hierarchies on the selected axis; above 1, GetItem must split the column index
        /// across hierarchies.
        /// </summary>
        private int m_iTupleMembersCount;
        /// <summary>
        /// Columns contributed by each hierarchy, in order; the sum equals the table's column
        /// count.
        /// </summary>
        private int[] m_propertyCount;
        private IObjectModelRoot m_objectModelRoot;
        #region IDataReader Members
        public IEnumerable<string> Columns
        {
            get { return null; }
        }
        /// <summary>
        /// The document is shared, not copied. dataTableIn only filters which properties become
        /// columns; its own columns are not copied.
        /// </summary>
        public MPCTupleDataReader(XmlDocument XMLDoc, 
            int iAxisOrdinal, 
            System.Data.DataTable dataTableIn, 
            IObjectModelRoot objectModelRoot)
        {
            m_objectModelRoot = objectModelRoot;
            m_bClosed = true;
            m_iAxisOrdinal = iAxisOrdinal;
            m_iTupleMembersCount = 0;
            List<int> propCounters = new List<int>();
            int iCounter = 0;
            m_doc = XMLDoc;
            m_nodeMembers = null;
            m_currentMember = null;

            //get the olap info node from document root
            XmlNode olapInfo = m_doc.DocumentElement.FirstChild;
            while (olapInfo != null && olapInfo.Name != "OlapInfo")
            {
                olapInfo = olapInfo.NextSibling;
            }
            //get the axes info node from olapinfo node
            XmlNode AxesInfo = olapInfo.FirstChild;
            while (AxesInfo != null && AxesInfo.Name != "AxesInfo")
            {
                AxesInfo = AxesInfo.NextSibling;
            }

            m_tableColumns = new DataTable();

            // Default member columns exist only when no filter table is given; the first
            // hierarchy's matching properties then reuse them instead of adding duplicates.
            if (dataTableIn == null)
            {
                //add columns 
                m_tableColumns.Columns.Add("MEMBER_UNIQUE_NAME");
                m_tableColumns.Columns.Add("MEMBER_CAPTION");
                m_tableColumns.Columns.Add("LEVEL_UNIQUE_NAME");
                m_tableColumns.Columns.Add("LEVEL_NUMBER", System.Type.GetType("System.Int32"));
                m_tableColumns.Columns.Add("DISPLAY_INFO", System.Type.GetType("System.Int32"));
            }

            if (AxesInfo != null)
            {
                //look at All te axes Info
                XmlNode AxisInfo = AxesInfo.FirstChild;
                int current = 0;
                while (AxisInfo != null)
                {
                    if (AxisInfo.Name == "AxisInfo")
                    {
                        // Ordinal -1 selects the AxisInfo with no next sibling of any node type,
                        // which is normally the slicer.
                        if (current == iAxisOrdinal || (iAxisOrdinal == -1 && AxisInfo.NextSibling == null))
                        {
                            //isolate properties
                            XmlNode dimension = AxisInfo.FirstChild;
                            while (dimension != null && dimension.Name != "HierarchyInfo")
                                dimension = dimension.NextSibling;
                            //now loop through each property node
                            while (dimension != null)
                            {
                                //isolate attributes
                                for (XmlNode propNode = dimension.FirstChild; propNode != null; propNode = propNode.NextSibling)
                                {
                                    string name = propNode.Attributes["name"].Value;
                                    // Reduces a qualified name to its last bracketed part, e.g.
                                    // "[Time].[Year].[MEMBER_CAPTION]" becomes "MEMBER_CAPTION"
                                    // after the cut at the last '[' and the next ']'.
                                    if (name.IndexOf("].[") >= 0)
                                    {
                                        //get the actual value of the propertie
                                        int index = name.LastIndexOf('[');
                                        if (index > -1)
                                        {
                                            name = name.Substring(index + 1);
                                        }
                                        index = name.IndexOf(']');
                                        if (index > -1)
                                            name = name.Substring(0, index);

                                    }
                                    // The short name is what the filter table is checked against.
                                    if (dataTableIn == null || dataTableIn.Columns.IndexOf(name) >= 0)
                                    {
                                        // From the second hierarchy on, the full qualified name
                                        // becomes the column name so that, e.g., two
                                        // MEMBER_CAPTION properties do not collide.
                                        if (m_iTupleMembersCount > 0)
                                            name = propNode.Attributes["name"].Value;
                                        //see if such column exits
                                        if (m_tableColumns.Columns.IndexOf(name) >= 0)
                                        {
                                            m_tableColumns.Columns[name].Caption = propNode.Name;
                                        }
                                        else
                                        {
                                            DataColumn column = m_tableColumns.Columns.Add(name);
                                            System.Type dbType = System.Type.GetType("System.String");
                                            // These four properties are typed Int32, matching the
                                            // numeric parsing in GetItem; every other column is a
                                            // string.
                                            switch (name)
                                            {
                                                case "LEVEL_NUMBER":
                                                case "CHILDREN_CARDINALITY":
                                                case "DISPLAY_INFO":
                                                case "PARENT_LEVEL":
                                                    dbType = System.Type.GetType("System.Int32");
                                                    break;
                                            }
                                            column.Caption = propNode.Name;
                                            column.DataType = dbType;
                                        }
                                    }
                                }
                                // Records the columns this hierarchy added. The first count
                                // includes the default columns, e.g. five defaults plus two new
                                // properties give 7, then a second hierarchy with three properties
                                // gives 3.
                                propCounters.Add(m_tableColumns.Columns.Count - iCounter);
                                iCounter = m_tableColumns.Columns.Count;
                                dimension = dimension.NextSibling;
                                m_iTupleMembersCount++;
                            }

                            //get the number of properties in the Axis node
                            m_propertyCount = new int[propCounters.Count];
                            int index1 = 0;
                            foreach (int i in propCounters)
                            {
                                m_propertyCount[index1++] = i;
                            }
                            m_bClosed = false;
                            break;
                        }
                        current++;
                    }
                    AxisInfo = AxisInfo.NextSibling;
                }
            }

            // Tuples are located by the same ordinal rule, this time over the Axis children of
            // Axes.
            if (!m_bClosed)//look for the node tuples for current axis
            {
                //get axes element
                XmlNode axesRoot = m_doc.DocumentElement.FirstChild;
                while (axesRoot != null && axesRoot.Name != "Axes")
                {
                    axesRoot = axesRoot.NextSibling;
                }

                if (axesRoot != null)
                {
                    XmlNode AxisNode = axesRoot.FirstChild;
                    int count = 0;
                    while (AxisNode != null)
                    {
                        if (AxisNode.Name == "Axis")
                        {
                            if (count == iAxisOrdinal || (iAxisOrdinal == -1 && AxisNode.NextSibling == null))
                            {
                                XmlNode tuples = AxisNode.FirstChild;
                                while (tuples != null && tuples.Name != "Tuples")
                                {
                                    tuples = tuples.NextSibling;
                                }
                                // A Tuples element with no children is treated like a missing one,
                                // leaving m_nodeMembers null.
                                if (tuples == null || tuples.FirstChild == null)
                                    break;
                                m_nodeMembers = tuples;
                                break;
                            }
                            count++;

                        }
                        AxisNode = AxisNode.NextSibling;
                    }
                }
            }
        }


        /// <summary>
        /// Builds a detached row from NewRow, filled through GetItem for the current tuple, so a
        /// successful Read must come first. It returns null when there are no columns.
        /// </summary>
        public DataRow GetRow()
        {
            if (m_tableColumns.Columns.Count > 0)
            {
                DataRow row = m_tableColumns.NewRow();
                for (int i = 0; i < row.ItemArray.Length; i++)
                    row[i] = GetItem(i);
                return row;
            }
            return null;
        }

        /// <summary>
        /// Returns the internal table itself, so changing its columns changes what GetItem looks
        /// up.
        /// </summary>
        public DataTable GetSchemaTable()
        {
            return m_tableColumns;
        }
        /// <summary>
        /// Always restarts from the first tuple and then advances shift times. With three tuples,
        /// shift 2 lands on the third and returns true; shift 5 stops on the last and returns
        /// false. A negative shift returns false but still leaves the cursor on the first tuple.
        /// </summary>
        public bool Read(int shift)
        {
            if (m_nodeMembers != null)
                m_currentMember = m_nodeMembers.FirstChild;
            else return false;

            while (m_currentMember != null && shift > 0)
            {
                if (m_currentMember.NextSibling != null)
                {
                    m_currentMember = m_currentMember.NextSibling;
                    shift--;
                }
                else
                    break;
            }
            return shift == 0;
        }

        public int ColumnCount
        {
            get
            {
                // Closed means no AxisInfo matched the ordinal, so no axis columns apply.
                if (m_bClosed)
                    return 0;
                return m_tableColumns.Columns.Count;
            }
        }

        public bool IsClosed
        {
            get { return m_bClosed; }
        }

        public void Close()
        {
            Dispose();
        }

        public int GetColumnIndex(string name)
        {
            return m_tableColumns.Columns.IndexOf(name);
        }

        /// <summary>
        /// Resolves the column index to a hierarchy, then to the Member at that position in the
        /// current tuple, then to the child element named by the column's caption. It returns null
        /// for an out-of-range index, a missing member or a missing property.
        /// </summary>
        public object GetItem(int index)
        {
            int iPropIndex = 0;
            if (m_iTupleMembersCount > 1)
            {
                //got a valid dimension index
                int propIndex = index;
                // Example with counts [7,3]: index 8 is not below 7, so it becomes 1 in hierarchy
                // 1, which fits in 3; index 10 runs past both counts and returns null.
                while (iPropIndex < m_iTupleMembersCount && propIndex >= m_propertyCount[iPropIndex])
                {
                    propIndex -= m_propertyCount[iPropIndex];
                    iPropIndex++;
                }
                if (iPropIndex >= m_iTupleMembersCount)
                    return null;
            }
            //check for index being valid else return null
            if (m_tableColumns.Columns.Count <= index)
                return null;
            // The two names are swapped on purpose: the caption gives the XML element to find,
            // while the stripped column name chooses how the value is typed.
            string columnName = m_tableColumns.Columns[index].Caption;
            System.String columnCaption = m_tableColumns.Columns[index].ColumnName;
            if (columnCaption.IndexOf("].[") >= 0)
            {
                //get the actual value of the propertie
                int i = columnCaption.LastIndexOf('[');
                if (i > -1)
                {
                    columnCaption = columnCaption.Substring(i + 1);
                }
                i = columnCaption.IndexOf(']');
                if (i > -1)
                    columnCaption = columnCaption.Substring(0, i);

            }

            // Requires a current tuple from Read. Only Member children count, so other elements
            // inside the Tuple are skipped.
            XmlNode memberNode = m_currentMember.FirstChild;
            while (memberNode != null && memberNode.Name != "Member")
                memberNode = memberNode.NextSibling;
            if (m_iTupleMembersCount > 1)
            {
                int count = iPropIndex;
                // Moves on to the iPropIndex-th Member, so the tuple's members must follow the
                // same order as the HierarchyInfo elements.
                while (memberNode != null && count > 0)
                {
                    memberNode = memberNode.NextSibling;
                    if (memberNode != null && memberNode.Name == "Member")
                        count--;
                }
            }

            if (memberNode != null)
            {
                XmlNode node = memberNode.FirstChild;
                while (node != null && node.Name != columnName)
                    node = node.NextSibling;

                if (node != null)
                {
                    Object result = null;

                    // These properties stay as text apart from DISPLAY_INFO, which is parsed into
                    // an Int32 below.
                    if (columnCaption.CompareTo("MEMBER_UNIQUE_NAME") == 0 ||
                        columnCaption.CompareTo("MEMBER_CAPTION") == 0 ||
                        columnCaption.CompareTo("PARENT_UNIQUE_NAME") == 0 ||
                         columnCaption.CompareTo("LEVEL_UNIQUE_NAME") == 0 ||
                         columnCaption.CompareTo("DISPLAY_INFO") == 0 ||
                         columnCaption.CompareTo("DESCRIPTION") == 0)
                    {
                        //if type int then extract
                        if (columnCaption.CompareTo("DISPLAY_INFO") == 0)
                        {
                            Int32 size = 0;
                            try
                            {
                                size = Int32.Parse(node.InnerText);
                                if (size < 0)
                                    size = 0;
                                // In web-based applications, flag 0x10000 is added when the next
                                // tuple with a different member at this position has a
                                // PARENT_UNIQUE_NAME equal to this member's UName, meaning that
                                // member is its child.
                                if (m_objectModelRoot.ApplicationInfo.Type == ApplicationType.WebBased)
                                {
                                    //set the 0x10000 flag if the next different member
                                    //is a child of this member
                                    XmlNode current = m_currentMember;
                                    XmlNode next = null;
                                    do
                                    {
                                        current = current.NextSibling;
                                        next = null;
                                        if (current != null)
                                        {
                                            next = current.FirstChild;
                                            while (next != null && next.Name != "Member")
                                                next = next.NextSibling;
                                            if (m_iTupleMembersCount > 1)
                                            {

                                                int count = iPropIndex;
                                                while (next != null && count > 0)
                                                {
                                                    next = next.NextSibling;
                                                    if (next != null && next.Name == "Member")
                                                        count--;
                                                }
                                            }
                                        }
                                    } while (next != null && next.InnerXml == memberNode.InnerXml);
                                    if (next != null)
                                    {
                                        //get the unique name
                                        node = memberNode.FirstChild;
                                        while (node != null && node.Name != "UName")
                                            node = node.NextSibling;
                                        if (node != null)
                                        {
                                            string Uname = node.InnerText;
                                            node = next.FirstChild;
                                            while (node != null && node.Name != "PARENT_UNIQUE_NAME")
                                                node = node.NextSibling;
                                            if (node != null)
                                            {
                                                string ParentUniqueName = node.InnerText;
                                                if (ParentUniqueName.CompareTo(Uname) == 0)
                                                {
                                                    size |= 0x10000;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                size = 0;
                            }
                            result = size;
                        }
                        else
                        {
                            result = node.InnerText;
                        }
                        
                    }
                    else if (columnCaption.CompareTo("LEVEL_NUMBER") == 0 ||
                        columnCaption.CompareTo("PARENT_LEVEL") == 0 ||
                        columnCaption.CompareTo("CHILDREN_CARDINALITY") == 0)
                    {
                        // Numeric level and cardinality values are clamped so that negative or
                        // unparsable text becomes 0.
                        Int32 val = 0;
                        try
                        {
                            val = Int32.Parse(node.InnerText);
                            if (val < 0)
                                val = 0;
                        }
                        catch (Exception)
                        {
                            val = 0;
                        }
                        result = val;
                    }
                    else
                    {
                        result = node.InnerText;
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// The first call moves to the first tuple and later calls advance by one. At the end it
        /// returns false and leaves the cursor on the last tuple, so further calls keep returning
        /// false.
        /// </summary>
        public bool Read()
        {
            if (m_currentMember != null)
            {
                if (m_currentMember.NextSibling != null)
                {
                    m_currentMember = m_currentMember.NextSibling;
                    return true;
                }
                return false;
            }
            if (m_nodeMembers != null)
                m_currentMember = m_nodeMembers.FirstChild;
            if (m_currentMember != null)
                return true;
            return false;

        }
        #endregion

        ~MPCTupleDataReader()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an opened reader releases its references here. The finalizer passes false and
        /// releases nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // If disposing equals true, release the managed references.
            if (disposing && !m_bClosed)
            {
                m_bClosed = true;
                m_currentMember = null;
                m_doc = null;
                m_nodeMembers = null;
                m_propertyCount = null;
                m_tableColumns = null;
            }
        }
        #endregion

    }
}
