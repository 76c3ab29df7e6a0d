/*
 * Defines SsoProperty, one editable property value tied to its definition, and SsoObject, the
 * abstract base the adapter classes derive from. SsoProperty keeps the value given at construction
 * next to the current one and recomputes Changed each time Value is set, comparing according to
 * the data type. SsoObject holds the shared fields the subclasses fill in their constructors. It
 * builds the Properties list lazily by calling the subclass's InitProperties on first read.
 */
using AlnoLix.Tree;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    public class SsoProperty
    {
        internal SsoPropertyDefinition m_SsoPropertyDefinition;
        internal object m_ValueOriginal;
        internal object m_Value;
        internal bool m_Changed;

        /// <summary>
        /// Original and current value start as the same reference, so a new property is unchanged
        /// until Value is assigned.
        /// </summary>
        public SsoProperty(SsoPropertyDefinition Definition, object Value)
        {
            m_SsoPropertyDefinition = Definition;
            m_ValueOriginal = Value;
            m_Value = Value;
            m_Changed = false;
        }

        public SsoPropertyDefinition Definition
        {
            get
            {
                return m_SsoPropertyDefinition;
            }
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
            // Changed is measured against the value given to the constructor, not the previous
            // assignment, so setting the original value back clears it. String and Xml values must
            // be strings and Binary values byte arrays, or the casts below throw
            // InvalidCastException.
            set
            {
                m_Value = value;
                // A DataType of Unknown matches no case, so the value is stored but Changed keeps
                // its earlier result.
                switch (DataType)
                {
                    case SsoPropertyDataType.String:
                    case SsoPropertyDataType.Xml:
                        {
                            // The comparison ignores case, so changing "abc" to "ABC" is not
                            // reported as a change. Null sorts before any string, so null against
                            // an empty string counts as changed.
                            m_Changed = (
                                (string.Compare((string)m_Value, (string)m_ValueOriginal, true) != 0)
                                );
                            break;
                        }
                    case SsoPropertyDataType.Binary:
                        {
                            m_Changed = false; // optimistic set

                            // The checks run from cheapest to most costly: both null, one null,
                            // length, then each byte. For example, original {1,2,3} and new
                            // {1,2,4} pass the length check and are flagged at index 2.
                            byte [] bNew = (byte []) m_Value;
                            byte [] bOld = (byte []) m_ValueOriginal;

                            if (bNew == null && bOld == null)
                            {
                                m_Changed = false;
                                return;
                            }

                            if (bNew == null && bOld != null)
                            {
                                m_Changed = true;
                                return;
                            }

                            if (bNew != null && bOld == null)
                            {
                                m_Changed = true;
                                return;
                            }

                            if (bNew.Length != bOld.Length)
                            {
                                m_Changed = true;
                                return;
                            }

                            for(int i = 0; i < bNew.Length; i++)
                            {
                                if (bNew[i] != bOld[i])
                                {
                                    m_Changed = true;
                                    return;
                                }
                            }
                            break;
                        }

                }
            }
        }

        public bool Changed
        {
            get
            {
                return m_Changed;
            }
        }

        /// <summary>
        /// Resolved from the definition on first need and cached in m_DataType. While the result is
        /// Unknown, including a null definition or an unmapped data type, the mapping is retried on
        /// every read.
        /// </summary>
        public SsoPropertyDataType DataType
        {
            get
            {
                if (m_DataType == SsoPropertyDataType.Unknown && m_SsoPropertyDefinition != null)
                {
                    switch (m_SsoPropertyDefinition.SsoPropertyDataTypeEnum)
                    {
                        case ESsoPropertyDataType.Binary:
                            {
                                m_DataType = SsoPropertyDataType.Binary;
                                break;
                            }
                        case ESsoPropertyDataType.String:
                            {
                                m_DataType = SsoPropertyDataType.String;
                                break;
                            }
                        case ESsoPropertyDataType.Xml:
                            {
                                m_DataType = SsoPropertyDataType.Xml;
                                break;
                            }
                        default:
                            {
                                m_DataType = SsoPropertyDataType.Unknown;
                                break;
                            }
                    }
                }
                return m_DataType;
            }
        }

        internal SsoPropertyDataType m_DataType;

        public enum SsoPropertyDataType { Unknown = 0, String = 1, Xml = 2, Binary = 3 };
    }

    public abstract class SsoObject
    {
        #region internal variables
        /// <summary>
        /// Shared state for the subclasses: the ones shown each set the icon index, the provider
        /// and the single native reference of their own kind in the constructor.
        /// </summary>
        internal int m_intSmallIconIndex;
        internal SsoProviderWrapper m_refSsoProviderWrapper;
        internal AuthorizationObject m_refAuthorizationObject;
        internal SsoManualUser m_refSsoManualUser;
        internal SsoManualGroup m_refSsoManualGroup;
        internal SsoCustomUser m_refSsoCustomUser;
        internal SsoCustomGroup m_refSsoCustomGroup;
        #endregion
        internal SortedList<string, SsoProperty> m_Properties;

        /// <summary>
        /// A null field triggers the subclass's InitProperties on the next read. Assigning null
        /// through the setter therefore discards any edits and forces a rebuild from the wrapped
        /// object.
        /// </summary>
        public SortedList<string, SsoProperty> Properties
        {
            get
            {
                if (m_Properties == null)
                {
                    InitProperties();
                }
                return (m_Properties);
            }
            set
            {
                m_Properties = value;
            }
        }


        protected SsoObject()
        {

        }

        #region abstract

      
        public abstract System.Guid ID { get; }

        /// <summary>
        /// Name of sso object
        /// </summary>
        public abstract string Name { get; }

      
        public abstract string Description { get; }

       
        public abstract bool IsUser { get; }

     
        public abstract bool IsBasic { get; }

      
        public abstract string TypeDisplayName { get; }


    
        public abstract int SmallIconIndex { get; }

 
        public abstract object DWCoreTreeNativeObject { get; }

      
        public abstract bool IsInitial { get; }

       
        public abstract bool AccountDisabled { get; }

  
        public abstract string Validity { get; }

 
        public abstract bool IsStatic { get; }

 
        public abstract bool IsLoggedIn { get; }

   
        public abstract SsoProviderWrapper Provider { get; }
        /// <summary>
        /// Must assign m_Properties; the Properties getter returns whatever this leaves in the
        /// field.
        /// </summary>
        protected abstract void InitProperties();

        #endregion

    }
}
