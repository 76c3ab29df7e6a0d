/*
 * Manages the reporting books of one book folder, packages books and folders for export and
 * import, and exposes catalog settings as typed properties. Books narrows the inherited
 * ReportingBooks collection to IBook and creates books inside a root transaction that fills in
 * default layout fields and, for standard books, a shared name string. Local books are created
 * only in built-in or schedule-bound folders, with DWCoreObjectUpdater.SupressUpdate saved and
 * restored around the work; copying from a source book runs an export through BookPackageManager
 * and imports the result into the new book. BookPackageManager walks folders recursively and maps
 * objects and manifest node names to descriptors. WebServicesSettings and ViewSettings create each
 * ReportCatalogSetting on first use and reuse it afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuaneRa.Executor;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.CommonObjectModel;
using AlnoLix.ServerAPI;

namespace EltaNor.ObjectModel.bridaLor
{
    #region Books Collection

    /// <summary>
    /// Carries the added book to Added subscribers; the internal constructor means only this
    /// assembly raises it.
    /// </summary>
    public class BookEventArgs : AddedEventArgs<IBook>
    {
        internal BookEventArgs(IBook book) : base(book)
        {
        }
    }

    /// <summary>
    /// Inherits storage, lookup and refresh from ReportingBooks and adds IBook typing, permission,
    /// local-book creation and events.
    /// </summary>
    internal class Books : ReportingBooks, IBooks
    {
        // Parent of type BookFolder
        private BookFolder parentFolder = null;

        public Books(DataObjectBase parent, bool readOnly) : base(parent, readOnly)
        {
            parentFolder = parent as BookFolder;
        }

        #region IBooks Members

        public new IBook this[int index]
        {
            get
            {
                // The as cast yields null rather than throwing when the stored item is not an
                // IBook; the Guid and name indexers below behave the same way.
                return base[index] as IBook;
            }
        }

        public new IBook this[Guid guid]
        {
            get
            {
                return base[guid] as IBook;
            }
        }

        public new IBook this[string uniqueName]
        {
            get
            {
                return base[uniqueName] as IBook;
            }
        }

        /// <summary>
        /// Only the Read flag can ever be set here. Example: a parent folder whose permission
        /// includes Read gives Read; any other parent permission gives no flags at all.
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            get
            {
                CollectionPermissionAccess access = 0;

                // Right to View is always inherited from the parent folder
                if ((this.parentFolder.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read)
                    access |= CollectionPermissionAccess.Read;

                return access;
            }
        }

        public IBook Add(string name)
        {
            // Standard books are the only kind that get a shared-string name and raise Added.
            return AddInternal(name, EReportingBookType.Standard);
        }

        public IBook CreateLocalBook()
        {
            // The previous value is captured so a caller that already suppresses updates keeps
            // suppression after this call returns.
            bool lastSupressUpdate = DWCoreObjectUpdater.SupressUpdate;
            try
            {
                DWCoreObjectUpdater.SupressUpdate = true;
                // Returns null when the parent folder is neither built in nor schedule-bound;
                // otherwise a ScheduleBound book.
                return this.AddLocal(false);
            }
            finally
            {
                DWCoreObjectUpdater.SupressUpdate = lastSupressUpdate;
            }
        }

        /// <summary>
        /// Creates a schedule-bound book and, when both the new book and sourceBook exist, fills it
        /// from an export of sourceBook; otherwise the bare book, or null, is returned.
        /// </summary>
        public IBook CreateLocalBook(IBook sourceBook)
        {
            bool lastSupressUpdate = DWCoreObjectUpdater.SupressUpdate;
            try
            {
                DWCoreObjectUpdater.SupressUpdate = true;
                var book = this.AddLocal(false);

                if (book != null && sourceBook != null)
                {
                    // The source is exported to XML and read back through a package manager bound
                    // to the catalog's parent project, with no callback and no import options.
                    BookPackageManager manager = new BookPackageManager(this.parentFolder.Catalog.Parent, sourceBook.Export(), null, null);
                    // BeginImport runs before ImportInternal so the manager is prepared before the
                    // book pulls its content from it.
                    manager.BeginImport(true);
                    book.ImportInternal(manager, null, true, true);
                }

                return book;
            }
            finally
            {
                DWCoreObjectUpdater.SupressUpdate = lastSupressUpdate;
            }
        }

        public IBook CreateLocalBook(IReport report)
        {
            // The three report overloads all go through AddLocal(IReportBase), which handles
            // update suppression itself and yields a single-report-bound book holding that one
            // report.
            return this.AddLocal(report);
        }

        public IBook CreateLocalBook(IReportLink report)
        {
            return this.AddLocal(report);
        }

        public IBook CreateLocalBook(IReportSnapshot report)
        {
            return this.AddLocal(report);
        }

        public bool Refresh()
        {
            // Refreshed is raised only after the base refresh has finished, and the method returns
            // true in every case that does not throw.
            base.Refresh();

            if (Refreshed != null)
                Refreshed.Invoke(this, EventArgs.Empty);

            return true;
        }

        public IEnumerable<IBook> SortedByPosition
        {
            get
            {
                // OrderBy is deferred, so each enumeration re-reads the dictionary and sorts again
                // with BookPositionComparer; Cast requires every stored value to be an IBook.
                return base.Dictionary.Values.Cast<IBook>().OrderBy(b => b, Comparers.BookPositionComparer);
            }
        }

        public IEnumerator<IBook> GetEnumerator()
        {
            // Unlike SortedByPosition, this follows the order Values<IBook> returns, with no
            // sorting applied.
            return this.Values<IBook>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Raised only by AddInternal, and only for Standard books after a successful commit.
        /// </summary>
        public event EventHandler<BookEventArgs> Added;

        public event EventHandler<EventArgs> Refreshed;

        #endregion

        #region Additional methods

        internal BookFolder Parent
        {
            get { return this.parentFolder; }
        }

        /// <summary>
        /// Internal method which also creates the empty grid based on type argument
        /// </summary>
        /// <param name="name">Name of the Book object that will be created</param>
        /// <param name="type">See EReportingBookType for further info</param>
        /// <returns></returns>
        internal Book AddInternal(string name, EReportingBookType type)
        {
            // Runs before the try block, so a nesting-level failure throws directly: no
            // transaction has begun, nothing is rolled back and the error is not wrapped in
            // CollectionAddException.
            ObjectHelper.CheckNestingLevel(this.parentFolder, true);

            try
            {
                // The transaction covers the three object types this method may create (book,
                // shared string and shared string value), and ends in either CommitTransaction or
                // RollbackTransaction below.
                this.Root().BeginTransaction(ReportingBook.ObjectName(), ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName());
                
                // For Standard books automatic check-in is switched off here, and the finally
                // block sets it back to true, not to whatever it was before.
                if (type == EReportingBookType.Standard)
                    DWCoreObjectUpdater.AutoCheckIn = false;

                // create the Book
                ReportingBook rb = base.Add(type.Id());
                // The name argument is not stored on the book; Standard books get a fixed name and
                // carry the caller's name in the shared string, while local books use their ID as
                // text, so a null name is fine for them.
                rb.Name = type == EReportingBookType.Standard ? "ReportBook" : rb.ID.ToString();
                // SingleReportBound books get EditMode 7 and ReportLayoutMode 1; Standard and
                // ScheduleBound books get 3 and 2.
                rb.EditMode = type == EReportingBookType.SingleReportBound ? 7 : 3;
                rb.ReportLayoutMode = type == EReportingBookType.SingleReportBound ? 1 : 2;
                rb.IsPrintable = true;
                rb.IsSchedulable = true;
                // Settings, page settings and table of contents all start from their empty
                // definitions, so a new book never has null XML.
                rb.XMLSettings = BookSettings.EmptyDefinition;
                rb.XMLPageSettings = BookReportLayout.EmptyDefinition;
                rb.XMLToc = BookTableOfContent.EmptyDefinition;
                if (type == EReportingBookType.Standard)
                {
                    // create the name and the sharedstring
                    var commonSubSystem = this.parentFolder.Catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
                    // The shared string is created inside the same transaction, so a failure after
                    // this point rolls it back together with the book.
                    var s = commonSubSystem.Strings.Add(StringType.BookName, "BookName", name);
                    // The as cast leaves the property null if Add returns a different string type.
                    rb.ProjectNameSharedString = s as ProjectSharedString;
                }
                // Runs once every field is set and before the commit, so the update sees the
                // finished book inside the transaction.
                DWCoreObjectUpdater.Update(rb);

                this.Root().CommitTransaction();

                // Trigger notification
                if (type == EReportingBookType.Standard && this.Added != null)
                    this.Added.Invoke(this, new BookEventArgs(rb as Book));

                // return the object
                return rb as Book;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the commit, rolls back the transaction and is
                // rethrown wrapped, with the original exception passed in.
                this.Root().RollbackTransaction();
                throw new CollectionAddException(this.parentFolder.Catalog.Parent.Parent.Parent.Parent, ex, ReportingBook.ObjectName());
            }
            finally
            {
                // Runs on success and failure alike, so AutoCheckIn is never left off by a failed
                // Standard add.
                if (type == EReportingBookType.Standard)
                    DWCoreObjectUpdater.AutoCheckIn = true;
            }
        }

        /// <summary>
        /// Local books are allowed only in built-in folders or in folders whose type is
        /// ScheduleBound; any other folder yields null and nothing is created.
        /// </summary>
        private Book AddLocal(bool singleReport)
        {
            if (!this.parentFolder.IsBuiltIn && this.parentFolder.ReportingBookFolderTypeEnum != EReportingBookFolderType.ScheduleBound)
                return null;

            // Example: singleReport true gives a SingleReportBound book, false gives a
            // ScheduleBound one; null is passed as the name because only Standard books use it.
            Book book = this.AddInternal(null, singleReport ? EReportingBookType.SingleReportBound : EReportingBookType.ScheduleBound);

            return book;
        }

        /// <summary>
        /// Builds a single-report-bound book around one report and returns null, without touching
        /// the report, when AddLocal(true) refuses the folder.
        /// </summary>
        private IBook AddLocal(IReportBase report)
        {
            // Saved and restored in finally so the caller's suppression state survives exceptions
            // thrown while adding reports or parameters.
            var lastSupressUpdate = DWCoreObjectUpdater.SupressUpdate;
            try
            {
                DWCoreObjectUpdater.SupressUpdate = true;

                Book book = this.AddLocal(true);

                // create the default BookReport
                if (book != null)
                {
                    // The concrete BookReports type is needed to reach its AddInternal method.
                    BookReports reports = book.Reports as BookReports;
                    IBookReport br = reports.AddInternal(report, BookReportType.Standard);
                    // The book report is tied to the source report through its UniqueName.
                    br.ReportFileName = report.UniqueName;

                    // Copy the report-level parameters.
                    foreach (IReportObject roo in report.ReportDefinitionContext.ReportObjects)
                        if (roo.ContextObject.Type == ContextObjectType.ReportVariable)
                            br.Parameters.Add(roo);

                    // Copy the component-level parameters
                    if (report.Type == ReportType.Standard)
                        foreach (IPointOfView pov in (report as IReport).PointOfViews)
                            br.Parameters.Add(pov);
                }

                return book;
            }
            finally
            {
                DWCoreObjectUpdater.SupressUpdate = lastSupressUpdate;
            }
        }

        #endregion

        /// <summary>
        /// Explicit implementation of IRepositoryObjects.Count that forwards to the base count.
        /// </summary>
        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }
    }

    #endregion

    #region Package Manager

    /// <summary>
    /// Specialises the generic package manager for books and book folders; both constructors set
    /// PackageVersion to 1.
    /// </summary>
    internal class BookPackageManager : PackageManager
    {
        public BookPackageManager(IProject project)
            : base(project)
        {
            this.PackageVersion = 1;
        }

        /// <summary>
        /// Used for import: xml holds the package content, and CreateLocalBook passes null for both
        /// callback and option.
        /// </summary>
        public BookPackageManager(IProject project, string xml, IImportCallback callback, ReportingImportOptions option)
            : base(project, xml, callback, option)
        {
            this.PackageVersion = 1;
        }

        /// <summary>
        /// Content is set only while still Undefined, so an export that starts at a folder stays a
        /// BookFolder export even as books are added recursively.
        /// </summary>
        public void AddForExport(IBookFolder folder)
        {
            if (this.Content == ContentType.Undefined)
                this.Content = ContentType.BookFolder;

            // Order is the folder itself, then each subfolder depth-first, then the folder's own
            // books. Example: folder A with subfolder B holding book Y and own book X adds A, B,
            // Y, X.
            this.AddForExportInternal(folder);
            // The typed foreach casts each element to BookFolder or Book, so every child must be
            // of that concrete type.
            foreach (BookFolder f in folder.Folders)
                this.AddForExport(f);
            foreach (Book b in folder.Books)
                this.AddForExport(b);
        }

        public void AddForExport(IBook book)
        {
            // A book added first sets Content to Book; one added during a folder walk leaves
            // BookFolder in place.
            if (this.Content == ContentType.Undefined)
                this.Content = ContentType.Book;

            this.AddForExportInternal(book);
        }

        protected override ManifestObjectDescriptor CreateManifestDescriptor(IRepositoryObject ro)
        {
            // Folders are tested first; any object that is neither a folder nor a book gets no
            // descriptor.
            if (ro is IBookFolder)
                return new BookFolderDescriptor(ro.ID, (ro as IBookFolder).UniqueName);
            if (ro is IBook)
                return new BookDescriptor(ro.ID, (ro as IBook).UniqueName);

            return null;
        }

        protected override ManifestObjectDescriptor CreateManifestDescriptor(string nodeName)
        {
            // string.Compare here is case-sensitive, so a node name must match the identifier's
            // case exactly; an unknown name returns null.
            if (string.Compare(nodeName, BookFolderDescriptor.ManifestIdentifier) == 0)
                return new BookFolderDescriptor(Guid.Empty, null);
            if (string.Compare(nodeName, BookDescriptor.ManifestIdentifier) == 0)
                return new BookDescriptor(Guid.Empty, null);

            return null;
        }

        protected override bool IsValidContent()
        {
            // Undefined is rejected, so a manager to which nothing was added, and which was not
            // given a content type another way, is not valid.
            return this.Content == ContentType.BookFolder || this.Content == ContentType.Book;
        }

        #region ManifestDescriptors

        /// <summary>
        /// The same string serves as ManifestIdentifier for lookup by node name and as
        /// DescriptorName, keeping the two in step.
        /// </summary>
        public sealed class BookFolderDescriptor : ManifestObjectDescriptor
        {
            internal BookFolderDescriptor(Guid id, string uniqueName) :
                base(id, uniqueName)
            {
            }

            internal static string ManifestIdentifier
            {
                get { return "BookFolder"; }
            }

            protected override string DescriptorName
            {
                get { return ManifestIdentifier; }
            }
        }

        /// <summary>
        /// Same pattern as BookFolderDescriptor, keyed on "Book".
        /// </summary>
        public sealed class BookDescriptor : ManifestObjectDescriptor
        {
            internal BookDescriptor(Guid id, string uniqueName) :
                base(id, uniqueName)
            {
            }

            internal static string ManifestIdentifier
            {
                get { return "Book"; }
            }

            protected override string DescriptorName
            {
                get { return ManifestIdentifier; }
            }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Each property reads or writes one catalog setting picked by its SettingID Guid, through the
    /// cache in GetSetting.
    /// </summary>
    internal class WebServicesSettings : IWebServicesSettings
    {
        private ReportCatalog catalog;
        /// <summary>
        /// Holds one ReportCatalogSetting per setting ID for the life of this object, so repeated
        /// gets and sets reuse the same instance.
        /// </summary>
        private Dictionary<Guid, ReportCatalogSetting> settings;

        public WebServicesSettings(ReportCatalog _catalog)
        {
            this.catalog = _catalog;
            this.settings = new Dictionary<Guid, ReportCatalogSetting>();
        }

        public bool ShowPOVs
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPovs).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPovs).BoolValue = value; }
        }

        public bool ShowScrollbarForPOVs
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_UseScrollLayerForPOV).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_UseScrollLayerForPOV).BoolValue = value; }
        }

        public int NumberOfPOVsInRow
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_PovsPerRow).IntValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_PovsPerRow).IntValue = value; }
        }

        public int MinimumPOVWidth
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_MinPOVWidth).IntValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_MinPOVWidth).IntValue = value; }
        }

        public int POVHeight
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_POVHeightInPercent).IntValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_POVHeightInPercent).IntValue = value; }
        }

        /// <summary>
        /// The setting is stored as a window target string rather than as the enum.
        /// </summary>
        public BrowserWindow PDFFileTargetWindow
        {
            // Compared case-insensitively with "reportFrame": "ReportFrame" gives Current, while
            // any other value, including null or empty, gives New.
            get { return string.Compare(GetSetting(SettingID.Reporting.Reporting_WSGS_PDFTargetWindow).StringValue, "reportFrame", true) == 0 ? BrowserWindow.Current : BrowserWindow.New; }
            // Current is written as "reportFrame" and every other enum value as "_blank", so
            // reading back after a write gives the same result.
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_PDFTargetWindow).StringValue = value == BrowserWindow.Current ? "reportFrame" : "_blank"; }
        }

        public bool EnablePDFPrinting
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_EnablePDFPrint).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_EnablePDFPrint).BoolValue = value; }
        }

        public string PDFPrinterName
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_PDFPrinterName).StringValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_PDFPrinterName).StringValue = value; }
        }

        public bool ShowChangePasswordButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowChangePasswordButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowChangePasswordButton).BoolValue = value; }
        }

        public bool ShowChangeAliasSettingsButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowChangeAliasPasswordsButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowChangeAliasPasswordsButton).BoolValue = value; }
        }

        public bool ShowRefreshButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowUpdateSelectionButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowUpdateSelectionButton).BoolValue = value; }
        }

        public bool ShowLogOffButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowLogOffButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowLogOffButton).BoolValue = value; }
        }

        public bool ShowPDFPrintButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPDFButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPDFButton).BoolValue = value; }
        }

        public bool ShowExportToExcelButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowExportToExcelButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowExportToExcelButton).BoolValue = value; }
        }

        public bool ShowFolderPrintButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPrintFolderWizardButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowPrintFolderWizardButton).BoolValue = value; }
        }

        public bool ShowBackButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowBackButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowBackButton).BoolValue = value; }
        }

        public bool ShowWritebackButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowWriteBackButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowWriteBackButton).BoolValue = value; }
        }

        public bool ShowHelpButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowHelpButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowHelpButton).BoolValue = value; }
        }

        public bool ShowSchedulingTasksButton
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_ShowSchedulingButton).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_ShowSchedulingButton).BoolValue = value; }
        }

        public bool UseDynamicComboBoxes
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_EnableDynamicLoad).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_EnableDynamicLoad).BoolValue = value; }
        }

        public bool UseDynamicListBoxes
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_EnableDynamicLV).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_EnableDynamicLV).BoolValue = value; }
        }

        public string EmptyWritebackCellText
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_EmptyCellText).StringValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_EmptyCellText).StringValue = value; }
        }

        public bool UnderlineWritebackCells
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSVS_UnderlineWriteableCells).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSVS_UnderlineWriteableCells).BoolValue = value; }
        }

        public bool SwapEnterAndTabForWritebackCells
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_InterchangeTabEnter).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_InterchangeTabEnter).BoolValue = value; }
        }

        public bool AutoUpdateAfterSelection
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_AutomaticUpdateSelections).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_AutomaticUpdateSelections).BoolValue = value; }
        }

        public bool DeleteTemporaryFiles
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_DeleteTemporaryFiles).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_DeleteTemporaryFiles).BoolValue = value; }
        }

        public bool UseClientRegionalSettings
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_UseClientRegionalOptions).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_UseClientRegionalOptions).BoolValue = value; }
        }

        public bool UseTabsForBrowsing
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_EnableMultiTabbedBrowsing).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_EnableMultiTabbedBrowsing).BoolValue = value; }
        }

        public bool UseAutoTermination
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_SelfTermination).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_SelfTermination).BoolValue = value; }
        }

        public bool UseImmediateWriteback
        {
            get { return GetSetting(SettingID.Reporting.Reporting_WSGS_ImmediateWriteback).BoolValue; }
            set { GetSetting(SettingID.Reporting.Reporting_WSGS_ImmediateWriteback).BoolValue = value; }
        }

        /// <summary>
        /// On a cache miss the setting is created with false as its third argument and stored;
        /// later calls with that ID return the stored instance.
        /// </summary>
        private ReportCatalogSetting GetSetting(Guid id)
        {
            ReportCatalogSetting setting;
            if (!this.settings.TryGetValue(id, out setting))
            {
                setting = new ReportCatalogSetting(this.catalog.DWRoot, id, false);
                settings.Add(id, setting);
            }

            return setting;
        }
    }

    /// <summary>
    /// Subclasses supply the setting Guid for each view option; every property creates its
    /// ReportCatalogSetting on first get or set, passing true as the third argument, and reuses it
    /// afterwards.
    /// </summary>
    internal abstract class ViewSettings : IViewSettings
    {
        /// <summary>
        /// One member per view property; GetSettingID must return a Guid for each member a
        /// subclass's properties use.
        /// </summary>
        protected enum Setting
        {
            RowHeader,
            ColumnHeader,
            HScrollbar,
            VScrollbar,
            DrawingObjects,
            Grid,
            Formulas,
            ZeroValues,
            Notes
        }
        /// <summary>
        /// Protected so subclasses can reach the catalog as well; its DWRoot is handed to each
        /// setting as it is created.
        /// </summary>
        protected ReportCatalog catalog;

        private ReportCatalogSetting rowHeader;
        private ReportCatalogSetting columnHeader;
        private ReportCatalogSetting horizontalScrollbar;
        private ReportCatalogSetting verticalScrollbar;
        private ReportCatalogSetting drawingObjects;
        private ReportCatalogSetting gridLines;
        private ReportCatalogSetting formulas;
        private ReportCatalogSetting zeroValues;
        private ReportCatalogSetting noteIndicators;

        /// <summary>
        /// Called at most once per setting for each instance, because the result is kept in the
        /// matching field once created.
        /// </summary>
        protected abstract System.Guid GetSettingID(Setting setting);

        public ViewSettings(ReportCatalog _catalog)
        {
            this.catalog = _catalog;
        }

        public bool ShowRowHeader
        {
            // Getter and setter share the same null check and creation, so whichever runs first
            // creates the setting.
            get 
            {  
                if(rowHeader == null )
                    rowHeader = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.RowHeader), true);

                return rowHeader.BoolValue;
            }
            set 
            {
                if(rowHeader == null )
                    rowHeader = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.RowHeader), true);

                rowHeader.BoolValue = value;    
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.ColumnHeader.
        /// </summary>
        public bool ShowColumnHeader
        {
            get
            {
                if (columnHeader == null)
                    columnHeader = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.ColumnHeader), true);

                return columnHeader.BoolValue;
            }
            set
            {
                if (columnHeader == null)
                    columnHeader = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.ColumnHeader), true);

                columnHeader.BoolValue = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.HScrollbar.
        /// </summary>
        public bool ShowHorizontalScrollbar
        {
            get
            {
                if (horizontalScrollbar == null)
                    horizontalScrollbar = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.HScrollbar), true);

                return horizontalScrollbar.BoolValue;
            }
            set
            {
                if (horizontalScrollbar == null)
                    horizontalScrollbar = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.HScrollbar), true);

                horizontalScrollbar.BoolValue = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.VScrollbar.
        /// </summary>
        public bool ShowVerticalScrollbar
        {
            get
            {
                if (verticalScrollbar == null)
                    verticalScrollbar = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.VScrollbar), true);

                return verticalScrollbar.BoolValue;
            }
            set
            {
                if (verticalScrollbar == null)
                    verticalScrollbar = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.VScrollbar), true);

                verticalScrollbar.BoolValue = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.DrawingObjects.
        /// </summary>
        public bool ShowDrawingObjects
        {
            get
            {
                if (drawingObjects == null)
                    drawingObjects = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.DrawingObjects), true);

                return drawingObjects.BoolValue;
            }
            set
            {
                if (drawingObjects == null)
                    drawingObjects = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.DrawingObjects), true);

                drawingObjects.BoolValue = value;
            }
        }

        /// <summary>
        /// Maps to Setting.Grid; the field is named gridLines.
        /// </summary>
        public bool ShowGridLines
        {
            get
            {
                if (gridLines == null)
                    gridLines = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Grid), true);

                return gridLines.BoolValue;
            }
            set
            {
                if (gridLines == null)
                    gridLines = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Grid), true);

                gridLines.BoolValue = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.Formulas.
        /// </summary>
        public bool ShowFormulas
        {
            get
            {
                if (formulas == null)
                    formulas = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Formulas), true);

                return formulas.BoolValue;
            }
            set
            {
                if (formulas == null)
                    formulas = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Formulas), true);

                formulas.BoolValue = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, keyed on Setting.ZeroValues.
        /// </summary>
        public bool ShowZeroValues
        {
            get
            {
                if (zeroValues == null)
                    zeroValues = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.ZeroValues), true);

                return zeroValues.BoolValue;
            }
            set
            {
                if (zeroValues == null)
                    zeroValues = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.ZeroValues), true);

                zeroValues.BoolValue = value;
            }
        }

        /// <summary>
        /// Maps to Setting.Notes and caches the result in noteIndicators.
        /// </summary>
        public bool ShowNoteIndicators
        {
            get
            {
                if (noteIndicators == null)
                    noteIndicators = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Notes), true);

                return noteIndicators.BoolValue;
            }
            set
            {
                if (noteIndicators == null)
                    noteIndicators = new ReportCatalogSetting(catalog.DWRoot, GetSettingID(Setting.Notes), true);

                noteIndicators.BoolValue = value;
            }
        }
    }
}
