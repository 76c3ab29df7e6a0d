/*
 * Represents one cell of a query result: a fixed-size slot array with one member per dimension on
 * the result, plus the cell's value. SetMember puts a member into its slot by looking up the
 * member's dimension index in the map passed to the constructor. Equals and GetHashCode work from
 * the slot contents by member identity and ignore Data.
 */
using System;

namespace Ixritra.PM.Database
{
	
	public class MDXCell
	{

		private MDXMember[] _memberArray;
		/// <summary>
		/// Indexed by dimension Index. Each entry is the slot for that dimension, or a negative
		/// value when the dimension has no slot in this cell.
		/// </summary>
		private int[] _dimIndexMap;
		private bool _dataRetrieved;
		/// <summary>
		/// Placeholder until Data is set. DataRetrieved tells it apart from a real value, including
		/// a null one.
		/// </summary>
		private object _data = new object();

		public MDXCell(int dimCount, int[] dimIndexMap)
		{
			if (dimCount < 1)
			{
				throw new ArgumentOutOfRangeException("dimCount", dimCount, "The dimension count must be greater than 0.");
			}
            if (dimIndexMap == null)
            {
                throw new System.ArgumentNullException("dimIndexMap");
            }
			_memberArray = new MDXMember[dimCount];
            _dimIndexMap = dimIndexMap;
        }

		#region Properties

        public bool DataRetrieved
        {
            get
            {
                return _dataRetrieved;
            }
        }

		public object Data
		{
			get
			{
				return _data;
			}
			set
			{
				_dataRetrieved = true;
				_data = value;
			}
		}

		public int DimensionCount
		{
			get
			{
				return _memberArray.GetLength(0);
			}
		}

		public MDXMember this[int index]
		{
			get
			{
				return _memberArray[index];
			}
			set
			{
				_memberArray[index] = value;
			}
		}
		#endregion

        #region Overrides

        /// <summary>
        /// XORs the hashes of the filled slots and skips null ones. XOR ignores order, so members
        /// swapped between slots give the same hash, while Equals still tells those cells apart.
        /// </summary>
        public override int GetHashCode()
        {
            int indexCode = 0;
            int dimCount = _memberArray.GetLength(0);

            for (int i=0; i < dimCount; i++)
            {
                MDXMember m = _memberArray[i];
                if (m != null)
                {
                    indexCode ^= _memberArray[i].GetHashCode();
                }
                else
                {
                    // Do nothing 
                }

            }

            return indexCode;
        }


        /// <summary>
        /// Equal only when both cells have the same slot count and each slot holds the same
        /// instance, or both slots are null.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (obj == null)
            {
                return false;
            }

            MDXCell c = obj as MDXCell;
            if (c == null)
            {
                return false;
            }

            int dimCount = this._memberArray.GetLength(0);

            if (c._memberArray.GetLength(0) != dimCount)
            {
                return false;
            }

            for (int i = 0; i < dimCount; i++)
            {
                if (Object.ReferenceEquals(this._memberArray[i],c._memberArray[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Empty slots are skipped, so the tuple can have fewer members than DimensionCount.
        /// </summary>
        public MDXTuple GetTuple()
        {
            MDXTuple t;
            int dimCount = 0;

            t = new MDXTuple();
            dimCount = _memberArray.GetLength(0);
            for (int i = 0; i < dimCount; i++)
            {
                MDXMember temp = _memberArray[i];
                if (temp != null)
                {
                    t.Members.Add(temp);
                }
            }
            return t;
        }

        public void SetMember(MDXMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            // Walks member, level, hierarchy, dimension to reach the dimension index, and any null
            // link throws NullReferenceException. Example: with the map {0, -1, 1}, a member of
            // dimension 2 goes into slot 1, and a member of dimension 1 is ignored.
            int dimIndex = member.ParentLevel.ParentHierarchy.ParentDimension.Index;
            int memberIndex = _dimIndexMap[dimIndex];

            if (memberIndex >= 0)
            {
                _memberArray[memberIndex] = member;
       
            }    
        }        
        #endregion
    }
}
