/*
 * Wraps a report entry inside a reporting book: it exposes the entry's type, position, file name,
 * parameters and bursting action through IBookReport, and persists, deletes, exports and imports
 * it. Changes are held in two cached fields, the parameters object and the pending action XML in
 * xmlAction, until UpdateInternal writes them back inside a transaction. For books that are not of
 * Standard type, setters check the object out before changing it. The bursting action is stored as
 * a separate ReportingBookReportAction in the book, matched by report ID. OnRefreshComplete drops
 * both caches so they are read again.
 */
using System;
using System.Linq;
using AlnoLix.ObjectModel;
using EReportingBookType = AlnoLix.Tree.EReportingBookType;
using EReportingBookReportType = AlnoLix.Tree.EReportingBookReportType;
using ObjectDatabaseStatus = AlnoLix.Tree.ObjectDatabaseStatus;
using ReportingBookReport = AlnoLix.Tree.ReportingBookReport;
using DWCoreObjectUpdater = AlnoLix.ObjectModel.DWCoreObjectUpdater;
using ReportingBookReportAction = AlnoLix.Tree.ReportingBookReportAction;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Book entry that links one report to its book and adds lazy caches for the parameters and the
    /// bursting action.
    /// </summary>
    internal class BookReport: ReportingBookReport, IBookReport
    {
        /// <summary>
        /// Created on first access by ReportFileName or Parameters; while set, UpdateInternal
        /// copies its Definition into XMLSelection.
        /// </summary>
        BookReportParameters parameters;
        /// <summary>
        /// Pending action XML: null means untouched and not yet read, "" means delete the stored
        /// action at the next update, any other text is written to the action record.
        /// </summary>
        string xmlAction;
        
        
        public BookReport(AlnoLix.Tree.DataCollectionBase parent, bool readOnly)
          : base(parent, readOnly)
        {
        }
        
        /// <summary>
        /// Null when the owning book does not implement IBook, because of the "as" cast.
        /// </summary>
        public IBook Parent {
            get {
                return ReportingBook as IBook;
            }
        }
        
        public IReportBase Report {
            get {

                if (ReportingReport == null)
                    return null;

                // The underlying report is unwrapped from its ReportEx wrapper.
                return (ReportingReport as Internal.ReportEx).RealReport;
            }
        }

        #region IBookReport Members
        
        public BookReportType Type {
            get {
                return ReportingBookReportTypeEnum.ReportingValue();
            }
            // Only a Standard report may become a bursting controller; any other request for that
            // type is ignored without error.
            set {
                if (value == BookReportType.BurstingController
                    && (Report == null || Report.Type != ReportType.Standard))
                {
                    return;
                }
                
                if (ReportingBook.ReportingBookTypeEnum != EReportingBookType.Standard) {
                    CheckOutInternal();
                }
                // Leaving the bursting-controller type marks the action for deletion by setting
                // xmlAction to "", but only if a pending value or a stored action exists, so an
                // entry with no action stays untouched.
                if (ReportingBookReportTypeEnum == EReportingBookReportType.BurstControl
                    && value != BookReportType.BurstingController)
                {
                    if (xmlAction != null) {
                        xmlAction = "";
                    }
                    else if (ReportAction != null) {
                        xmlAction = "";
                    }
                }

                switch (value) {
                case BookReportType.Standard:
                    ReportingBookReportTypeEnum = EReportingBookReportType.Standard;
                    break;
                case BookReportType.CoverPage:
                    ReportingBookReportTypeEnum = EReportingBookReportType.Cover;
                    break;
                case BookReportType.CommentaryPage:
                    ReportingBookReportTypeEnum = EReportingBookReportType.Commentary;
                    break;
                case BookReportType.TableOfContent:
                    ReportingBookReportTypeEnum = EReportingBookReportType.Toc;
                    break;
                case BookReportType.BurstingController:
                    ReportingBookReportTypeEnum = EReportingBookReportType.BurstControl;
                    break;
                // Unknown values leave the stored type unchanged.
                default:
                    break;
                }
            }
        }
        
        public int Position {
            get {
                return base.Position;
            }
            // Negative positions are refused before any checkout happens.
            set {
                if (value < 0) {
                    throw new ArgumentException("Position cannot be negative.");
                }
                
                if (ReportingBook.ReportingBookTypeEnum != EReportingBookType.Standard) {
                    CheckOutInternal();
                }
                base.Position = value;
            }
        }
        
        public string ReportFileName {
            get {
                if (parameters == null) {
                    parameters = new BookReportParameters(this);
                }
                return parameters.FileName;
            }
            set {
                if (ReportingBook.ReportingBookTypeEnum != EReportingBookType.Standard) {
                    CheckOutInternal();
                }
                
                if (parameters == null) {
                    parameters = new BookReportParameters(this);
                }
                parameters.FileName = value;
            }
        }
        
        public IBookReportParameters Parameters {
            get {
                if (parameters == null) {
                    parameters = new BookReportParameters(this);
                }
                return parameters;
            }
        }

        bool IBookReport.IsChild {
            get {
                return base.IsChild;
            }
            set {
                base.IsChild = value;
            }
        }

        /// <summary>
        /// Reads the stored action XML once and caches it; entries that are not bursting
        /// controllers always return null.
        /// </summary>
        public string Action {
            get {
                if (Type == BookReportType.BurstingController) {
                    if (xmlAction == null) {
                        var action = ReportAction;
                        if (action != null) {
                            xmlAction = action.XMLAction;
                        }
                    }
                    return xmlAction;
                }

                return null;
            }
            // Only allowed while the object is new or checked out; a null value is turned into "",
            // which deletes the action at the next update. Other types ignore the value.
            set {
                switch (ObjectStatus) {
                case ObjectDatabaseStatus.LocalNew:
                case ObjectDatabaseStatus.CheckedOut:
                    if (Type == BookReportType.BurstingController) {
                        if (value != null) {
                            xmlAction = value;
                        }
                        else {
                            xmlAction = "";
                        }
                    }
                    break;
                default:
                    throw new InvalidOperationException("BookReport: Object is not checked out!");
                }
            }
        }

        EventHandler<EventArgs> m_refreshed;

        /// <summary>
        /// Subscriptions use a compare-and-swap loop so concurrent add or remove calls retry
        /// instead of losing a handler.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed {
            add {
                EventHandler<EventArgs> handler = m_refreshed;
                EventHandler<EventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_refreshed, value2, assumed);
                } while (handler != assumed);
            }
            remove {
                EventHandler<EventArgs> handler = m_refreshed;
                EventHandler<EventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_refreshed, value2, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// Lazy properties are unloaded before the reload so they are fetched again, then
        /// subscribers are told.
        /// </summary>
        public bool Refresh() {
            UnloadLazyProperties();
            base.Refresh(true);
            if (m_refreshed != null) {
                m_refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        EventHandler<EventArgs> m_updated;

        public event EventHandler<EventArgs> Updated {
            add {
                EventHandler<EventArgs> handler = m_updated;
                EventHandler<EventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_updated, value2, assumed);
                }
                while (handler != assumed);
            }
            remove {
                EventHandler<EventArgs> handler = m_updated;
                EventHandler<EventArgs> assumed;

                do
                {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_updated, value2, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// Entry and action changes share one transaction; automatic check-in is off during the
        /// write and is turned back on in the finally block even when an exception is rethrown.
        /// Updated is raised only after a commit.
        /// </summary>
        public bool Update() {
            try
            {
                Root().BeginTransaction(new string []{ ReportingBookReport.ObjectName(), ReportingBookReportAction.ObjectName() });

                DWCoreObjectUpdater.AutoCheckIn = false;

                if (!UpdateInternal()) {
                    Root().RollbackTransaction();
                    return false;
                }

                Root().CommitTransaction();
            }
            catch {
                Root().RollbackTransaction();
                throw;
            }
            finally {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            if (m_updated != null) {
                m_updated(this, EventArgs.Empty);
            }
            return true;
        }

        EventHandler<EventArgs> m_deleted;

        public event EventHandler<EventArgs> Deleted {
            add {
                EventHandler<EventArgs> handler = m_deleted;
                EventHandler<EventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_deleted, value2, assumed);
                }
                while (handler != assumed);
            }
            remove {
                EventHandler<EventArgs> handler = m_deleted;
                EventHandler<EventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref m_deleted, value2, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// A bursting controller's action record is removed before the entry itself; Deleted is
        /// raised only when both deletions returned without throwing.
        /// </summary>
        public bool Delete() {
            try
            {
                DWCoreObjectUpdater.AutoCheckIn = false;

                if (Type == BookReportType.BurstingController) {
                    DeleteReportAction();
                }
                DWCoreObjectUpdater.Delete(this, new string[] { ReportingBookReport.ObjectName() });
            }
            finally {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            if (m_deleted != null) {
                m_deleted(this, EventArgs.Empty);
            }
            return true;
        }

        #endregion

        #region Overrides
        
        /// <summary>
        /// Falls back to the stored report ID when the report cannot be resolved, e.g. "&lt;Not
        /// accessible&gt;(42)".
        /// </summary>
        public override string ToString() {
            if (Report == null) {
                return string.Format("<Not accessible>({0})", ReportingReportID);
            }
            else {
                return Report.LocalizedName;
            }
        }
        
        public override bool Equals(object obj) {
            return DWCoreObjectUpdater.Equals(this, obj);
        }
        
        /// <summary>
        /// Hashing uses only the ID, so two instances that Equals matches by ID land in the same
        /// bucket.
        /// </summary>
        public override int GetHashCode() {
            return ID.GetHashCode();
        }
        
        #endregion

        #region IImportExportInternal Members

        public void CheckOutInternal() {
            DWCoreObjectUpdater.CheckOut(this);
        }

        /// <summary>
        /// Steps run in order: parameters into XMLSelection, then the action record, then the entry
        /// itself. When no action exists yet, one with the same report ID is taken from the book's
        /// trash and undeleted before a new one is added; either is bound to this book and report
        /// in its own transaction, and a failure there is rolled back and wrapped in
        /// CollectionAddException.
        /// </summary>
        public bool UpdateInternal() {
            if (parameters != null) {
                XMLSelection = parameters.Definition;
            }

            if (xmlAction != null) {
                if (xmlAction != "") {
                    var action = ReportAction;

                    if (action == null) {
                        try
                        {
                            Root().BeginTransaction(new string[] { ReportingBookReportAction.ObjectName() });
                            var action2 = ReportingBook.ReportingBookReportActions.RummageTrashcan();
                            if (action2 != null) {
                                foreach (ReportingBookReportAction x in action2) {

                                    if (x.ReportingReportID == ReportingReportID) {
                                        x.Undelete();
                                        action = x;
                                        break;
                                    }
                                }
                            }
                            if (action == null) {
                                action = ReportingBook.ReportingBookReportActions.Add();
                            }
                            action.ReportingBook = ReportingBook;
                            action.ReportingReport = (Report as ReportBase).DWReport;
                            Root().CommitTransaction();
                        }
                        catch (Exception ex) {
                            Root().RollbackTransaction();
                            throw new Common.Exceptions.CollectionAddException(Parent.Parent.Catalog.Parent.Parent.Parent.Parent, ex, ReportingBookReportAction.ObjectName());
                        }
                    }
                    else {
                        // An existing action must be checked out before its XML can change.
                        DWCoreObjectUpdater.CheckOut(action);
                    }

                    action.XMLAction = xmlAction;

                    DWCoreObjectUpdater.Update(action);
                }
                else {
                    DeleteReportAction();
                }
            }

            DWCoreObjectUpdater.Update(this);
            return true;
        }
        
        /// <summary>
        /// Writes the parameters held in memory if they were loaded, otherwise the stored
        /// XMLSelection; empty parameters and empty action XML are left out.
        /// </summary>
        public void ExportInternal(PackageManager manager) {
            manager.Builder.BeginElement("BookReport");
            manager.Builder.AddAttribute("Type", Type);
            ReportBase.PutReportToXml(manager.Builder, "Report", Report);
            manager.Builder.AddElement("Position", Position);
            manager.Builder.AddElement("IsChild", base.IsChild);

            var par = parameters != null ? parameters.Definition : XMLSelection;
            if (!string.IsNullOrEmpty(par)) {
                manager.Builder.AddXmlFragment("Parameters", par);
            }
            var action = ReportAction;
            if (action != null && !string.IsNullOrEmpty(action.XMLAction)) {
                manager.Builder.AddXmlFragment("BurstingAction", action.XMLAction);
            }

            manager.Builder.EndElement();
        }
        
        /// <summary>
        /// Returns false without reading anything when the current node is not a BookReport
        /// element. Values go through the public setters, so they get the same checks and checkout;
        /// the type is read first so the BurstingAction fragment is only taken for a bursting
        /// controller.
        /// </summary>
        public bool ImportInternal(PackageManager manager) {
            if (string.Compare(manager.Loader.NodeName, "BookReport") != 0) {
                return false;
            }

            manager.Loader.ReadAttribute<BookReportType>("Type", value => Type = value);
            manager.Loader.ReadElement<int>("Position", value => Position = value);
            manager.Loader.ReadElement<bool>("IsChild", value => base.IsChild = value);

            // The cached parameters are dropped so UpdateInternal does not overwrite the imported
            // XMLSelection with the old definition.
            parameters = null;
            manager.Loader.GetXmlFragment("Parameters", value => XMLSelection = value);
            if (Type == BookReportType.BurstingController) {
                manager.Loader.GetXmlFragment("BurstingAction", value => xmlAction = value);
            }

            return true;
        }
        
        #endregion

        #region Events

        protected override
          void OnRefreshComplete()
        {
            // Both caches are cleared so the next read takes the freshly loaded values.
            parameters = null;
            xmlAction = null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Linear scan of the book's actions on every call; returns the first one whose report ID
        /// matches, or null.
        /// </summary>
        ReportingBookReportAction ReportAction {
            get {
                return ReportingBook.ReportingBookReportActions.Values<ReportingBookReportAction>().FirstOrDefault(
                    action => action.ReportingReportID == ReportingReportID);
            }
        }

        /// <summary>
        /// On failure the root transaction is rolled back before the exception is thrown again.
        /// </summary>
        private void DeleteReportAction()
        {
            var action = ReportAction;
            if (action != null) {
                try {
                    DWCoreObjectUpdater.Delete(action, new string[] { ReportingBookReportAction.ObjectName() });
                }
                catch (Exception ex) {
                    this.Root().RollbackTransaction();
                    throw ex;
                }
            }
        }

        #endregion
    }
}
