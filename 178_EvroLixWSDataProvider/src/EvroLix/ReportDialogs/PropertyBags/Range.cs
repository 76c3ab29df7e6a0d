/*
 * Describes one report object range by its identifier, an optional print range given as from and
 * to identifiers, and a Show flag. It also converts a RangeList of these to and from an XML string
 * with XmlSerializer. The root element is named ReportObjects by the XmlRoot attribute on
 * RangeList. Both static methods wrap any failure in an InvalidOperationException that keeps the
 * original as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

// Serialization
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace EvroLix.ReportDialogs.PropertyBags
{
    public class Range
    {
        Identifier m_refRangeIdentifier = null;

        bool m_bHasPrintRange = false;
        Identifier m_refFromIdentifier = null;
        Identifier m_refToIdentifier = null;
        
        /// <summary>
        /// Show defaults to true, so a range is shown unless something turns it off.
        /// </summary>
        bool m_bShow = true;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public Range()
        {
        }

        public Range(Identifier rangeIdentifier)
        {
            this.m_refRangeIdentifier = rangeIdentifier;
        }

        /// <summary>
        /// Only this constructor sets HasPrintRange to true; the other two leave it false and the
        /// from and to identifiers null.
        /// </summary>
        public Range(Identifier rangeIdentifier, Identifier fromIdentifier, Identifier toIdentifier)
        {
            this.m_refRangeIdentifier = rangeIdentifier;
			
            this.m_bHasPrintRange = true;
            this.m_refFromIdentifier = fromIdentifier;
            this.m_refToIdentifier = toIdentifier;
        }

        public Identifier Identifier
        {
            get { return m_refRangeIdentifier; }
            set { m_refRangeIdentifier = value; }
        }

        #region Editable Parameters

        public bool Show
        {
            get { return m_bShow; }
            set { m_bShow = value; }
        }

        #endregion

        public bool HasPrintRange
        {
            get { return m_bHasPrintRange; }
            set { m_bHasPrintRange = value; }
        }

        public Identifier FromIdentifier
        {
            get {return m_refFromIdentifier;}
            set {m_refFromIdentifier = value;}
        }

        public Identifier ToIdentifier
        {
            get {return m_refToIdentifier;}
            set {m_refToIdentifier = value;}
        }

        public static string SerializeToXml(RangeList rangeCollection)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(RangeList));

                using (StringWriter output = new StringWriter())
                {
                    xmlSerializer.Serialize(output, rangeCollection);
                    return output.ToString();
                }
            }
            catch (System.Exception _e)
            {
                throw new InvalidOperationException("PropertyBags serialization failed due to XMLSerializer...REPORT THIS IMMEDIATELY", _e);
            }
        }

        public static RangeList DeserializeFromXml(string xml)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(RangeList));

                // With DTD processing prohibited and the resolver cleared, a document that
                // declares a DTD throws instead of being processed, and no external resources are
                // fetched. That throw reaches the caller as the wrapped InvalidOperationException.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;

                using(var input = new StringReader(xml))
                using(XmlReader reader = XmlReader.Create(input, settings))
                {
                    return serializer.Deserialize(reader)
                        as RangeList;
                }
            }
            catch (System.Exception _e)
            {
                throw new InvalidOperationException("PropertyBags serialization failed due to XMLSerializer...REPORT THIS IMMEDIATELY", _e);
            }
        }
    }

    [XmlRoot("ReportObjects")]
    public class RangeList : List<Range>
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor for the list type as well.
        /// </summary>
        public RangeList()
        {
        }
    }
}
