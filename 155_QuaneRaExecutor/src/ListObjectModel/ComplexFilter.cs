/*
 * Models a filter node holding child filters, either Filter leaves or nested ComplexFilter nodes,
 * under one logical operator. The operator lives in one field reached through two properties:
 * Function always returns a value, falling back to None, while XmlFunction is what XmlSerializer
 * sees and returns null for a literal None so the element is omitted. DeepCopy rebuilds the child
 * tree, and ContainsValueFilter walks it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuaneRa.Executor;


namespace QuaneRa.Executor.ListObjectModel
{
    public class ComplexFilter : FilterBase
    {
        #region Private Fields

        private TypedLogicalOperator	function;
        private GenericList<FilterBase>	filters;

        #endregion

        [XmlIgnore]
        public TypedLogicalOperator Function
        {
            get
            {
                if (function == null)
                {                    
                    function = new TypedLogicalOperator(LogicalOperator.None);
                }                
                return function;
            }
            set
            {
                function = value;
            }
        }
        [ListPropertyAttribute(ListPropertyValueType.Ignore)]
        [XmlElement("Function")]
        public TypedLogicalOperator XmlFunction
        {
            get
            {
                if (function != null)
                {
                    if (function.Type == ValueType.Value)
                    {
                        if ((LogicalOperator)function.Value == LogicalOperator.None)
                        {
                            return null;
                        }
                    }
                }
                return function;
            }
            set
            {
                function = value;
            }
        }

        /// <summary>
        /// XmlArrayItem picks the element name by runtime type: a Filter child is written as Filter
        /// and a ComplexFilter child as Filters, so trees nest to any depth.
        /// </summary>
        [XmlArrayItem("Filter", typeof(Filter))]
        [XmlArrayItem("Filters", typeof(ComplexFilter))]
        public GenericList<FilterBase> Filters
        {
            get 
            {
                return filters;
            }
            set
            {
                filters = value;
            }
        }

        public ComplexFilter()
        { }

        #region APIs
        
        /// <summary>
        /// The copy always gets a non-null, possibly empty Filters list, with each child copied
        /// through its own DeepCopy; the operator object is assigned as is.
        /// </summary>
        public override FilterBase DeepCopy()
        {
            ComplexFilter copyFilter = new ComplexFilter();
            if (function != null)
            {
                copyFilter.function = function;
            }
            copyFilter.filters = new GenericList<FilterBase>();
            if (filters != null)
            {
                foreach (FilterBase grFilter in filters)
                {
                    copyFilter.Filters.Add(grFilter.DeepCopy());
                }
            }
            copyFilter.Enable = Enable;
            return copyFilter;
        }
        /// <summary>
        /// return true if enabled filters contains one value filter
        /// </summary>
        /// <returns></returns>
        public bool ContainsValueFilter()
        {
            // Returns false at once if this node is disabled, and skips disabled children. A child
            // counts if it is a Filter with FilterBy Value or HasCellNote, or a ComplexFilter
            // whose own check is true. Example: an enabled node holding a disabled Value filter
            // and an enabled Caption filter returns false; a null Filters list also gives false.
            if (Enable == false)
            {
                return false;
            }
            if (Filters != null)
            {
                foreach (FilterBase filterBase in Filters)
                {
                    if (filterBase.Enable.Value == true)
                    {
                        if (filterBase is ComplexFilter)
                        {
                            if (((ComplexFilter)filterBase).ContainsValueFilter() == true)
                            {
                                return true;
                            }
                        }
                        else if (filterBase is Filter)
                        {
                            if (((Filter)filterBase).FilterBy == FilterBy.Value || ((Filter)filterBase).FilterBy == FilterBy.HasCellNote)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion            
    }
}
