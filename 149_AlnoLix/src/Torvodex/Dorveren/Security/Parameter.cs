/*
 * Name/value pair used to build query strings, with helpers that return new mutable lists of one
 * or two pairs.
 */
using System;
using System.Collections.Generic;

namespace Torvodex.Dorveren.Security
{
    /// <summary>
    /// Simple name/value pair object repsenting an http command parameter.
    /// </summary>
    internal sealed class Parameter
    {
        public string Name;
        public object Value;

        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
        public override string ToString()
        {
            // Gives the raw "name=value" form without escaping; the query builder in
            // SecurityService escapes names and values itself.
            return Name + "=" + Value.ToString();
        }

        /// <summary>
        /// Returns a fresh list on each call, which matters because the admin command path inserts
        /// extra pairs into the list it receives.
        /// </summary>
        public static List<Parameter> Single(string name, object value)
        {
            return new List<Parameter> { new Parameter(name, value) };
        }

        public static List<Parameter> Double(string name1, object value1, string name2, object value2)
        {
            return new List<Parameter> { new Parameter(name1, value1), new Parameter(name2, value2) };
        }
    }
}
