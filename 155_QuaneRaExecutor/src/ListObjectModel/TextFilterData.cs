#region Using directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>Data to builds a list filter from</summary>
    public class TextFilterData
    {
        private TypedString type;
        private TypedString compare;
        private TypedString field;
        private TypedString cube;

        /// <value>Get or set the type of the data to filter</value>
        public TypedString Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <value>Get or set the reference value to compare with</value>
        public TypedString CompareWith
        {
            get { return compare; }
            set { compare = value; }
        }
        /// <value>Get or set field, by its name, to filter on</value>
        public TypedString Field
        {
            get { return field; }
            set { field = value; }
        }

        /// <value>Get or set the cube to get the field type from if possible</value>
        [ListPropertyAttribute(ListPropertyValueType.Cube)]
        public TypedString Cube
        {
            get { return cube; }
            set { cube = value; }
        }
    }

    /// <summary>List that can be exchanged by clients and servers</summary>
    public class ANDTextFilterData
    {
        /// <summary>
        /// A null list is not replaced with an empty one here, so readers of Filters must handle
        /// null.
        /// </summary>
        private FilterFunction function;
        private List<TextFilterData> filters;

        /// <value>Get or set the function to append filters in the filter node</value>
        public FilterFunction Function
        {
            get { return function; }
            set { function = value; }
        }
        /// <value>Get or set list filters as xml objects</value>
        [ XmlArray(), XmlArrayItem("Filter")]
        public List<TextFilterData> Filters
        {
            get { return filters; }
            set { filters = value; }
        }
    }

    /// <summary>List that can be exchanged by clients and servers</summary>
    public class ORTextFilterData
    {
        private FilterFunction function;
        /// <summary>
        /// Each item is itself an AND group, so the two classes together describe an OR of AND
        /// groups of single text filters.
        /// </summary>
        private List<ANDTextFilterData> filters;

        /// <value>Get or set the function to append filters in the filter node</value>
        public FilterFunction Function
        {
            get { return function; }
            set { function = value; }
        }
        /// <value>Get or set list filters as xml objects</value>
        [XmlArray()]
        [XmlArrayItem("Filter")]
        public List<ANDTextFilterData> Filters
        {
            get { return filters; }
            set { filters = value; }
        }
    }
}
