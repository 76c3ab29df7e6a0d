using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Audit
{
    /// <summary>
    /// Describes one kind of audited event, identified by a positive Id. Two instances with the
    /// same Id count as the same event whatever their other contents.
    /// </summary>
    public sealed class AuditEvent
    {
        #region Private members

        /// <summary>
        /// This stays null when one of the first two constructors is used, so Columns then returns
        /// null rather than an empty collection.
        /// </summary>
        private List<AuditColumn> _columns;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the event.</param>
        /// <param name="caption">The caption of the event.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="id"/> is 0 or less.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or empty.
        /// </exception>
        public AuditEvent(int id, string caption)
        {
            // Ids start at 1. Zero and negative values throw.
            ArgumentValidator.IsGreaterThan("id", id, 0);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);

            Id = id;
            Caption = caption;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the event.</param>
        /// <param name="caption">The caption of the event.</param>
        /// <param name="description">The description of the event.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="id"/> is 0 or less.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or empty.
        /// </exception>
        public AuditEvent(int id, string caption, string description)
        {
            ArgumentValidator.IsGreaterThan("id", id, 0);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);

            Id = id;
            Caption = caption;
            Description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the event.</param>
        /// <param name="caption">The caption of the event.</param>
        /// <param name="description">The description of the event.</param>
        /// <param name="columns">The columns which are captured in the audit log for this event.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="id"/> is 0 or less.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or empty.<br />
        /// <paramref name="columns"/> is <see langword="null"/> or empty.<br />
        /// A specific column represents duplicate items in <paramref name="columns"/>. The same specific column must not be specified more than once.
        /// </exception>
        public AuditEvent(int id, string caption, string description, IEnumerable<AuditColumn> columns)
        {
            ArgumentValidator.IsGreaterThan("id", id, 0);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);
            // An event built with columns must have at least one; a null or empty sequence throws.
            ArgumentValidator.IsNotNullOrEmpty("columns", columns);

            this.Id = id;
            this.Caption = caption;
            this.Description = description;
            // ToList enumerates the sequence once and keeps its own copy, so later changes to the
            // caller's source do not reach this event.
            this._columns = columns.ToList();

            // The duplicate check uses the same key as AuditColumn.Equals. For example, three
            // columns where two share a Column give a distinct count of 2 against a count of 3,
            // and the constructor throws.
            if (this._columns.DistinctBy(c => c.Column).Count() != this._columns.Count)
            {
                throw new ArgumentException("Audit columns must be unique", "columns");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the event.</param>
        /// <param name="caption">The caption of the event.</param>
        /// <param name="description">The description of the event.</param>
        /// <param name="columns">The columns which are captured in the audit log for this event.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="id"/> is 0 or less.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or empty.<br />
        /// <paramref name="columns"/> is <see langword="null"/> or empty.<br />
        /// A specific column represents duplicate items in <paramref name="columns"/>. The same specific column must not be specified more than once.
        /// </exception>
        public AuditEvent(int id, string caption, string description, List<AuditColumn> columns)
        {
            ArgumentValidator.IsGreaterThan("id", id, 0);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);
            ArgumentValidator.IsNotNullOrEmpty("columns", columns);

            this.Id = id;
            this.Caption = caption;
            this.Description = description;
            // The caller's list is stored by reference, not copied. Items the caller adds or
            // removes later show through Columns and are not checked for duplicates.
            this._columns = columns;

            // This is the same uniqueness rule as the IEnumerable overload, applied to the list as
            // it is at construction time.
            if (this._columns.DistinctBy(c => c.Column).Count() != this._columns.Count)
            {
                throw new ArgumentException("Audit columns must be unique", "columns");
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the unique identifier of the event.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the caption of the event.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Gets the description of the event.
        /// </summary>
        /// <remarks>
        /// This is displayed in the properties when hovering over a column in the UI.
        /// </remarks>
        public string Description { get; private set; }

        /// <summary>
        /// Gets a list of columns which are captured in the audit log for this event.
        /// </summary>
        public IReadOnlyCollection<AuditColumn> Columns
        {
            // This returns the stored list itself, typed as read-only.
            get { return _columns; }
        }

        #endregion

        #region Overriden object methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            AuditEvent auditEvent = obj as AuditEvent;
            if (auditEvent == null)
            {
                return false;
            }

            // Only Id takes part in equality. Caption, Description and Columns are ignored, so
            // events must not share an Id.
            return this.Id == auditEvent.Id;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from Id alone to match Equals.
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Determines whether two audit events are equal.
        /// </summary>
        /// <param name="a">The first audit event.</param>
        /// <param name="b">The second audit event.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified audit events are equal; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==(AuditEvent a, AuditEvent b)
        {
            // ReferenceEquals avoids re-entering this operator, which a == null would do.
            if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
            {
                return true;
            }

            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
            {
                return false;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Determines whether two audit events are not equal.
        /// </summary>
        /// <param name="a">The first audit event.</param>
        /// <param name="b">The second audit event.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified audit events are not equal; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=(AuditEvent a, AuditEvent b)
        {
            // This is defined through == so the two operators always agree.
            return !(a == b);
        }

        #endregion
    }
}
