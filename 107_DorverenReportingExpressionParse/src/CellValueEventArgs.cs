/*
 * Carries the data about one cell to event handlers: an address fixed when the object is created,
 * and a value, formula, locked flag, minimum, maximum and OurWritebackFormula flag that any holder
 * of the object can read and replace.
 */
using System;

namespace Dorveren.Reporting.ExpressionParser
{
	#region "Delegates and Related Event Argument Definitions"

    /// <summary>
	///     Defines parameters to be passed to a handler that deals with cell values
	/// </summary>
	public class CellValueEventArgs : EventArgs {
		/// <summary>
		/// Address has no setter, so the value given to the constructor stays for the life of the
		/// object; every other field starts empty, null or false until a handler or caller assigns
		/// it.
		/// </summary>
		private string _address = string.Empty;
		private string _cellFormula = string.Empty;
		private object _cellValue;
		private bool _cellLocked = false;
		private object _minValue = null;
		private object _maxValue = null;

        private bool _ourWritebackFormula = false;

		public CellValueEventArgs(string address)
		{
			this._address = address;
		}

		/* Properties */
		public string Address
		{
			get {return this._address;}
		}

		public object CellValue
		{
			get {return this._cellValue;}
			set {this._cellValue = value;}
		}

		public string CellFormula
		{
			get {return this._cellFormula;}
			set {this._cellFormula = value;}
		}

		public bool CellLocked
		{
			get{return this._cellLocked;}
			set{this._cellLocked = value;}
		}

		public object MinimumValue
		{
            get { return this._minValue; }
            set { this._minValue = value; }
		}

        public object MaximumValue
        {
            get { return this._maxValue; }
            set { this._maxValue = value; }
        }

        public bool OurWritebackFormula
        {
            get { return this._ourWritebackFormula; }
            set { this._ourWritebackFormula = value; }
        }

    }
	#endregion 	    
}
