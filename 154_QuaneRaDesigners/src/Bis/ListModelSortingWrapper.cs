/*
 * Presents the sorting criteria of a BISListModel as one collection that is always safe to
 * enumerate and count, even when the model has no sorting object or no criteria list. Mutators
 * keep the model tidy: Add, Insert and setting Enable build any missing sorting parts first, and
 * Remove and RemoveAt drop the whole sorting object once the last criterion is gone. IndexOf,
 * Move, Remove and RemoveAt work on the existing list directly, so they expect at least one
 * criterion to be present.
 */
using System.Collections.Generic;
using System.Collections;
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Designers.Bis
{
    /// <summary>
    ///  Obali List.Sorting.Criterias takym sposobom, aby sa dalo zbehat cez
    ///  vsetky polozky sortingu bez ohladu na ich null hodnoty.
    /// </summary>
    public class ListModelSortingWrapper : IEnumerable<BISListModelSortingCriteria>
    {
        private readonly BISListModel _model;

        public ListModelSortingWrapper(BISListModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Falls back to a fresh empty list when sorting or criteria are null, so enumeration
        /// yields nothing instead of failing.
        /// </summary>
        private IEnumerable<BISListModelSortingCriteria> Items
        {
            get
            {
                if (_model.Sorting == null || _model.Sorting.Criterias == null)
                {
                    return new List<BISListModelSortingCriteria>();
                }

                return _model.Sorting.Criterias;
            }
        }

        /// <summary>
        /// Returns 0 for a null model, null sorting or null criteria, so IsLast and callers can use
        /// it before anything is added.
        /// </summary>
        public int Count
        {
            get
            {
                if (_model == null || _model.Sorting == null || _model.Sorting.Criterias == null)
                    return 0;

                return _model.Sorting.Criterias.Count;
            }
        }

        public void Remove(BISListModelSortingCriteria criteria)
        {
            _model.Sorting.Criterias.Remove(criteria);
            Clean();
        }

        /// <summary>
        /// Sets Sorting to null when no criteria are left, so an empty sorting block is not kept in
        /// the model.
        /// </summary>
        private void Clean()
        {
            if (_model.Sorting.Criterias.Count == 0)
            {
                _model.Sorting = null;
            }
        }

        /// <summary>
        /// Fills in only the parts that are null: a new sorting object, an Enable flag of true, and
        /// an empty criteria list, leaving existing values untouched.
        /// </summary>
        private void Initialize()
        {
            if (_model.Sorting == null)
            {
                _model.Sorting = new BISListModelSorting();
            }

            if (_model.Sorting.Enable == null)
            {
                _model.Sorting.Enable = new TypedBool(true);
            }

            if (_model.Sorting.Criterias == null)
            {
                _model.Sorting.Criterias = new GenericList<BISListModelSortingCriteria>();
            }
        }

        public void Add(BISListModelSortingCriteria criteria)
        {
            Initialize();
            _model.Sorting.Criterias.Add(criteria);
        }

        public void Insert(int index, BISListModelSortingCriteria criteria)
        {
            Initialize();
            _model.Sorting.Criterias.Insert(index, criteria);
        }

        public int IndexOf(BISListModelSortingCriteria criteria)
        {
            return _model.Sorting.Criterias.IndexOf(criteria);
        }

        /// <summary>
        /// The offset is applied to the original index after the criterion is removed; for [A,B,C],
        /// Move(B,1) removes B giving [A,C] and inserts at 2, giving [A,C,B], while Move(C,-1)
        /// gives [A,C,B] too.
        /// </summary>
        public void Move(BISListModelSortingCriteria criteria, int offset)
        {
            int index = IndexOf(criteria);
            _model.Sorting.Criterias.Remove(criteria);
            _model.Sorting.Criterias.Insert(index + offset, criteria);
        }

        public void RemoveAt(int index)
        {
            _model.Sorting.Criterias.RemoveAt(index);
            Clean();
        }

        public bool Enable
        {
            get
            {
                // Missing sorting or a missing flag counts as enabled.
                return _model.Sorting == null
                       || _model.Sorting.Enable == null
                       || _model.Sorting.Enable;
            }
            // Initialize runs first so that setting the flag on a model without sorting creates
            // the sorting object.
            set
            {
                Initialize();
                _model.Sorting.Enable = value;
            }
        }

        public bool IsFirst(BISListModelSortingCriteria criteria)
        {
            return (IndexOf(criteria) == 0);
        }

        public bool IsLast(BISListModelSortingCriteria criteria)
        {
            return IndexOf(criteria) == (Count - 1);
        }

        public IEnumerator<BISListModelSortingCriteria> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<BISListModelSortingCriteria>)this).GetEnumerator();
        }
    }
}
