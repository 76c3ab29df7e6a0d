using System;

namespace EvroLix.ObjectModel.DrawObjects
{
    /// <summary>
    ///  Class of point with integer coordinate
    /// </summary>
    public class LPointData
    {
        #region Fields

        /// <summary>
        /// X coordinate
        /// </summary>
        public int x;

        /// <summary>
        /// Y coordinate
        /// </summary>
        public int y;

        private int CELLSYMBOLS = 26;
        #endregion

        #region Constructors

        /// <summary>
        /// Default
        /// </summary>
        public LPointData()
        {
            x = 0; y = 0;
        }
        /// <summary>
        ///  Constructor, sets coordinates to given values 
        /// </summary>
        /// <param name="X">X coordinate</param>
        /// <param name="Y">Y coordinate</param>
        public LPointData(int X, int Y)
        {
            x = X; y = Y;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Compares this point to another object
        /// </summary>
        /// <param name="obj">Object to compare to this point</param>
        /// <returns>True if object is equal and false otherwise</returns>
        public override bool Equals(object obj)
        {
            // A null obj or an object of another type returns false.
            return obj is LPointData ? (this == (LPointData)obj) : false;            
        }

        /// <summary>
        /// Hash code. Points with the same coordinates have equal hash codes
        /// </summary>
        public override int GetHashCode()
        {
            return x^y;
        }

        #endregion

        #region Operators explained

        /// <summary>
        /// Equality
        /// </summary>
        public static bool operator==(LPointData p1, LPointData p2)
        {
            // A null operand throws NullReferenceException here.
            return (p1.x == p2.x && p1.y == p2.y);
        }

        /// <summary>
        /// Unequality
        /// </summary>
        public static bool operator!=(LPointData p1, LPointData p2)
        {
            return !(p1==p2);
        }

        #endregion

        #region Cells Conversions

        /// <summary>
        /// Converts point to string <br/>
        ///  with 0,0 to "A1" or "R1C1" depending on value of A1RefMode
        /// </summary>
        /// <param name="A1RefMode">True if conversion to "A1" mode is required</param>
        public string ToCellString(bool A1RefMode)
        {
            if (A1RefMode)
                return ToCellStringA1();
                
            return ToCellStringR1C1();
        }
        /// <summary>
        /// Converts point to string <br/>
        /// with 0,0 to "A1" 
        /// </summary>
        public string ToCellStringA1()
        {
            // Negative coordinates have no cell name, so null is returned.
            if (x < 0 || y < 0)
                return null;

            string str = "";
            // Columns use bijective base 26 with no zero digit: 0 is "A", 25 is "Z", 26 is "AA"
            // and 27 is "AB".
            int ix = x;
            int division;
            bool first = true;// workaround for Excel style cell names
            //(when reached number 26 this is not "A+B" but "AA" etc)
            do
            {
                // After the first digit each step subtracts one, because "A" stands for 1 in the
                // higher places. For x=26 the first pass gives "A" with 1 carried, and the
                // decrement turns that 1 into a second "A", giving "AA".
                if (!first)
                    ix--;
                division = ix / CELLSYMBOLS;
                ix -= CELLSYMBOLS * division; // now this is not "division" but "modulus"
                str = (char)('A' + ix) + str;
                first = false;
                ix = division;
            } while (ix > 0);

            return str + (y+1). ToString();
        }

        /// <summary>
        /// Converts point to string R1C1
        /// with 0,0 to "R1C1"
        /// </summary>
        public string ToCellStringR1C1()
        {
            if (x < 0 || y < 0)
                return null;


            // y is the row and x is the column, both shown one-based: (4,2) gives "R3C5".
            return ("R" + (y + 1)+ "C" + (x+1)); 
        }
        /// <summary>
        /// Initializes position from string <br/>
        ///  with 0,0 from "A1" or "R1C1" depending on value of A1RefMode
        /// </summary>
        /// <param name="A1RefMode">True if conversion from "A1" mode is required</param>
        /// <param name="str">Position in specified format</param>
        /// <returns>The success of conversion</returns>
        public bool FromCellString(string str, bool A1RefMode)
        {
            if (A1RefMode)
                return FromCellStringA1(str);
            return FromCellStringR1C1(str);
        }
        /// <summary>
        /// Initializes position from string 
        /// with 0,0 from "A1"
        /// </summary>
        /// <param name="str">Position in "A1" format</param>
        /// <returns>The success of conversion</returns>
        public bool FromCellStringA1(string str)
        {
            try
            {
                str = str.ToUpper();

                int i = 0;
                int symbol;
                int resultX = 0;

                // Excel style column names: after "Z" comes "AA"
                bool first = true; int loopLength = str.Length; 
                for (; i < loopLength; i++)
                {
                    if (str[i] >= 'a' && str[i] <= 'z')
                        symbol = str[i] - 'a';
                    else if (str[i] >= 'A' && str[i] <= 'Z')
                        symbol = str[i] - 'A';
                    else break; 
                    

                    // This is the inverse of ToCellStringA1: for "AB", resultX = (0+1)*26 + 1 =
                    // 27.
                    if (first) { resultX = symbol; first = false; }                    
                    else resultX = (resultX + 1) * CELLSYMBOLS + symbol;
                }

                // A reference must start with at least one letter; "12" alone is rejected.
                if (i < 1) return false;

                int resultY;
                // When no digits follow the letters, the substring is empty and TryParse fails.
                if (! int.TryParse (str.Substring(i), out resultY))
                    return false;
                resultY--;  //this is required to be zero-based
                
                // Row numbers below 1 are rejected, so "A0" fails.
                if (resultY < 0) return false;

                // The fields are assigned only on success; a failed parse leaves the point
                // unchanged.
                x = resultX; y = resultY;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Initializes position from string 
        /// with 0,0 from "R1C1"
        /// </summary>
        /// <param name="str">Position in "R1C1" format</param>
        /// <returns>The success of conversion</returns>
        public bool FromCellStringR1C1(string str)
        {
            try
            {
                str = str.ToUpper();
                //R123C452
                if (str[0] != 'R') return false;

                int X = 0, Y = 0;
                // A missing 'C' gives -1, so Substring throws and the catch returns false. A null
                // or empty string also ends in the catch.
                int cIndex = str.IndexOf('C', 1);
                // For "R3C5", cIndex is 2, so y becomes 2 and x becomes 4.
                Y = int.Parse(str.Substring(1, cIndex-1)) -1;
                X = int.Parse(str.Substring(cIndex+1, str.Length - cIndex -1))-1;

                if (X < 0 || Y < 0) return false;
                x = X; y = Y;
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
    
}
