/*
 * Holds two flags for suppressing null and zero cells, written as XML attributes. Because of
 * DefaultValue(false), XmlSerializer leaves out an attribute whose value is false, and a missing
 * attribute reads back as false.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable]
    public class AxisFilter : ViewFireEvents
    {
        private bool nullSuppression;
        private bool zeroSuppression;

        [DefaultValue(false), XmlAttribute("NullSuppression")]
        public bool NullSuppression
        {
            get { return this.nullSuppression; }
            set { this.nullSuppression = value; }
        }

        [DefaultValue(false), XmlAttribute("ZeroSuppression")]
        public bool ZeroSuppression
        {
            get { return this.zeroSuppression; }
            set { this.zeroSuppression = value; }
        }
    }
}
