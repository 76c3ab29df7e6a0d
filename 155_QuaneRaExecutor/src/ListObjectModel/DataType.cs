/*
 * Value types String, Number and Date, each written under its own name; String is the default.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum DataType
    {
        [XmlEnum("String")]
        String,
        [XmlEnum("Number")]
        Number,
        [XmlEnum("Date")]
        Date
    }
}
