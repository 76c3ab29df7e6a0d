/*
 * Wraps one XML query result and exposes it as an ODBO data set: the constructor parses the whole
 * text into a document, and tuple and cell readers are later created over that same document on
 * demand. GetAxisInfo walks the OlapInfo/AxesInfo description together with the Axes data section
 * and returns one AxisInfo per axis, with its hierarchy count, tuple count, per-hierarchy property
 * counts and names. It inserts placeholders for missing column and row axes and gives the slicer
 * ordinal -1. As a side effect it fills the raw hierarchy names behind DimensionUniqueNames.
 * Close/Dispose drop every reference to the document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common;

namespace EltaNor.MPCDriver
{
    internal class MPCDataset : IODBODataSet
    {
        /// <summary>
        /// Set once by Dispose(true); it is never reset, so a closed data set stays closed.
        /// </summary>
        private bool m_bClosed;
        private XmlDocument m_XMLDoc;
        /// <summary>
        /// Optional schema rows; GetAxisInfo matches a hierarchy name against column 1 of each row
        /// and swaps in column 0.
        /// </summary>
        private ISchemaRows m_dimensions;
        /// <summary>
        /// Raw hierarchy name attributes in document order, appended by GetAxisInfo; stays null
        /// until some axis with a HierarchyInfo has been processed.
        /// </summary>
        private List<string> m_dimIDs;
        private IObjectModelRoot m_objectModelRoot;
        /// <summary>
        /// Returns the live list itself, so it is null before GetAxisInfo runs and grows with each
        /// further call.
        /// </summary>
        public List<string> DimensionUniqueNames
        {
            get
            {
                return m_dimIDs;
            }
        }
        /// <summary>
        /// LoadXml parses eagerly, so malformed text fails here with an XmlException and no
        /// instance is created.
        /// </summary>
        public MPCDataset(string sXMLData, IObjectModelRoot objectModelRoot, ISchemaRows dimensions)
        {
            m_objectModelRoot = objectModelRoot;
            this.m_bClosed = false;
            this.m_XMLDoc = new XmlDocument();
            this.m_XMLDoc.LoadXml(sXMLData);
            m_dimIDs = null;
            m_dimensions = dimensions;
        }

        /// <summary>
        /// A new reader is built on each call and shares this data set's document; passing null as
        /// the table makes the reader use its default member columns.
        /// </summary>
        public IODBODataReader GetTupleDataReader(int iAxisOrdinal)
        {
            MPCTupleDataReader tupleDataReader = new MPCTupleDataReader(m_XMLDoc, iAxisOrdinal, null, m_objectModelRoot);
            return tupleDataReader;
        }

        public IOlapCellDataReader GetCellDataReader()
        {
            // The cell reader is given the root element rather than the document.
            IOlapCellDataReader cellDataReader = new EltaNor.DatabaseInterfaces.XmlServantCellDataReader(m_XMLDoc.DocumentElement);
            return cellDataReader;
        }

        /// <summary>
        /// Assumes the root has an OlapInfo child. Entries come out in processing order, with
        /// placeholders first, so list position is not always the ordinal. Example: AxesInfo
        /// holding Axis0 with hierarchies, then SlicerAxis, yields (0,...), a row placeholder
        /// (1,0,0), then (-1,...).
        /// </summary>
        public List<AxisInfo> GetAxisInfo()
        {
            List<AxisInfo> AxisInfo = new List<AxisInfo>();
            XmlNode olapInfo = m_XMLDoc.DocumentElement.FirstChild;
            while (olapInfo != null && olapInfo.Name != "OlapInfo")
            {
                olapInfo = olapInfo.NextSibling;
            }
            XmlNode xNode = olapInfo.FirstChild;
            while (xNode != null && xNode.Name != "AxesInfo")
            {
                xNode = xNode.NextSibling;
            }
            // Axes is found the same way, but its Axis children are later picked purely by
            // position, matching the AxisInfo order.
            XmlNode axesRoot = m_XMLDoc.DocumentElement.FirstChild;
            while (axesRoot != null && axesRoot.Name != "Axes")
            {
                axesRoot = axesRoot.NextSibling;
            }

            // Without an AxesInfo element the method returns an empty list.
            if (xNode != null)
            {
                bool bAxesInfoColumns = false;
                bool bAxesInfoRows = false;
                XmlNode temp = xNode.FirstChild;
                while (temp != null)
                {
                    // An AxisInfo counts as defined only if it has children. An empty Axis0
                    // element therefore still triggers the column placeholder.
                    if (temp.FirstChild != null)
                    {
                        if(temp.Attributes["name"].InnerText.CompareTo("Axis0") == 0)
                            bAxesInfoColumns = true;
                        if(temp.Attributes["name"].InnerText.CompareTo("Axis1") == 0)
                            bAxesInfoRows = true;
                    }
                    temp = temp.NextSibling;
                }

                int iCurrentAxis = 0;
                // Ensures the first entry always describes a column axis, even when the result has
                // no column tuples.
                if (!bAxesInfoColumns)
                {
                    AxisInfo.Add(new EltaNor.DatabaseInterfaces.AxisInfo(iCurrentAxis, 0, 0, null, null));
                    bAxesInfoColumns = true;
                }

                
                temp = xNode.FirstChild;
                while (temp != null)
                {
                    if (temp.Name == "AxisInfo")
                    {
                        // Reached when the second AxisInfo is processed and no defined Axis1 was
                        // seen, so a rows placeholder is inserted before it.
                        if (!bAxesInfoRows && iCurrentAxis == 1)
                        {
                            AxisInfo.Add(new EltaNor.DatabaseInterfaces.AxisInfo(iCurrentAxis, 0, 0, null, null));
                            bAxesInfoRows = true;
                        }
                        if (temp.FirstChild != null)
                        {
                            int current;
                            // The slicer gets ordinal -1 in its entry, although iCurrentAxis still
                            // drives the positional lookup into Axes below.
                            if (temp.Attributes["name"].Value == "SlicerAxis")
                            {
                                // we are defining a slicer axis's range
                                if (!bAxesInfoRows)
                                {
                                    if (iCurrentAxis == 0)
                                        iCurrentAxis++;
                                    // rows axis stipulation absent : insert a placeholder
                                    AxisInfo.Add(new EltaNor.DatabaseInterfaces.AxisInfo(iCurrentAxis, 0, 0, null, null));
                                    bAxesInfoRows = true;
                                }
                                current = -1;
                            }
                            else
                                current = iCurrentAxis;

                            XmlNode dimension = temp.FirstChild;
                            while (dimension != null && dimension.Name != "HierarchyInfo")
                                dimension = dimension.NextSibling;
                            if (dimension != null)
                            {
                                int iDataTuples = 0;
                                {//get the matching tuple list count
                                    //try to find the corrresponding Axis
                                    XmlNode axis = axesRoot.FirstChild;
                                    // Skips iCurrentAxis sibling nodes of any kind, so the Axes
                                    // children must line up one-to-one with the AxisInfo children.
                                    int axisCounter = iCurrentAxis;
                                    while (axis != null && axisCounter-- > 0) axis = axis.NextSibling;
                                    if (axis != null)
                                    {
                                        //isolate "Tuples" node
                                        XmlNode tuples = axis.FirstChild;
                                        while (tuples != null && tuples.Name != "Tuples")
                                            tuples = tuples.NextSibling;
                                        if (tuples != null)
                                            for (XmlNode tuple = tuples.FirstChild; tuple != null; tuple = tuple.NextSibling)
                                                if (tuple.Name == "Tuple") iDataTuples++;
                                    }
                                }

                                int iTupleCount = 0;

                                // Counts every sibling from the first HierarchyInfo to the end,
                                // which is the hierarchy count reported for this axis.
                                XmlNode tempTemp = dimension;
                                while (tempTemp != null)
                                {
                                    iTupleCount++;
                                    tempTemp = tempTemp.NextSibling;
                                }

                                List<int> propCounters = new List<int>();
                                List<string> uiqueNames = new List<string>();
                                //iterate each tuple

                                while (dimension != null)
                                {
                                    string fieldName = dimension.Attributes["name"].Value;
                                    if (m_dimIDs == null)
                                        m_dimIDs = new List<string>();
                                    m_dimIDs.Add(fieldName);
                                    if (m_dimensions != null)
                                    {
                                        // Translates the hierarchy name to the schema's column 0
                                        // value; if nothing matches, the raw name is kept.
                                        foreach (ISchemaRow dimension2 in m_dimensions)
                                            if (dimension2[1].CompareTo(fieldName) == 0)
                                            {
                                                fieldName = dimension2[0];
                                                break;
                                            }
                                    }
                                    uiqueNames.Add(fieldName);
                                    //get the number of properties (Tuples children)
                                    XmlNode tupleProperties = dimension.FirstChild;
                                    int count = 0;
                                    //Get the child of Tuple
                                    while (tupleProperties != null)
                                    {
                                        count++;
                                        tupleProperties = tupleProperties.NextSibling;
                                    }
                                    propCounters.Add(count);

                                    //get the next next Dimension of this tuple
                                    dimension = dimension.NextSibling;
                                }
                                AxisInfo.Add(new EltaNor.DatabaseInterfaces.AxisInfo(current, iTupleCount, iDataTuples, propCounters, uiqueNames));
                            }
                        }
                        // Advances for every AxisInfo element, defined or empty, keeping it
                        // aligned with the positional Axes lookup.
                        iCurrentAxis++;
                    }
                    temp = temp.NextSibling;
                }
            }
            return AxisInfo;
        }

        public bool IsClosed
        {
            get { return m_bClosed; }
        }

        ~MPCDataset()
        {
            Dispose(false);
        }

        public void Close()
        {
            Dispose();
        }

        #region IDisposable Members

        /// <summary>
        /// Close and Dispose share this path, so calling either a second time has no further
        /// effect.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false and nothing is released on that path; only an explicit
        /// Dispose or Close clears the references and sets IsClosed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // If disposing equals true, release the managed references.
            if (disposing && !m_bClosed)
            {
                m_bClosed = true;
                m_dimensions = null;
                m_dimIDs = null;
                m_XMLDoc = null;
            }
        }
        #endregion

    }
}
