using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// Describes a page request.
    /// </summary>
    [DataContract]
    public class PageDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptor"/> class.
        /// </summary>
        public PageDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptor"/> class.
        /// </summary>
        /// <param name="descriptor">The descriptor to clone.</param>
        public PageDescriptor(PageDescriptor descriptor)
        {
            // Copies every field including TotalItems, so Clone keeps a known total and the copy
            // compares equal to its source.
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            PageSize = descriptor.PageSize;
            Page = descriptor.Page;
            SortProperty = descriptor.SortProperty;
            SortOrder = descriptor.SortOrder;
            TotalItems = descriptor.TotalItems;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptor"/> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="page">The page.</param>
        /// <param name="sortOrder">The sort order.</param>
        public PageDescriptor(int pageSize, int page, SortOrder sortOrder = SortOrder.None)
        {
            // SortProperty stays null and TotalItems stays unknown, which makes TotalPages
            // int.MaxValue until a total is set.
            PageSize = pageSize;
            Page = page;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptor"/> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="page">The page.</param>
        /// <param name="sortProperty">The sort property.</param>
        /// <param name="sortOrder">The sort order.</param>
        public PageDescriptor(int pageSize, int page, string sortProperty, SortOrder sortOrder)
        {
            PageSize = pageSize;
            Page = page;
            SortProperty = sortProperty;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        [DataMember]
        [Range(1, int.MaxValue)]
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
        [Range(1, int.MaxValue)]
        [DataMember]
        public int Page { get; set; }

        /// <summary>
        /// Gets or sets the sort property.
        /// </summary>
        /// <value>The sort property.</value>
        [DataMember]
        public string SortProperty { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        [DataMember]
        public SortOrder SortOrder { get; set; }

        /// <summary>
        /// Gets the total pages.
        /// </summary>
        /// <value>The total pages.</value>
        public int TotalPages
        {
            // With no known total the page count is int.MaxValue, so a caller that pages until the
            // last page never stops early. Otherwise it rounds up: 25 items at 10 per page gives 3
            // pages, and 0 items gives 0. A PageSize of 0 makes the division infinite or NaN
            // before the cast, despite the Range attribute, because nothing here enforces that
            // attribute.
            get { return TotalItems == null ? int.MaxValue : (int)Math.Ceiling((double)TotalItems.Value / PageSize); }
        }

        /// <summary>
        /// Gets or sets the total items.
        /// </summary>
        /// <value>The total items.</value>
        [DataMember]
        public int? TotalItems { get; set; }

        /// <summary>
        /// Returns a new instance of the <see cref="PageDescriptor"/> class
        /// that is a clone of all the data in this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public PageDescriptor Clone()
        {
            // The fields are value types or strings, so the copy shares no mutable state with this
            // instance.
            return new PageDescriptor(this);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PageDescriptor" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals(PageDescriptor other)
        {
            // Every serialized field takes part, TotalItems included, so two requests for the same
            // page differ once one of them knows the total. GetHashCode must mix the same fields
            // to stay consistent.
            return PageSize == other.PageSize && Page == other.Page && string.Equals(SortProperty, other.SortProperty)
                && SortOrder == other.SortOrder && TotalItems == other.TotalItems;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><see langword="true" /> if the specified object  is equal to the current object; otherwise, <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Types are compared exactly, so a subclass instance never equals a base
            // PageDescriptor even when every field matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PageDescriptor)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 is expected to overflow. The unchecked block keeps that wrapping
            // from throwing in a checked build.
            unchecked
            {
                var hashCode = PageSize;
                hashCode = (hashCode * 397) ^ Page;
                // A null SortProperty hashes as 0, matching string.Equals, which treats two null
                // sort properties as equal.
                hashCode = (hashCode * 397) ^ (SortProperty != null ? SortProperty.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)SortOrder;
                hashCode = (hashCode * 397) ^ (TotalItems != null ? TotalItems.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(PageDescriptor left, PageDescriptor right)
        {
            // The static object.Equals handles nulls and same references before calling the
            // override, so two nulls compare equal and one null compares unequal without throwing.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(PageDescriptor left, PageDescriptor right)
        {
            return !Equals(left, right);
        }
    }
}
