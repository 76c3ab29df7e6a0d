/*
 * Base of the filter tree, holding the enable flag every filter shares and requiring DeepCopy.
 * Enable falls back to a literal true when unset; XmlEnable, the serialized view of the same
 * field, returns null for a literal true, so only false or non-literal flags are written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuaneRa.Executor;


namespace QuaneRa.Executor.ListObjectModel
{
    public abstract class FilterBase : IDeepCopyObject<FilterBase>
    {
        #region Private Fields

        private TypedBool	enable;

        #endregion

        /// <summary>
        /// Filter and ComplexFilter implement it and copy Enable into the new object along with
        /// their own state.
        /// </summary>
        public abstract FilterBase DeepCopy();
        
        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                if (enable == null)
                {
                    enable = new TypedBool(true);
                }
                return enable;
            }
            set 
            {
                enable = value;
            }
        }
        [XmlElement("Enable")]
        [ListPropertyAttribute(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                if (enable != null)
                {
                    if (enable.Type == ValueType.Value)
                    {
                        if (enable.Value == true)
                        {
                            return null;
                        }
                    }
                }
                return enable;
            }
            set
            {
                enable = value;
            }
        }
    }
}
