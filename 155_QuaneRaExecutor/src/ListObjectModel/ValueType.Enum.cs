using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Xml.Schema;


namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// States whether a typed value is a literal, a formula or a parameter.
    /// </summary>
    public enum ValueType
    {
        [XmlEnum("Value")]
        Value,
        [XmlEnum("Formula")]
        Formula,
        [XmlEnum("Parameter")]
        Parameter,
        // A reference to a report or global variable (callers 154, 168).
        [XmlEnum("Variable")]
        Variable,
        // An MDX expression given as a member property's value (written by 183's list definition updater).
        [XmlEnum("Expression")]
        Expression,
        // The names the client forms (186) use.
        [XmlEnum("Constant")] Constant,
        // The kinds the client's panes (193) name.
        MemberProperty, OlapProperty
    }

}
