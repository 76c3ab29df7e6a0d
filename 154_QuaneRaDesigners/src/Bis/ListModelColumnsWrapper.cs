/*
 * Presents the column list of a BISListModel as a collection of TypedString values, keeping the
 * model's Columns block present only while it holds something. Add and Insert first build any
 * missing block, its Enable flag and its item list. Remove, RemoveAt and Clear call Clean
 * afterwards, which drops the whole block once the list is empty. Count, enumeration and Enable
 * read a missing block as zero items, no items and enabled respectively.
 */
namespace QuaneRa.Designers.Bis
{
    using QuaneRa.Executor;
    using Executor.ListObjectModel;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Extends ListModelColumns with methods and properties performing operation
    /// </summary>
    public class ListModelColumnsWrapper : IEnumerable<TypedString>
    {
        private readonly BISListModel _model;

        public ListModelColumnsWrapper(BISListModel model)
        {
            _model = model;
        }

        #region Collection extension members

        public int Count
        {
            get
            {
                if (_model == null || _model.Columns == null || _model.Columns.Items == null)
                {
                    return 0;
                }

                return _model.Columns.Items.Count;
            }
        }

        /// <summary>
        /// Hands back an empty list when the block or its items are missing, so enumeration still
        /// works after Clean has nulled the block.
        /// </summary>
        private IEnumerable<TypedString> Items
        {
            get
            {
                if(_model.Columns == null || _model.Columns.Items == null)
                {
                    return new List<TypedString>();
                }

                return _model.Columns.Items;
            }
        }

        public void Remove(TypedString parameter)
        {
			_model.Columns.Items.Remove(parameter);
			Clean();
        }

        public void Clear()
        {
            // Guarding on Count skips a missing block instead of dereferencing it, and clearing a
            // non-empty list always ends with the block removed.
            if (Count > 0)
            {
                _model.Columns.Items.Clear();

                Clean();
            }
        }

        #endregion
        #region Public methods and properties

        public void Add(TypedString parameter)
        {
            Initialize();
            _model.Columns.Items.Add(parameter);
        }

        public void Insert(int index, TypedString column)
        {
            Initialize();
            _model.Columns.Items.Insert(index, column);
        }

        public int IndexOf(TypedString column)
        {
            return _model.Columns.Items.IndexOf(column);
        }

        public void RemoveAt(int index)
        {
            _model.Columns.Items.RemoveAt(index);
            Clean();
        }

        private void Clean()
        {
			// Optimize
            if (_model.Columns.Items.Count == 0)
            {
				// Removing the block rather than leaving it empty means a later Enable read falls
				// back to true, since the getter treats a missing block as enabled.
				_model.Columns = null;
            }
        }

		/// <summary>
		/// Builds the missing parts in order, block then Enable then Items; a new Enable starts
		/// true, matching the getter's default for a missing flag.
		/// </summary>
		private void Initialize()
		{
 			if (_model.Columns == null)
			{
				_model.Columns = new ListModelColumns();
			}

			if (_model.Columns.Enable == null)
			{
				_model.Columns.Enable = new TypedBool(true);
			}

			if (_model.Columns.Items == null)
			{
				_model.Columns.Items = new GenericList<TypedString>();
			}
        }

        #endregion

        public bool Enable
        {
            get
            {
                return _model.Columns == null ||
                       _model.Columns.Enable == null ||
                       _model.Columns.Enable.Value;
            }
            set
            {
                // Builds any missing column block first, since Clean removes it once the list
                // is empty.
                Initialize();
                _model.Columns.Enable = value;
            }
        }

        IEnumerator<TypedString> IEnumerable<TypedString>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return((IEnumerable<TypedString>)this).GetEnumerator();
        }
    }
}
