/*
 * Keeps named cell properties in a dictionary keyed by the upper-cased name, and offers a shared
 * Empty instance that ignores additions. AddProperty keeps the first property stored under a name
 * and drops later ones. GetProperty upper-cases the lookup name too, so matching ignores case, and
 * it returns CellProperty.Empty when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
    public class CellProperties
    {
        /// <summary>
        /// Null object behind Empty: AddProperty does nothing, so the one shared instance never
        /// gains entries and IsEmpty stays true.
        /// </summary>
        private class CellPropertiesEmpty : CellProperties
        {
            public override void AddProperty(CellProperty property)
            {
            }

            public override bool IsEmpty
            {
                get
                {
                    return true;
                }
            }
        }

        private static readonly CellPropertiesEmpty   _empty = new CellPropertiesEmpty();
        private Dictionary<string, CellProperty> _properties;

        public CellProperties()
        {
            _properties = new Dictionary<string, CellProperty>();
        }

        public static CellProperties Empty
        {
            get
            {
                return _empty;
            }
        }

        public IList<string> GetPropertyNames()
        {
            List<string> result = new List<string>(_properties.Keys.Count);
            foreach(string propertyName in _properties.Keys)
            {
                result.Add(propertyName);
            }
            // Returns a read-only copy of the current keys, which are already upper-cased.
            return result.AsReadOnly();
        }

        public virtual void AddProperty(CellProperty property)
        {
            // Names are upper-cased before the empty check, so "Color" and "COLOR" map to one key
            // and the second add is ignored. CellProperty.Empty has an empty name, so it is never
            // stored.
            string name = property.Name.ToUpper();
            if( String.IsNullOrEmpty(name))
            {
                return;
            }

            if ( _properties.ContainsKey( name ))
            {
                return;
            }
            _properties.Add(name, property);
        }

        public virtual bool IsEmpty 
        {
            get { return false; }
        }

        public CellProperty GetProperty(string name)
        {
            string propertyName = name.ToUpper();
            if (!_properties.ContainsKey(propertyName))
            {
                return CellProperty.Empty;
            }
            return _properties[propertyName];
        }
    }
}
