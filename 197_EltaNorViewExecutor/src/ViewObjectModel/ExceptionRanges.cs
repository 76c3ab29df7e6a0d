/*
 * Pairs an Enable switch with the list of exception ranges, which the constructor creates empty.
 * With no XmlArray attribute, the list serializes under an element named after the property,
 * ExceptionRange, and each item is also written as ExceptionRange.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class ExceptionRanges : ViewFireEvents
    {
        private bool enable;
        private ExceptionRangeArray exceptionRanges;

        public ExceptionRanges()
        {
            this.exceptionRanges = new ExceptionRangeArray();
        }

        [XmlElement("Enable")]
        public bool Enable
        {
            get { return this.enable; }
            set { this.enable = value; }
        }

        [XmlArrayItem("ExceptionRange", typeof(ExceptionRange))]
        public ExceptionRangeArray ExceptionRange
        {
            get { return this.exceptionRanges; }
            set { this.exceptionRanges = value; }
        }
    }
}
