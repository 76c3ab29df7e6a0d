namespace ZalneZa.Repository.Metadata.Objects.View
{
    using ZalneZa.Common.Validation;
    using System;
    using System.Linq;

    /// <summary>
    /// Represents page range used in smart paging system. <see cref="Pages{TDataObject}"/>
    /// </summary>
    /// <typeparam name="TDataObject">The type of data object hold by views pages.</typeparam>
    internal class PageSelector<TDataObject>
        where TDataObject : DataObjectBase
    {
        #region Private fields

        private PagedCollectionView<TDataObject> _view;
        private int _position;
        private int _radius;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PageSelector{TDataObject}"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public PageSelector(PagedCollectionView<TDataObject> view)
        {
            _view = view;
            // PagesCount must already be valid here, because the setter clamps against it.
            Position = 0;
            Radius = 1;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position
        {
            get { return _position; }
            // The position is clamped to the range 0 to PagesCount-1. The upper bound is applied
            // first, so with PagesCount 0 the result is 0.
            set { _position = Math.Max(0, Math.Min(_view.PagesCount - 1, value)); }
        }

        /// <summary>
        /// Gets or sets the radius.
        /// </summary>
        /// <value>The radius.</value>
        public int Radius
        {
            get { return _radius; }
            // The radius is at least 1, so the horizon always includes the current page.
            set { _radius = Math.Max(1, value); }
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        public int Length
        {
            // A radius of 3 gives a length of 5, meaning the current page plus 2 on each side,
            // before clamping to the collection bounds.
            get { return 2 * Radius - 1; }
        }

        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value>The start.</value>
        public int Start
        {
            // Position 1 with radius 3 gives -1, clamped to 0.
            get { return Math.Max(0, Position - Radius + 1); }
        }

        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <value>The end.</value>
        public int End
        {
            // End is clamped to the last page; it is -1 when the collection has no pages.
            get { return Math.Min(_view.PagesCount - 1, Position + Radius - 1); }
        }

        #endregion
    }
}
