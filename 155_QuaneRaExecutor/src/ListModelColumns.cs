/*
 * Holds a serializable list of column entries, written as Column elements, and an enable flag that
 * defaults to true. XML serialization goes through XmlEnable, which hands back null for a plain
 * true value so that the default is not written out. Code uses Enable, which creates a true flag
 * on first read when none was loaded. Both properties read and write the same enable field.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseInterfaces;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Executor
{
    public class ListModelColumns
    {
        private GenericList<TypedString> items;
        private TypedBool enable;

        [System.Xml.Serialization.XmlElement("Column")]
        public GenericList<TypedString> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("Enable")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                //if is default then return null
                if (this.enable != null && this.enable.Type == ValueType.Value && this.enable.Value == true)
                    return null;
                else
                    return this.enable;
            }
            set
            {
                this.enable = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                // A missing Enable element leaves the field null, so the first read turns it into
                // true, the same default that XmlEnable leaves out.
                if (this.enable == null)
                {
                    this.enable = new TypedBool(true);
                }
                return this.enable;
            }
            set
            {
                this.enable = value;
            }
        }
    }
}
