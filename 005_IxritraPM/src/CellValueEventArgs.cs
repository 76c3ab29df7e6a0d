/*
 * Packages the outcome of one cell calculation as event data. The address is set once through the
 * constructor and has no setter. The value, formula, lock flag and minimum and maximum bounds are
 * plain read-write fields filled in afterwards.
 */
using System;

namespace Ixritra.PM
{
	/// <summary>
	/// Simple structure to hold the result of a Cell calc	
	/// </summary>
	public class CellValueEventArgs : EventArgs
	{
		string _address = string.Empty;
        string _cellFormula = string.Empty;
		object _cellValue;
        bool _cellLocked;
        /// <summary>
        /// The bounds are untyped, and nothing here compares them with CellValue.
        /// </summary>
        object _minValue;
        object _maxValue;

		public CellValueEventArgs(string address)
		{
			_address = address;
		}

		public string Address
		{ get { return _address; } }

		public object CellValue
        { 
            get { return _cellValue; } 
            set { _cellValue = value; } 
        }

        public string CellFormula
        { 
            get { return _cellFormula; } 
            set { _cellFormula = value; } 
        }

		public bool CellLocked
		{
			get { return _cellLocked; }
			set { _cellLocked = value; }
		}

		public object MinimumValue
		{
			get { return _minValue; }
			set { _minValue = value; }
		}

		public object MaximumValue
		{
			get { return _maxValue; }
			set { _maxValue = value; }
		}

	}//eofclass
}//eofnamespace
