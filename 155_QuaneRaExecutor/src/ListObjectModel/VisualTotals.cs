/*
 * Holds two serialized settings, an Enable flag and a Pattern string, both as typed values. Unlike
 * FilterBase.Enable, Enable here has no fallback: it stays null until set and, once set, is
 * written even when true.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using QuaneRa.Executor;


namespace QuaneRa.Executor.ListObjectModel
{
    public class VisualTotals
    {
        #region Private Fields

        private TypedBool	_enable;
        private TypedString	_pattern;

        #endregion

        [XmlElement("Enable")]
        public TypedBool Enable
        {
            set
            {
                _enable = value;
            }
            get
            {
                return _enable;
            }
        }

        [XmlElement("Pattern")]
        public TypedString Pattern
        {
            set
            {
                _pattern = value;
            }
            get
            {
                return _pattern;
            }
        }
    }
}
