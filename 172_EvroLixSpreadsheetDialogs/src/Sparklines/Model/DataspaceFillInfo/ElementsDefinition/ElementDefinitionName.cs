/*
 * A named data element definition whose definition, display string and ToString are all the name
 * itself. Its TypedString form is built lazily from the name and cached until the name changes.
 * Equality ignores case, and Clone copies only the name.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;
using QuaneRa.Executor.ListObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using TypedString = QuaneRa.Executor.ListObjectModel.TypedString;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition
{
    public class ElementDefinitionName : ElementDefinition
    {
        /// <summary>
        /// Seed XORed with the name's hash, 7 &lt;&lt; 20 = 7340032.
        /// </summary>
        private static readonly int _initialHashCde = 7 << 20;

        private string _name = String.Empty;

        [XmlAttribute( "name")]
        public string Name
        {
            get { return _name;}
            set
            {
                _name = value;
                // Drops the cached typed form so that the next read rebuilds it from the new name.
                typedString = null;
            }
        }

        public static ElementDefinition CreateEmpty
        {
            get { return new ElementDefinitionName(String.Empty);}
        }

        public ElementDefinitionName() : this(string.Empty)
        {
        }

        public ElementDefinitionName(string name)
        {
            _name = name;
        }

        [XmlIgnore]
        public override string Definition
        {
            get { return _name; }
        }

        [XmlIgnore]
        public override string DisplayString
        {
            get { return _name;}
        }

        [XmlIgnore]
        public override TypedString TypedDefinition
        {
            get
            {
                // Built on first use with the name as both value and caption; a value set through
                // the setter is returned as is.
                if (typedString == null)
                {
                    typedString = new TypedString();
                    typedString.Value = _name;
                    typedString.Caption = _name;
                    typedString.Type = ValueType.Value;
                }
                return typedString;
            }
            set
            {
                typedString = value;
            }
        }

        public override string ToString()
        {
            return _name;
        }

        internal override ElementDefinition Clone()
        {
            // The clone gets a fresh, empty typed-string cache.
            return new ElementDefinitionName(_name);
        }

        public override bool Equals(Object obj)
        {
            ElementDefinitionName nameDefinition = obj as ElementDefinitionName;
            // Any other type becomes null here and so compares unequal.
            return Equals(nameDefinition);
        }

        public bool Equals(ElementDefinitionName nameDefinition)
        {
            if (ReferenceEquals(this, nameDefinition))
            {
                return true;
            }

            if (nameDefinition == null)
            {
                return false;
            }

            // Case-insensitive, so "Sales" equals "SALES".
            return String.Compare(_name, nameDefinition._name, true) == 0;
        }

        public override int GetHashCode()
        {
            return _initialHashCde ^ _name.GetHashCode();
        }
    }
}
