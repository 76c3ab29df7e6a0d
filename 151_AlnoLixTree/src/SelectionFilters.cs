/*
 * Collects selection terms (comparison filters, IN filters, brackets and AND/OR tokens) in one
 * ordered list and renders them as a single condition string. Callers append terms in the order
 * they should appear. ToString walks the list once and joins adjacent filters with an implicit
 * AND. Two Add overloads build the filter objects from a property name plus either a comparison
 * and value or a value array.
 */
using System;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    public sealed class SelectionFilters
    {
        /// <summary>
        /// Holds every term in insertion order, mixing filter objects with bracket and logical
        /// tokens; ToString depends on that order.
        /// </summary>
        ArrayList m_Array = new ArrayList();

        public SelectionFilters()
        {
        }

        public int Count
        {
            get
            {
                return m_Array.Count;
            }
        }

        #region Add
        
        public void Add(SelectionFilter selectionFilter)
        {
            m_Array.Add(selectionFilter);
        }

        public void Add(SelectionFilterIN selectionFilterIN)
        {
            m_Array.Add(selectionFilterIN);
        }

        public void AddOpenBracket()
        {
            m_Array.Add(new SelectionOpenBracket());
        }

        public void AddCloseBracket()
        {
            m_Array.Add(new SelectionCloseBracket());
        }

        public void AddAND()
        {
            m_Array.Add(new SelectionAND());
        }

        public void AddOR()
        {
            m_Array.Add(new SelectionOR());
        }

        /// <summary>
        /// Wraps the name, comparison and value in a SelectionFilter and appends it through the
        /// typed Add.
        /// </summary>
        public void Add(String propertyName, CompareLogic compareLogic, Object value)
        {
            SelectionFilter selectionFilter = new SelectionFilter(propertyName, compareLogic, value);

            this.Add(selectionFilter);
        }

        /// <summary>
        /// Wraps the name and value array in a SelectionFilterIN and appends it through the typed
        /// Add.
        /// </summary>
        public void Add(String propertyName, Object[] values)
        {
            SelectionFilterIN selectionFilterIN = new SelectionFilterIN(propertyName, values);

            this.Add(selectionFilterIN);
        }
        
        #endregion

        /// <summary>
        /// ArrayList.Contains compares with Equals, so a match depends on how the term type defines
        /// equality.
        /// </summary>
        public bool Contains(SelectionFilterBase selectionBase)
        {
            return m_Array.Contains(selectionBase);
        }

        private void Remove(SelectionFilterBase selectionBase)
        {
            m_Array.Remove(selectionBase);
        }

        public void Clear()
        {
            m_Array.Clear();
        }

        /// <summary>
        /// An index at or past Count yields null instead of throwing; a negative index still
        /// reaches ArrayList, which throws ArgumentOutOfRangeException.
        /// </summary>
        public SelectionFilterBase this[int Index]
        {
            get
            {
                if (Index < m_Array.Count)
                {
                    return (SelectionFilterBase)m_Array[Index];
                }
                else
                {
                    return null;
                }
            }
        }

        #region Enumerator

        private SelectionFiltersEnumerator GetEnumerator()
        {
            return new SelectionFiltersEnumerator(m_Array.GetEnumerator());
        }

        #endregion

        public override string ToString()
        {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            // The last term that rendered non-empty text; terms that render empty never replace
            // it.
            SelectionFilterBase previous = null;

            for (int i = 0; i < Count; i++)
            {
                String selectionFilterString = this[i].ToString();

                // Terms that render empty are skipped, and the next term checks the last rendered
                // item when deciding on AND.
                if (selectionFilterString.Length > 0)
                {
                    if (previous != null)
                    {
                        // AND is inserted only when a filter follows another filter or a closing
                        // bracket. Example: filters A and B give "A AND B"; for A, OR, B no
                        // implicit AND is added because the previous term is the OR token; an
                        // opening bracket before a filter also suppresses it.
                        if (this[i] is SelectionFilter || this[i] is SelectionFilterIN)
                        {
                            if (previous is SelectionFilter || previous is SelectionFilterIN || previous is SelectionCloseBracket)
                            {
                                retVal.Append(" AND ");
                            }
                        }
                    }
                    retVal.Append(selectionFilterString);
                    previous = this[i];
                }
            }

            return retVal.ToString();
        }

        public class SelectionFiltersEnumerator
        {
            IEnumerator baseEnumerator;

            /// <summary>
            /// Wraps the list's own enumerator; MoveNext and Reset pass straight through to it.
            /// </summary>
            public SelectionFiltersEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SelectionFilter Current
            {
                get
                {
                    object o = baseEnumerator.Current;

                    return (SelectionFilter)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
