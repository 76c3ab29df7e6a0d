using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace QuaneRa.Executor
{
    /// <summary>
    /// Defines the properties of members that can be included
    /// in member selection.
    /// </summary>
    public class MemberProperty : IDeepCopyObject<MemberProperty>
    {
        private MemberPropertyType _type;

        private TypedString _value;

        /// <summary>
        /// Name of the member property
        /// </summary>
        [ListProperty(ListPropertyValueType.MemberProperty)]
        public TypedString Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Type of the member property
        /// </summary>
        [XmlAttribute]
        public MemberPropertyType Type
        {
            get { return _type; }
            set { _type = value; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public MemberProperty() { }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public MemberProperty(TypedString value, MemberPropertyType type)
        {
            _value = value;
            _type = type;
        }
        /// <summary>
        /// Makes a deep copy of a MemberProperty object
        /// </summary>
        /// <returns>A MemberProperty object which is a deep copy of the target object</returns>
        public MemberProperty DeepCopy()
        {
            // A null Value throws here; the type is a value and is copied as is.
            return new MemberProperty(_value.DeepCopy(),
                _type);
        }
    }

    /// <summary>
    /// A list of member properties
    /// </summary>
    public class MemberProperties
    {
        private TypedBool enable;
        /// <summary>
        /// Gets or sets the enable state
        /// </summary>
        [XmlIgnore()]
        public TypedBool Enable
        {
            get
            {
                if (enable == null)
                    enable = new TypedBool(true);

                return enable;
            }
            set { enable = value; }
        }
        /// <summary>
        /// Gets or sets the serialization to Xml on the Enable property
        /// </summary>
        [XmlElement("Enable")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                // Same rule as for parameters: a default true, user friendly state is not written
                // to XML.
                if (enable != null &&
                    enable.Type == ListObjectModel.ValueType.Value &&
                    enable.Value == true)
                    return null;

                return enable;
            }
            set
            {
                enable = value;
            }
        }

        private GenericList<MemberProperty> properties;

        /// <summary>
        /// The list of properties
        /// </summary>
        [XmlElement("MemberProperty")]
        public GenericList<MemberProperty> Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        /// <summary>
        /// Returns a list of items which can not be modified
        /// </summary>
        [XmlIgnore]
        public ReadOnlyCollection<MemberProperty> Items
        {
            // Wraps the live list, so later changes show through; a null list throws here.
            get { return new ReadOnlyCollection<MemberProperty>(properties); }
        }

        /// <summary>
        /// Removes a member property from the list
        /// </summary>
        /// <param name="memberProperty">Member property to be removed</param>
        /// <returns>True if the operation was executed with success</returns>
        public bool RemoveMemberProperty(TypedString memberProperty)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                // Compared with ==, so the match depends on TypedString's equality operator; only
                // the first match is removed.
                if (properties[i].Value == memberProperty)
                {
                    properties.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
    }
}
