/*
 * Holds OLAP member snapshots and sorts them. MemberData keeps a member's unique name, caption,
 * level number and children cardinality, taken from plain values, from the current reader row or
 * from an IMember. MemberDataCollection is a list of these that can be filled from a reader and
 * searched by unique name. MemberDataComparer orders members by one chosen field and can reverse
 * that order.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel
{
    using System;

    #region MemberData
        public class MemberDataCollection : List<MemberData>
        {
            public MemberDataCollection(IEnumerable<MemberData> members)
                : base(members)
            {
            }

            public MemberDataCollection()
            {
            }
            /// <summary>
            /// Adds one MemberData per row until Read returns false. A null reader adds nothing.
            /// The reader is closed only when dispose is true, and the finally block closes it even
            /// when reading throws.
            /// </summary>
            public void AddRange(IMemberDataReader dataReader, bool dispose)
            {
                if (dataReader == null)
                    return;

                try
                {
                    while(dataReader.Read())
                        Add(new MemberData(dataReader));
                }
                finally
                {
                    if (dispose)
                        dataReader.Close();
                }
            }

            /// <summary>
            /// Linear scan comparing unique names with case ignored in the current culture, so
            /// "[Time].[Q1]" finds "[time].[q1]".
            /// </summary>
            public bool Contains(string item)
            {
                foreach (MemberData testItem in this)
                {
                    if(string.Compare(testItem.UniqueName, item, true) == 0)
                        return true;
                }

                return false;
            }

            /// <summary>
            /// Matches on unique name alone, so two members with different captions but the same
            /// unique name count as equal; a null item throws when its UniqueName is read.
            /// </summary>
            public bool Contains(MemberData item)
            {
                foreach(MemberData testItem in this)
                {
                    if(string.Compare(testItem.UniqueName, item.UniqueName, true) == 0)
                        return true;
                }

                return false;
            }
        }
    #endregion

    #region MemberDataComparer
        public class MemberDataComparer : IComparer<MemberData>
        {
            public enum CompareBy
            {
                UniqueName,
                Caption,
                LevelNumber,
                ChildrenCardinality,
            }

            private readonly CompareBy _compareBy;
            /// <summary>
            /// Left at false by the single-argument constructor below.
            /// </summary>
            private readonly bool _reverseOrder;

            public MemberDataComparer(CompareBy compareBy, bool reverseOrder)
            {
                _compareBy = compareBy;
                _reverseOrder = reverseOrder;
            }
            public MemberDataComparer(CompareBy compareBy)
            {
                _compareBy = compareBy;
            }

            #region IComparer<MemberData> Members
            public int Compare(MemberData x, MemberData y)
            {
                int result;
                switch (_compareBy)
                {
                    case CompareBy.UniqueName:
                        // Case-sensitive comparison using the current UI culture, so the order of
                        // names can change with the user's language settings.
                        result = string.Compare(x.UniqueName, y.UniqueName, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
                        break;
                    case CompareBy.Caption:
                        result = string.Compare(x.Caption, y.Caption, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
                        break;
                    case CompareBy.LevelNumber:
                        // Explicit comparison that yields only -1, 0 or +1; level 2 against level
                        // 5 gives -1.
                        result = x.LevelNumber == y.LevelNumber ? 0 : x.LevelNumber > y.LevelNumber ? +1 : -1;
                        break;
                    case CompareBy.ChildrenCardinality:
                        result = x.ChildrenCardinality == y.ChildrenCardinality ? 0 : x.ChildrenCardinality > y.ChildrenCardinality ? +1 : -1;
                        break;
                    default:
                        // Reached only for a CompareBy value outside the four declared members.
                        throw new ArgumentOutOfRangeException();
                }

                // Negating flips the sign, so -1 becomes +1 and a sort goes from largest to
                // smallest; 0 stays 0.
                if (_reverseOrder)
                    result *= -1;

                return result;
            }
            #endregion
        }
    #endregion

    #region MemberData
        public class MemberData
        {
            readonly string _uniqueName;
            readonly string _caption;
            readonly int _levelNumber;
            readonly int _childrenCardinality;

            public MemberData(string uniqueName, string caption, int levelNumber, int childrenCardinality)
            {
                _uniqueName = uniqueName;
                _caption = caption;
                _levelNumber = levelNumber;
                _childrenCardinality = childrenCardinality;
            }

            public MemberData(IMemberDataReader reader)
            {
                _uniqueName = reader.MEMBER_UNIQUE_NAME;
                _caption = reader.MEMBER_CAPTION;
                _levelNumber = reader.LEVEL_NUMBER;
                _childrenCardinality = reader.CHILDREN_CARDINALITY;
            }

            public MemberData(IMember member)
            {
                _uniqueName = member.UniqueName;
                _caption = member.Caption;
                _levelNumber = (int)member.LevelNumber;
                _childrenCardinality = (int)member.ChildrenCardinality;
            }

            public string UniqueName
            {
                get { return _uniqueName; }
            }

            public string Caption
            {
                get { return _caption; }
            }

            public int LevelNumber
            {
                get { return _levelNumber; }
            }

            public int ChildrenCardinality
            {
                get { return _childrenCardinality; }
            }

            public override string ToString()
            {
                // The unique name is the text form, so lists and debuggers show members by it.
                return _uniqueName;
            }
        }
    #endregion
}
