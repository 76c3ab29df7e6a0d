/*
 * Models an ordered set of tuples together with the hierarchies those tuples span, and implements
 * set algebra over it. Each operation builds a new MDXSet that shares the original hierarchy and
 * tuple objects. Tuple members are expected to line up by position with Hierarchies, which
 * CrossJoin relies on when it copies members by index. Equality compares tuple sequences by
 * instance and ignores hierarchies.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Ixritra.PM.Database
{
	public class MDXSet
	{

        #region Constructors

        public MDXSet()
        {

        }

        /// <summary>
        /// Builds a one-hierarchy set with one single-member tuple per member, taking the hierarchy
        /// from the first member only. An empty list gives an empty set with no hierarchies.
        /// </summary>
        public MDXSet(List<MDXMember> memberList)
        {
            if (memberList == null)
            {
                throw new System.ArgumentNullException("memberList");
            }

            if (memberList.Count < 1)
            {
                return;
            }

            this.Hierarchies.Add(memberList[0].ParentLevel.ParentHierarchy);

            foreach (MDXMember m in memberList)
            {
                MDXTuple t = new MDXTuple();
                t.Members.Add(m);
                this.Tuples.Add(t);
            }
        }

        /// <summary>
        /// Hierarchies come from the first tuple's members, in order. Two of its members on the
        /// same hierarchy make Hierarchies.Add throw on the repeated unique name. An empty list is
        /// refused because there is no first tuple to read.
        /// </summary>
        public MDXSet(List<MDXTuple> tupleList)
        {
            if (tupleList == null)
            {
                throw new System.ArgumentNullException("tupleList");
            }

            if (tupleList.Count < 1)
            {
                throw new System.ArgumentException("tupleList must contain at least one tuple");
            }

            foreach (MDXMember m in tupleList[0].Members)
            {
                this.Hierarchies.Add(m.ParentLevel.ParentHierarchy);
            }

            foreach (MDXTuple t in tupleList)
            {
                this.Tuples.Add(t);
            }
        }
        #endregion

        #region Properties

        MDXTupleCollection _tuples = new MDXTupleCollection();
		public MDXTupleCollection Tuples
		{
			get
			{
				return _tuples;
			}
		}

		MDXHierarchyCollection _hierarchies = new MDXHierarchyCollection();
		public MDXHierarchyCollection Hierarchies
		{
			get
			{
				return _hierarchies;
			}
		}

        #endregion

        #region Methods

        public void Clear()
        {
            _hierarchies.Clear();
            _tuples.Clear();
            return;
        }
        #endregion

        #region Overrides

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return MDXSet.SetsAreTheSame(this, (MDXSet)obj);
        }

        public static bool operator ==(MDXSet s1, MDXSet s2)
        {
            return MDXSet.SetsAreTheSame(s1, s2);
        }

        public static bool operator !=(MDXSet s1, MDXSet s2)
        {
            return !MDXSet.SetsAreTheSame(s1, s2);
        }

        /// <summary>
        /// The copy gets its own collections, but they hold the same hierarchy and tuple instances,
        /// so a change to a tuple shows in both sets.
        /// </summary>
        public MDXSet Copy()
        {
            MDXSet retVal = new MDXSet();

            for (int h = 0; h < this.Hierarchies.Count; h++)
            {
                retVal.Hierarchies.Add(this.Hierarchies[h]);
            }

            for (int t=0; t < this.Tuples.Count; t++)
            {
                retVal.Tuples.Add(this.Tuples[t]);
            }
            return retVal;
        }

        #endregion

        #region Set operations

        public MDXSet Union(MDXSet unionSet, bool all)
        {
            if (unionSet == null)
            {
                throw new System.ArgumentNullException("unionSet");
            }

            MDXSet retVal = null;
            // An empty left set takes both hierarchies and tuples from unionSet. Otherwise the
            // result keeps this set's hierarchies and appends unionSet's tuples after its own.
            if (this.Tuples.Count < 1)
            {
                retVal = unionSet.Copy();
            }
            else
            {
                retVal = this.Copy();
                for (int t=0; t < unionSet.Tuples.Count; t++)
                {
                    retVal.Tuples.Add(unionSet.Tuples[t]);
                }
            }

            // With all false, the merged tuples go through RemoveAllDuplicates; with all true,
            // repeats are kept.
            if (all == false)
            {
                retVal.Tuples.RemoveAllDuplicates();
            }
            return retVal;
        }

        public MDXSet Intersect(MDXSet intersectSet, bool all)
        {
            if (intersectSet == null)
            {
                throw new System.ArgumentNullException("intersectSet");
            }

            MDXSet retVal = this.Copy();
            
            // Walks backwards so that RemoveAt on the copy, which has the same order as this set,
            // does not shift indexes still to be visited. Example: tuples [A, B, C] where only B
            // is in intersectSet removes index 2, then 0, leaving [B].
            for (int t = this.Tuples.Count - 1; t >= 0; t--)
            {
                if (intersectSet.Tuples.Contains(this.Tuples[t]) == false)
                {
                    retVal.Tuples.RemoveAt(t);
                }
            }

            if (all == false)
            {
                retVal.Tuples.RemoveAllDuplicates();
            }
            return retVal;

        }

        public MDXSet Except(MDXSet exceptSet, bool all)
        {
            if (exceptSet == null)
            {
                throw new System.ArgumentNullException("exceptSet");
            }

            MDXSet retVal = this.Copy();
            
            // Same backward walk as Intersect with the test inverted: [A, B, C] except a set
            // holding B leaves [A, C].
            for (int t = this.Tuples.Count - 1; t >= 0; t--)
            {
                if (exceptSet.Tuples.Contains(this.Tuples[t]))
                {
                    retVal.Tuples.RemoveAt(t);
                }
            }

            if (all == false)
            {
                retVal.Tuples.RemoveAllDuplicates();
            }
            return retVal;
        }

        public MDXSet Subset(int start, int count)
        {
            // An out-of-range start is only an error when tuples are requested. With count below
            // 1, any start returns an empty set that still carries the hierarchies.
            if (start < 0 || start >= Tuples.Count)
            {
                if (count > 0)
                {
                    throw new ArgumentOutOfRangeException("start", "Start must be greater than or equal to zero and less than the number of tuples in the set.");
                }
            }

            MDXSet retVal = new MDXSet();

            for (int i = 0; i < Hierarchies.Count; i++)
            {
                retVal.Hierarchies.Add(Hierarchies[i]);
            }

            if (count < 1)
            {
                return retVal;
            }

            // The end is clipped to the tuple count. Example: with 5 tuples, Subset(3, 10) gives
            // max 13, clipped to 5, so tuples 3 and 4 are returned.
            int max = start + count;
            if (max > Tuples.Count)
            {
                max = Tuples.Count;
            }

            for (int i = start; i < max; i++)
            {
                retVal.Tuples.Add(Tuples[i]);
            }

            return retVal;
        }

        public static MDXSet CrossJoin(MDXSet set1, MDXSet set2)
        {
            if (set1 == null || set2 == null)
            {
                throw new System.ArgumentException("CrossJoin requires two sets.");
            }

            // Overlap is tested by hierarchy unique name, and any shared one is refused. This also
            // keeps the Hierarchies.Add calls below from meeting a repeated key.
            for (int i = 0; i < set1.Hierarchies.Count; i++)
            {
                if (set2.Hierarchies.Contains(set1.Hierarchies[i].UniqueName))
                {
                    throw new System.ArgumentException("The two sets can not contain the same dimensions.");
                }
            }


            MDXSet resultSet = new MDXSet();

            for (int i = 0; i < set1.Hierarchies.Count; i++)
            {
                resultSet.Hierarchies.Add(set1.Hierarchies[i]);
            }

            for (int i = 0; i < set2.Hierarchies.Count; i++)
            {
                resultSet.Hierarchies.Add(set2.Hierarchies[i]);
            }

            // Produces set1 count times set2 count tuples, with set1 varying slowest. Each tuple
            // takes the first Hierarchies.Count members from each side, so every tuple must have
            // at least that many. Example: [a1, a2] with [b1, b2, b3] gives a1b1, a1b2, a1b3,
            // a2b1, a2b2, a2b3.
            for (int t1 = 0; t1 < set1.Tuples.Count; t1++)
            {
                for (int t2 = 0; t2 < set2.Tuples.Count; t2++)
                {
                    
                    MDXTuple t = new MDXTuple();

                    for (int m=0; m < set1.Hierarchies.Count; m++)
                    {
                        t.Members.Add(set1.Tuples[t1].Members[m]);
                    }
                    for (int m = 0; m < set2.Hierarchies.Count; m++)
                    {
                        t.Members.Add(set2.Tuples[t2].Members[m]);
                    }
                    resultSet.Tuples.Add(t);
                }
            }


            return resultSet;
        }
        #endregion

        #region Query resolution methods

        public bool ContainsDimension(string dimensionUniquename)
        {
            foreach (MDXHierarchy h in this.Hierarchies)
            {
                // Compares each hierarchy's dimension unique name ignoring case with the current
                // culture. A hierarchy without a ParentDimension throws NullReferenceException.
                if (string.Compare(h.ParentDimension.UniqueName, dimensionUniquename, true)
                    == 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Private

        /// <summary>
        /// Two nulls are equal, and one null is not. Otherwise both sets need the same tuple count
        /// and the same tuple instance at each position. Hierarchies are not compared, so [A, B]
        /// and [B, A] differ.
        /// </summary>
        static private bool SetsAreTheSame(MDXSet s1, MDXSet s2)
        {
            if (object.ReferenceEquals(s1, null) && 
                object.ReferenceEquals(s2, null))
            {
                return true;
            }

            if (Object.ReferenceEquals(s1, null) ||
                Object.ReferenceEquals(s2, null))
            {
                return false;
            }

            MDXTupleCollection tuples1 = s1.Tuples;
            MDXTupleCollection tuples2 = s2.Tuples;
            
            if (tuples1.Count != tuples2.Count)
            {
                return false;
            }

            for (int i = 0; i < tuples1.Count; i++)
            {
                if (Object.ReferenceEquals(tuples1[i], tuples2[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }        
        #endregion        
    }
}
