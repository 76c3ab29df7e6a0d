using System;
using System.Collections.Generic;
using System.Xml;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using System.Collections;
using System.Data;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Data set over the XML result of an XMLA query.
    /// </summary>
    public class XmlaServantDataSet : IODBODataSet
    {
        private bool m_isClosed;
        private XmlElement m_xml;
        private DatabaseDescriptor m_descriptor;
        /// <summary>
        /// Creates a data set over the given result element.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="descriptor"></param>
        public XmlaServantDataSet(XmlElement data, DatabaseDescriptor descriptor)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            m_xml = data; 
            m_descriptor = descriptor;
        }

        ~XmlaServantDataSet()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the data reader for the iAxisOrdinal provided
        /// </summary>
        /// <param name="iAxisOrdinal"></param>
        /// <returns></returns>
        public IODBODataReader GetTupleDataReader(int iAxisOrdinal)
        {
            if (m_isClosed)
            {
                throw new InvalidOperationException("DataSet is closed.");
            }
            else
            {
                // The parser fills rSet. Each call parses again, so every reader owns its own
                // rows.
                ArrayList rSet = new ArrayList();
                
                //We cannot use a using here, as it will cause extra and subsequent disposals.
                MDDatasetMemberParser mdparser = new MDDatasetMemberParser(m_xml,null ,rSet, m_descriptor.IsSAP);
                mdparser.AxisOrdinal = iAxisOrdinal;
                mdparser.ParseResult();
                DataTable availColumns = mdparser.AvailableColumns;
                // Axis is set so the reader flattens the slicer axis (-1) into one row.
                return new XmlaServantDataReader(rSet, availColumns, m_descriptor) { Axis = iAxisOrdinal };
            }
        }

        /// <summary>
        /// Get a data reader associated with the Cell access
        /// </summary>
        /// <returns></returns>
        public IOlapCellDataReader GetCellDataReader()
        {
            if (m_isClosed)
            {
                throw new InvalidOperationException("DataSet is closed.");
            }

            return new XmlServantCellDataReader(m_xml);
        }

        /// <summary>
        /// Gets the collection of AxisInfo configured in this dataset
        /// </summary>
        /// <returns></returns>
        public List<AxisInfo> GetAxisInfo()
        {
            if (m_isClosed)
            {
                throw new InvalidOperationException("DataSet is closed.");
            }
            List<AxisInfo> axisInfo = new List<AxisInfo>();
            // XPath 1.0 does not apply a default namespace to unprefixed names, so the result
            // element's namespace is bound to a prefix. The leading // searches the whole owner
            // document, not just m_xml.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(m_xml.OwnerDocument.NameTable);
            nsmgr.AddNamespace("defaultNs", m_xml.NamespaceURI);
            XmlNodeList axISInfoNodes = m_xml.SelectNodes(@"//defaultNs:OlapInfo/defaultNs:AxesInfo/defaultNs:AxisInfo", nsmgr);
            

            // The slicer axis gets the ordinal value -1.
            for (int i = 0; i < axISInfoNodes.Count; ++i)
            {
                int index;
                
                // The slicer is matched by name regardless of case. Other axes take their position
                // among the AxisInfo nodes.
                if ((axISInfoNodes[i]).Attributes.GetNamedItem("name").Value.ToLower().CompareTo("sliceraxis") == 0)
                {
                    index = -1;
                }
                else
                {
                    index = i;
                }

                // Every Member of every tuple on the axis with the same name.
                XmlNodeList tuples = m_xml.SelectNodes(@"//defaultNs:Axes/defaultNs:Axis[@name='" +
                               axISInfoNodes[i].Attributes.GetNamedItem("name").Value + @"']/defaultNs:Tuples/defaultNs:Tuple/defaultNs:Member",
                               nsmgr);
                XmlNodeList hierarchyNodes = axISInfoNodes[i].SelectNodes(@"defaultNs:HierarchyInfo", nsmgr);
                int hierarchyCount = CountElementNodes(hierarchyNodes);

                List<int> levelLen = new List<int>();
                List<string> levelName = new List<string>();
                foreach (XmlNode child in hierarchyNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        // Counts the element children of each HierarchyInfo and pairs them by
                        // position with its name. ChildNodes may also hold whitespace or comments,
                        // which are not counted.
                        levelLen.Add(CountElementNodes(child.ChildNodes));
                        levelName.Add(child.Attributes.GetNamedItem("name").Value);
                    }
                }

                // Each tuple holds one member per hierarchy, so this gives the tuple count: 12
                // members over 3 hierarchies is 4 tuples. With zero hierarchies it divides by 1.
                axisInfo.Add(new AxisInfo(index, hierarchyCount,
                                         // single member count
                                         CountElementNodes(tuples)/((hierarchyCount == 0) ? 1 : hierarchyCount),
                                         levelLen, levelName));
            }
            return axisInfo;
        }
        /// <summary>
        /// Counts the number of xml element nodes within provided nodes
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private int CountElementNodes(XmlNodeList nodes)
        {
            int retValue = 0;
            foreach (XmlNode n in nodes)
            {
                if (n.NodeType == XmlNodeType.Element)
                {
                    ++retValue;
                }
            }
            return retValue;
        }

        ///<summary>
        /// Close the dataset
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Dispose and clean up the dataset
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            // After closing, every public method throws InvalidOperationException, and repeat
            // calls do nothing.
            if (disposing && !m_isClosed)
            {
                m_xml = null;
                m_isClosed = true;
            }
        }

       

        
    }
}
