/*
 * Holds the reports placed in a book as a collection built on ReportingBookReports, with lookups
 * by position, report ID, report name or report object. Every Add overload goes through
 * AddInternal. AddInternal wraps the insert in a transaction on the root, temporarily changes two
 * static DWCoreObjectUpdater flags and restores them afterwards, and raises Added once the insert
 * is committed. Refresh reloads through the base class and then raises Refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common.Exceptions;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class BookReports : ReportingBookReports, IBookReports
    {
        Book parent;
        public event EventHandler<BookReportEventArgs> Added;
        public event EventHandler<System.EventArgs> Refreshed;

        public BookReports(DataObjectBase _parent, bool readOnly)
            : base(_parent, readOnly)
        {
            parent = _parent as Book;
        }


        public IBookReport this[int index]
        {
            get { return (base[index] as IBookReport); }
        }

        /// <summary>
        /// Returns the first entry whose ReportingReportID equals the Guid, or null when none
        /// matches.
        /// </summary>
        public IBookReport this[Guid reportGuid]
        {
            get
            {
                return Dictionary.Values.Cast<BookReport>().FirstOrDefault(rb => rb.ReportingReportID == reportGuid);
            }
        }

        public IBookReport this[string reportUniqueName]
        {
            get
            {
                // Names are compared ignoring case, so "Sales" and "SALES" find the same entry; if
                // names repeat, the first match is returned.
                return Dictionary.Values.Cast<BookReport>().FirstOrDefault(rb => rb.Report != null && String.Compare(rb.ReportingReport.Name, reportUniqueName, true) == 0);
            }
        }

        public IBookReport this[IReportBase report]
        {
            get
            {
                return Dictionary.Values.Cast<BookReport>().FirstOrDefault(rb => rb.ReportingReportID == report.ID);
            }
        }




        /// <summary>
        /// Read is always granted; Insert is added only when the parent book holds Modify
        /// permission.
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            get
            {
                CollectionPermissionAccess retval = CollectionPermissionAccess.Read;
                if ((parent.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                    retval |= CollectionPermissionAccess.Insert;

                return retval;
            }
        }


        internal BookReport AddInternal(IReportBase report, BookReportType type)
        {
            // The static flags are saved first so that the finally block can restore whatever the
            // caller had set, on success and on failure alike.
            bool autoCheckIn = DWCoreObjectUpdater.AutoCheckIn;
            bool supressUpdate = DWCoreObjectUpdater.SupressUpdate;

            try
            {
                Root().BeginTransaction(ReportingBookReport.ObjectName());
                // Automatic check-in is turned off for Standard books, and updates are suppressed
                // while the parent is new; both last only for this call.
                if (parent.ReportingBookTypeEnum == EReportingBookType.Standard)
                    DWCoreObjectUpdater.AutoCheckIn = false;

                if (DWCoreObjectUpdater.IsNew(parent, false))
                    DWCoreObjectUpdater.SupressUpdate = true;

                // The book-report type decides the Guid passed to Add; the new entry is then
                // linked to this book and to the underlying report of the ReportBase before it is
                // saved.
                BookReport br = Add(type.Identification()) as BookReport;
                br.ReportingBook = parent;
                br.ReportingReport = ((report as ReportBase).DWReport);
                DWCoreObjectUpdater.Update(br);

                Root().CommitTransaction();

                // Added fires only after the commit, so handlers see an entry that is already
                // stored.
                if (Added != null)
                    Added(this, new BookReportEventArgs(br));

                return br;
            }
            catch (Exception ex)
            {
                // Any failure rolls back the transaction and is rethrown as a
                // CollectionAddException that carries the original exception.
                Root().RollbackTransaction();
                throw new CollectionAddException(parent.Parent.Catalog.Parent.Parent.Parent.Parent, ex, ReportingBookReport.ObjectName());
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = autoCheckIn;
                DWCoreObjectUpdater.SupressUpdate = supressUpdate;
            }
        }

        /// <summary>
        /// Overloads without a type argument create a Standard entry.
        /// </summary>
        public IBookReport Add(IReport report)
        {
            return AddInternal(report, BookReportType.Standard);
        }

        public IBookReport Add(IReport report, BookReportType type)
        {
            return AddInternal(report, type);
        }

        public IBookReport Add(IReportLink report)
        {
            return AddInternal(report, BookReportType.Standard);
        }

        public IBookReport Add(IReportLink report, BookReportType type)
        {
            return AddInternal(report, type);
        }

        public IBookReport Add(IReportSnapshot report)
        {
            return AddInternal(report, BookReportType.Standard);
        }

        public IBookReport Add(IReportSnapshot report, BookReportType type)
        {
            return AddInternal(report, type);
        }

        /// <summary>
        /// Refreshed is raised after the base reload, and the method always returns true.
        /// </summary>
        new public bool Refresh()
        {
            base.Refresh();
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public new IEnumerator<IBookReport> GetEnumerator()
        {
            return this.Values<IBookReport>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IBookReports.Count
        {
            get { return base.Count; }
        }
    }
}
