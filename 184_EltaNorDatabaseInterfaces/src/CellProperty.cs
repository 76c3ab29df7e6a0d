/*
 * Immutable name/value pair for one cell property. The name is stored upper-cased and must be
 * non-empty, except in the shared Empty instance, which the private constructor builds with an
 * empty name and DBValue.Empty.
 */
using System;

namespace EltaNor.DatabaseInterfaces
{
    public class CellProperty
    {
        private static readonly CellProperty _empty = new CellProperty();

        private DBValue _value;
        private string _name;

        private CellProperty()
        {
            _name = string.Empty;
            _value = DBValue.Empty;
        }

        public CellProperty(string name, DBValue value)
        {
            if( string.IsNullOrEmpty(name))
            {
                // Null and empty names both end up here.
                throw new System.ArgumentNullException("CellProperty name has to be set!");
            }
            _name = name.ToUpper();
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public DBValue Value
        {
            get { return _value; }
        }
        
        public static CellProperty Empty
        {
            get { return _empty; }
        }

        public bool IsEmpty()
        {
            // True only when the name is empty and the value also reports empty, which the public
            // constructor cannot produce.
            return _name == string.Empty && _value.IsEmpty();
        }
    }
}
