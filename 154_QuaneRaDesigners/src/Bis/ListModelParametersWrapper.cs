using System.Collections;
using System.Collections.Generic;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.CommonObjectModel;

namespace QuaneRa.Designers.Bis
{
#pragma warning disable 618
    /// <summary>
    /// Wraps <see cref="BISListModel.Parameters"/> object.
    /// </summary>
    public class ListModelParametersWrapper :
        IEnumerable<ListModelParameter>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ListModelParametersWrapper" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ListModelParametersWrapper(BISListModel model)
        {
            // The wrapper keeps no copy of the parameters; every read and write goes straight to
            // the model's Parameters object.
            _model = model;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of list parameters.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            get
            {
                // A missing model, parameter block or item list all count as zero parameters
                // rather than throwing.
                if (_model == null || _model.Parameters == null || _model.Parameters.Items == null)
                {
                    return 0;
                }

                return _model.Parameters.Items.Count;
            }
        }

        /// <summary>
        /// Gets the list parameters.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        private IEnumerable<ListModelParameter> Items
        {
            get
            {
                // Returning an empty list lets enumeration of a model without parameters yield
                // nothing instead of throwing.
                if (_model.Parameters == null || _model.Parameters.Items == null) return new List<ListModelParameter>();
                return _model.Parameters.Items;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the specified list parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Remove(ListModelParameter parameter)
        {
            // Assumes the parameter block exists; removing the last item then drops the whole
            // block through Clean.
            _model.Parameters.Items.Remove(parameter);
            Clean();
        }

        /// <summary>
        /// Adds the specified list parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Add(ListModelParameter parameter)
        {
            // Building any missing parts first means Add works on a model whose Parameters was set
            // to null by Clean.
            Initialize();
            _model.Parameters.Items.Add(parameter);
        }

        /// <summary>
        /// Deletes wrapped list parameters if necessary.
        /// </summary>
        private void Clean()
        {
            if (_model.Parameters.Items.Count == 0)
            {
                // An empty parameter block is removed from the model entirely rather than kept
                // with no items, so its Enable flag is discarded too.
                _model.Parameters = null;
            }
        }

        /// <summary>
        /// Initializes wrapped list parameters if necessary.
        /// </summary>
        private void Initialize()
        {
            if (_model.Parameters == null)
            {
                _model.Parameters = new ListModelParameters();
            }
            // A newly created block starts enabled, matching the getter's treatment of a missing
            // flag as true.
            if (_model.Parameters.Enable == null)
            {
                _model.Parameters.Enable = new TypedBool(true);
            }
            if (_model.Parameters.Items == null)
            {
                _model.Parameters.Items = new GenericList<ListModelParameter>();
            }
        }

        /// <summary>
        /// Gets or sets a value that represents
        /// whether list parameters should be processed or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enable; otherwise, <c>false</c>.
        /// </value>
        public bool Enable
        {
            get
            {
                // With no parameter block or no flag, parameters are reported as enabled.
                return _model.Parameters == null || _model.Parameters.Enable == null || (bool)_model.Parameters.Enable;
            }
            set
            {
                // Builds any missing parts first, so setting Enable after the last parameter was
                // removed recreates the parameter block.
                Initialize();
                _model.Parameters.Enable = (TypedBool)value;
            }
        }

        #endregion

        #region IEnumerable<ListModelParameter> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator<ListModelParameter> IEnumerable<ListModelParameter>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
        
        public IEnumerator GetEnumerator()
        {
            // The non-generic enumerator routes through the generic one so both see the same null
            // handling.
            return ((IEnumerable<ListModelParameter>)this).GetEnumerator();
        }

        #endregion IEnumerator<ListModelParameter>

        #region Private data

        private readonly BISListModel _model;

        #endregion
    }
#pragma warning restore 618
}
