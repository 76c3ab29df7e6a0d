using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Executor
{
    /// <summary>
    /// Base class for all List Model parameters
    /// </summary>
    public abstract class ListModelParameter : IDeepCopyObject<ListModelParameter>
    {
        private TypedString _uniqueName;

        /// <summary>
        /// Unique name of the member
        /// </summary>
        [ListProperty(ListPropertyValueType.Generic)]
        public TypedString UniqueName
        {
            get { return _uniqueName; }
            set { _uniqueName = value; }
        }

        /// <summary>
        /// Gets the parameter type
        /// </summary>
        [XmlIgnore]
        public abstract BisListModelParameterType ParameterType { get; }

        private TypedBool _enable;
        /// <summary>
        /// Gets or sets the serialization to Xml on the Enable property
        /// </summary>
        [XmlElement("Enable")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                // An enabled state that is user friendly and true is the default, so it is omitted
                // from the XML; on reading, Enable then recreates it as true.
                if (this._enable != null &&
                    this._enable.Type == ListObjectModel.ValueType.Value &&
                    this._enable.Value == true)
                    return null;

                return this._enable;
            }
            set
            {
                this._enable = value;
            }
        }

        /// <summary>
        /// Gets or sets the enable state of this parameter. If disabled, it is not taken into account
        /// in the execution of the query. In the rich client, a disabled parameter is greyed.
        /// </summary>
        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                // A missing enable state means enabled; it is created lazily so callers never see
                // null.
                if (this._enable == null)
                    this._enable = new TypedBool(true);

                return this._enable;
            }
            set { this._enable = value; }
        }

        public abstract ListModelParameter DeepCopy();
    }

    /// <summary>
    /// Class for Single parameter List Model parameters
    /// </summary>
    public class ListModelSingleParameter : ListModelParameter
    {

        private TypedString _value;

        /// <summary>
        /// Value
        /// </summary>
        [ListProperty(ListPropertyValueType.Generic)]
        public TypedString Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets the parameter type
        /// </summary>
        public override BisListModelParameterType ParameterType { get { return BisListModelParameterType.Single; } }

        public override ListModelParameter DeepCopy()
        {
            // Enable is read through the property, so a null state is first created as true before
            // being copied.
            return new ListModelSingleParameter
            {
                Enable = new TypedBool(this.Enable),
                UniqueName = this.UniqueName.DeepCopy(),
                Value = this.Value.DeepCopy()
            };
        }

    }

    /// <summary>
    /// Class for Range parameter List Model parameters
    /// </summary>
    public class ListModelRangeParameter : ListModelParameter
    {
        private TypedString _from;

        /// <summary>
        /// Lower bound of the range
        /// </summary>
        [ListProperty(ListPropertyValueType.Generic)]
        public TypedString From
        {
            get { return _from; }
            set { _from = value; }
        }

        private TypedString _to;

        /// <summary>
        /// Upper bound of the range
        /// </summary>
        [ListProperty(ListPropertyValueType.Generic)]
        public TypedString To
        {
            get { return _to; }
            set { _to = value; }
        }
        /// <summary>
        /// Gets the parameter type
        /// </summary>
        public override BisListModelParameterType ParameterType { get { return BisListModelParameterType.Range; } }

        public override ListModelParameter DeepCopy()
        {
            return new ListModelRangeParameter
            {
                Enable = new TypedBool(this.Enable),
                UniqueName = this.UniqueName.DeepCopy(),
                From = this.From.DeepCopy(),
                To = this.To.DeepCopy()
            };
        }

    }

    /// <summary>
    /// Class for List parameter List Model parameters
    /// </summary>
    public class ListModelListParameter : ListModelParameter
    {
        /// <summary>
        /// Serialized as repeated ListItem elements instead of a wrapping element.
        /// </summary>
        GenericList<TypedString> _list;

        /// <summary>
        /// List of values
        /// </summary>
        [ListProperty(ListPropertyValueType.Generic)]
        [XmlElement("ListItem")]
        public GenericList<TypedString> List
        {
            get { return _list; }
            set { _list = value; }
        }
        /// <summary>
        /// Gets the parameter type
        /// </summary>
        public override BisListModelParameterType ParameterType { get { return BisListModelParameterType.List; } }

        public override ListModelParameter DeepCopy()
        {
            return new ListModelListParameter
            {
                Enable = new TypedBool(this.Enable),
                UniqueName = this.UniqueName.DeepCopy(),
                List = this.List.DeepCopy()
            };
        }
    }

    /// <summary>
    /// Class for HierarchyNodes parameter List Model parameters
    /// </summary>
    public class ListModelHierarchyNodesParameter : ListModelListParameter
    {
        /// <summary>
        /// Not marked as a list property, unlike the other value members.
        /// </summary>
        private TypedString _hierarchyId;

        /// <summary>
        /// Id of the hierarchy
        /// </summary>
        public TypedString HierarchyId
        {
            get { return _hierarchyId; }
            set { _hierarchyId = value; }
        }

        /// <summary>
        /// Gets the parameter type
        /// </summary>
        public override BisListModelParameterType ParameterType { get { return BisListModelParameterType.HierarchyNodes; } }
        
        public override ListModelParameter DeepCopy()
        {
            // Copies the inherited list as well as the hierarchy id; a null List or HierarchyId
            // throws here.
            return new ListModelHierarchyNodesParameter
            {
                Enable = new TypedBool(this.Enable),
                UniqueName = this.UniqueName.DeepCopy(),
                List = this.List.DeepCopy(),
                HierarchyId = this.HierarchyId.DeepCopy()
            };
        }
    }
}
