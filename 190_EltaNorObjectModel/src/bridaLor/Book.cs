using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using QuateTo.ObjectModel;
using QuateTo.Tools.Xml;

namespace EltaNor.ObjectModel.bridaLor
{
  /// <summary>
  /// Represents a book object.
  /// </summary>
  internal class Book : ReportingBook, IBook
  {
    private StringID stringID;
    private BookSettings settings;
    private BookReportLayout reportLayout;
    private BookTableOfContent toc;
    private ObjectPermissionAccess? _permissions = null;

    /// <summary>
    /// A new array is built on each call. It lists the object types passed to BeginTransaction by
    /// every operation here.
    /// </summary>
    public static string[] PreclaimList
    {
      get
      {
        return new string[] {
          ReportingBook.ObjectName(),
          ProjectSharedString.ObjectName(),
          ProjectSharedStringValue.ObjectName(),
          ReportingBookReport.ObjectName(),
          ReportingBookReportAction.ObjectName()
        };
      }
    }

    public Book(DataCollectionBase parent, bool readOnly)
      : base(parent, readOnly)
    {}

    #region IBook Members

    /// <summary>
    /// Gets or sets unique name of the object.
    /// </summary>
    public string UniqueName
    {
      get { return base.Name; }
      set 
      {
        // The unique name is limited to 50 characters before it is stored.
        MaxValues.EnsureStringMaxLength(ref value, 50, null);
        base.Name = value;
      }
    }

    /// <summary>
    /// Gets unique string identifier of the object to be used for localization.
    /// </summary>
    public StringID StringID
    {
      get
      {
        // Rebuilt whenever UniqueName has changed since the last call, so the identifier never
        // refers to an old name.
        if (stringID == null || stringID.Name != UniqueName)
        {
          stringID = new StringID(StringIDType.BookUniqueName, UniqueName);
        }
        return stringID;
      }
    }

    /// <summary>
    /// Gets localizable name of the object.
    /// </summary>
    public IString Name
    {
      get { return ProjectNameSharedString as IString; }
    }

    /// <summary>
    /// Gets or sets localized name of the object.
    /// </summary>
    public string LocalizedName
    {
      get
      {
        // A placeholder name is returned when the book has no shared name string.
        return (Name == null) ? ReportingSubSystem.NameForObjectWithMissingName : Name.LocalizedText;
      }
      set
      {
        Name.LocalizedText = value;
      }
    }

    /// <summary>
    /// Gets or sets description.
    /// </summary>
    public string Description
    {
      get 
      {
        // A shared-string description takes precedence over the stored plain description.
        return (LocalizedDescription == null) ? base.Description : LocalizedDescription.LocalizedText;
      }
      set
      {
        // Only named (Standard) books keep their description in a shared string. Other books store it
        // directly, limited to 200 characters.
        if (ReportingBookTypeEnum != EReportingBookType.Standard)
        {
          MaxValues.EnsureStringMaxLength(ref value, 200, null);
          base.Description = value;
        }
        else
        {
          ObjectHelper.SetOrCreateDescription(this.Parent.Catalog.Parent, this, value, s => ProjectDescSharedString = s, true);
        }
      }
    }

    /// <summary>
    /// Gets unlocalized description.
    /// </summary>
    public IString LocalizedDescription
    {
      get { return ProjectDescSharedString as IString; }
    }

    /// <summary>
    /// Gets or sets position of the object in containing folder.
    /// </summary>
    public float Position
    {
      // The position is stored as a float ChildOrder, so fractional positions from Move survive.
      get { return (float)ChildOrder; }
      private set { ChildOrder = value; }
    }

    /// <summary>
    /// Gets permission for the object.
    /// </summary>
    public ObjectPermissionAccess Permission
    {
      get
      {
        // Computed once and cached. The result starts as Denied and gains one bit per granted
        // inherited permission. PermissionsChanged and RefreshInternal clear the cache.
        if (!_permissions.HasValue)
        {
          _permissions = ObjectPermissionAccess.Read;
          if (GetInheritedPermission(PermissionID.ObjectPermission.Edit))
            _permissions |= ObjectPermissionAccess.Modify;
          if (GetInheritedPermission(PermissionID.ObjectPermission.Delete))
            _permissions |= ObjectPermissionAccess.Delete;
          if (GetInheritedPermission(PermissionID.ObjectPermission.Administer))
            _permissions |= ObjectPermissionAccess.Administer;
        }
        return _permissions.Value;
      }
    }

    /// <summary>
    /// Gets check status of the book.
    /// </summary>
    public CheckStatus CheckStatus
    {
      get { return DWCoreObjectUpdater.GetCheckStatus(this); }
    }

    /// <summary>
    /// Gets whether the book has got new parent.
    /// </summary>
    public bool HasNewParent
    {
      get
      {
        // Walks every ancestor folder. Any folder in New status makes this true, not only the
        // direct parent.
        BookFolder folder = Parent as BookFolder;
        while (folder != null)
        {
          if (folder.ObjectStatus == ObjectDatabaseStatus.LocalNew)
          {
            return true;
          }
          folder = folder.Parent as BookFolder;
        }
        return false;
      }
    }

    /// <summary>
    /// Gets the name of user that checked out the book.
    /// </summary>
    public string CheckedOutBy
    {
      get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
    }

    /// <summary>
    /// Gets whether the book should be deleted or not.
    /// </summary>
    public bool IsDeleted
    {
      get { return DWCoreObjectUpdater.IsDeleted(this); }
    }

    /// <summary>
    /// Gets whether the book is new or not.
    /// </summary>
    public bool IsNew
    {
      get { return DWCoreObjectUpdater.IsNew(this, true); }
    }

    /// <summary>
    /// Gets containing folder.
    /// </summary>
    public IBookFolder Parent
    {
      get { return ReportingParentBookFolder as IBookFolder; }
    }

    /// <summary>
    /// Gets or sets whether to show books des users to be used fo printing or not.
    /// </summary>
    public bool CanUseForPrinting
    {
      get { return IsPrintable; }
      set { IsPrintable = value; }
    }

    /// <summary>
    /// Gets or sets whether to show books des of users to be used for scheduling or not.
    /// </summary>
    public bool CanUseForScheduling
    {
      get { return IsSchedulable; }
      set { IsSchedulable = value; }
    }

    /// <summary>
    /// Gets or sets whether to show books des of users to be used for bursting or not.
    /// </summary>
    public bool CanUseForBursting
    {
      get { return IsDynamic; }
      set { IsDynamic = value; }
    }

    /// <summary>
    /// Gets or sets view mode.
    /// </summary>
    public BookEditMode ViewerEditMode
    {
      get { return (BookEditMode)EditMode; }
      set
      {
        // The Layout flag is kept only when ReportLayoutMode is FromBook. In every other mode it
        // is cleared silently instead of being rejected.
        if ((value & BookEditMode.Layout) == BookEditMode.Layout && ReportLayoutMode != ReportLayoutMode.FromBook)
        {
          value &= ~BookEditMode.Layout;
        }
        EditMode = (int)value;
      }
    }

    /// <summary>
    /// Gets or sets report layout mode.
    /// </summary>
    public ReportLayoutMode ReportLayoutMode
    {
      get { return (ReportLayoutMode)base.ReportLayoutMode; }
      set { base.ReportLayoutMode = (int)value; }
    }

    /// <summary>
    /// Gets unlocalized settings.
    /// </summary>
    public IBookSettings Settings
    {
      get
      {
        if (settings == null)
        {
          settings = new BookSettings(this);
        }
        return settings;
      }
    }

    /// <summary>
    /// Gets report layout.
    /// </summary>
    public IBookReportLayout ReportLayout
    {
      get
      {
        if (reportLayout == null)
        {
          reportLayout = new BookReportLayout(this);
        }
        return reportLayout;
      }
    }

    /// <summary>
    /// Gets table of content.
    /// </summary>
    public IBookTableOfContent TableOfContent
    {
      get
      {
        if (toc == null)
        {
          toc = new BookTableOfContent(this);
        }
        return toc;
      }
    }

    /// <summary>
    /// Gets reports of the object.
    /// </summary>
    public IBookReports Reports
    {
      get { return ReportingBookReports as IBookReports; }
    }

    /// <summary>
    /// Gets bursting report.
    /// </summary>
    public IBookReport BurstingReport
    {
      // Returns null when the book has no Bursting report.
      get { return ReportingBookReports.Values<BookReport>().FirstOrDefault(r => r.ReportingBookReportTypeEnum == EReportingBookReportType.BurstControl); }
    }

    /// <summary>
    /// Gets identifier of user's scheduled task that use the book.
    /// </summary>
    public IEnumerable<Guid> DependentScheduledTasks
    {
      get { return GetDependentScheduleIDs().Select(id => new Guid(id)); }
    }

    /// <summary>
    /// Refreshes the object regardless check-out or check-in.
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool Refresh()
    {
      RefreshInternal();
      if (Name != null)
      {
        Name.Refresh();
      }
      if (LocalizedDescription != null)
      {
        LocalizedDescription.Refresh();
      }

      if (Refreshed != null)
        Refreshed(this, EventArgs.Empty);

      return true;
    }

    /// <summary>
    /// Updates the object.
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool Update()
    {
      try
      {
        // Transaction is started at the beginning because of algorithm that calculate new position. This algoritm have to
        // loop through folders which means that reporting objects have to be loaded, but it will be executed in update
        // (when transaction have already been started). Then previous folder will not be updated (unloaded nor refreshed).

        Root().BeginTransaction(PreclaimList);

        // Automatic check-in stays off for the whole update, and the finally block turns it back
        // on even on failure or exception.
        DWCoreObjectUpdater.AutoCheckIn = false;
        
        Name.Update();
        if (LocalizedDescription != null)
        {
          LocalizedDescription.Update();
        }

        // A false result from UpdateInternal rolls back the name and description updates made
        // above as well.
        if (!UpdateInternal())
        {
          Root().RollbackTransaction();
          return false;
        }
        
        Root().CommitTransaction();

        if (Updated != null)
          Updated(this, EventArgs.Empty);
      }
      catch
      {
        Root().RollbackTransaction();
        throw;
      }
      finally
      {
        DWCoreObjectUpdater.AutoCheckIn = true;
      }
      return true;
    }

    /// <summary>
    /// Deletes the object.
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool Delete()
    {
      // Names and descriptions are collected before DeleteRecursive runs, while the book still
      // refers to them. They are deleted inside the same transaction.
      List<IString> names = new List<IString>();
      CollectCheckInOutObjects(Parent.Catalog as ReportCatalog, CollectObjectsReason.Delete, null, names);

      Root root = Root();
      // The parent is captured before deletion so its book list can be refreshed after the commit,
      // and only for Standard folders.
      BookFolder lastParent = Parent as BookFolder;
      try
      {
        root.BeginTransaction(PreclaimList);

        DeleteRecursive(true);

        // Automatic check-in is turned off before the shared strings are deleted. The finally
        // block always restores it.
        DWCoreObjectUpdater.AutoCheckIn = false;

        foreach (IString name in names)
        {
          name.Delete();
        }

        root.CommitTransaction();

        if (lastParent.Type == BookFolderType.Standard)
        {
          lastParent.Books.Refresh();
        }
      }
      catch
      {
        root.RollbackTransaction();
        throw;
      }
      finally
      {
        DWCoreObjectUpdater.AutoCheckIn = true;
      }
      // Deleted fires only after a committed transaction. On any exception the rollback rethrows
      // first.
      if (Deleted != null)
        Deleted(this, EventArgs.Empty);
      return true;
    }

    /// <summary>
    /// Moves the object to new parent folder at specified position.
    /// </summary>
    /// <param name="newParent">New parent folder.</param>
    /// <param name="position">Position in collection of books in parent folder. First position has zero index.</param>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool Move(IBookFolder newParent, int position)
    {
      if (newParent == null)
      {
        return false;
      }
      // Automatic check-in is disabled for the whole move and restored in finally. On an exception
      // the book is refreshed to drop the unsaved parent and position.
      DWCoreObjectUpdater.AutoCheckIn = false;
      try
      {
        IBookFolder olfParent = null;
        if (Parent != newParent)
        {
          ObjectHelper.CheckNestingLevel(newParent, true);
          olfParent = Parent;
          IDReportingParentBookFolder = newParent.ID;
        }

        // BooksByPosition is read here, after the parent ID may have been reassigned above. A new
        // position is chosen halfway between neighbours so no other book needs renumbering. With
        // books at 1 and 2, inserting at index 1 gives 1 + (2 - 1) / 2 = 1.5. At index 0 with the
        // first book at 1 it gives 0.5. An index past the end gives last + 1, and an empty folder
        // gives 1.
        float position2;
        IEnumerable<IBook> books = (Parent as BookFolder).BooksByPosition;
        IBook book = books.ElementAtOrDefault(position);
        if (book != null)
        {
          if (position == 0)
          {
            position2 = book.Position / 2;
          }
          else
          {
            IBook prevousBook = books.ElementAt(position - 1);
            position2 = prevousBook.Position + (book.Position - prevousBook.Position) / 2;
          }
        }
        else
        {
          position2 = (books.Count() > 0) ? books.Last().Position + 1 : 1;
        }
        Position = position2;
        UpdateInternal();

        // Both folders' book lists are refreshed only when the book actually changed folder.
        if (olfParent != null)
        {
          olfParent.Books.Refresh();
          Parent.Books.Refresh();
        }
      }
      catch
      {
        RefreshInternal();
        throw;
      }
      finally
      {
        DWCoreObjectUpdater.AutoCheckIn = true;
      }
      return true;
    }

    /// <summary>
    /// Gets XML defining the book.
    /// </summary>
    /// <returns>Returns XML defining the book.</returns>
    public string Export()
    {
      BookPackageManager manager = new BookPackageManager(Parent.Catalog.Parent);
      manager.AddForExport(this);
      manager.BeginExport();
      ExportInternal(manager);
      manager.EndExport();
      return manager.Builder.Result;
    }

    /// <summary>
    /// Determines whether the object can be checked out or not.
    /// </summary>
    /// <param name="flag">Flag determining how to check whether it is possible to check out the object.</param>
    /// <returns>Returns true if the object can be checked out, otherwise it returns false.</returns>
    public bool CanCheckOut(CheckOutFlag flag)
    {
      switch (flag)
      {
        // Matching for input ports will change check-out status from "checked-out" to
        // "checked-out by another user" or from "unchecked-out" to "unchecked-out by another user"
        // but there is no need to check out the label - information will be updated
        // in standard way (UNCHECKED_OUT after call of method CheckOut).
        case CheckOutFlag.Parent:
          return Parent.CanCheckOut(0);
        case CheckOutFlag.SelfAndParent:
          return !IsCheckedOutByOtherPerson && Parent.CanCheckOut(0);
        default:
          return !IsCheckedOutByOtherPerson;
      }
    }

    /// <summary>
    /// Checks out object. 
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool CheckOut()
    {
      try
      {
        Root().BeginTransaction(PreclaimList);
        CheckOutInternal();
        if (Name != null)
        {
          Name.CheckOut();
        }
        if (LocalizedDescription != null)
        {
          LocalizedDescription.CheckOut();
        }
        Root().CommitTransaction();
      }
      catch
      {
        Root().RollbackTransaction();
        throw;
      }
      return true;
    }

    /// <summary>
    /// Checks in object.
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool CheckIn()
    {
      return CheckIn(null);
    }

    /// <summary>
    /// Checks in object.
    /// </summary>
    /// <param name="historyComment">Comment for checkin.</param>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool CheckIn(string historyComment)
    {
      try
      {
        Root().BeginTransaction(PreclaimList);
        if (!CheckInInternal(Parent.Catalog as ReportCatalog, historyComment))
        {
          Root().RollbackTransaction();
          return false;
        }
        Root().CommitTransaction();
      }
      catch
      {
        Root().RollbackTransaction();
        throw;
      }
      return true;
    }

    /// <summary>
    /// Undo check-out of the book.
    /// </summary>
    /// <returns>Returns true if it was successful, otherwise it returns false.</returns>
    public bool UndoCheckOut()
    {
      // The parent is captured before the transaction so the folder's book list can be refreshed
      // afterwards.
      BookFolder parent = Parent as BookFolder;
      try
      {
        Root().BeginTransaction(PreclaimList);
        if (!UndoCheckOutInternal(Parent.Catalog as ReportCatalog))
        {
          Root().RollbackTransaction();
          return false;
        }
        Root().CommitTransaction();
      }
      catch
      {
        Root().RollbackTransaction();
        throw;
      }
      // After the undo, a book that is not Changed gets a full refresh with its caches dropped. A
      // Changed book refreshes only its base data and reloads the parent folder's book list.
      if (ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown)
      {
        RefreshInternal();
      }
      else
      {
        base.Refresh(false);
        parent.Books.Refresh();
      }
      return true;
    }

    /// <summary>
    /// Gets service for the object.
    /// </summary>
    /// <typeparam name="T">Type of service.</typeparam>
    /// <returns>Returns service for the object.</returns>
    public T Service<T>() where T : class
    {
      return DWCoreObjectUpdater.StandardServices<T>(this, typeof(AlnoLix.Tree.ReportingBook));
    }
    #endregion

    #region INamedRepositoryObject Members

    /// <summary>
    /// Occurs after refreshing object when object (parent of this object) is refreshed.
    /// </summary>
    public event EventHandler<EventArgs> Refreshed;

    /// <summary>
    /// Occurs after update of object when parent of object is updated.
    /// </summary>
    public event EventHandler<EventArgs> Updated;

    /// <summary>
    /// Occurs after deletion of object when parent of object is deleted.
    /// </summary>
    public event EventHandler<EventArgs> Deleted;
    #endregion

    public void PermissionsChanged()
    {
      _permissions = null;
    }

    public override string ToString()
    {
      return LocalizedName;
    }

    public override bool Equals(object obj)
    {
      return DWCoreObjectUpdater.Equals(this, obj);
    }

    public override int GetHashCode()
    {
      // Hashing uses ID only, so two instances with the same ID land in the same bucket.
      return ID.GetHashCode();
    }

    /// <summary>
    /// Checks out the object recursively.
    /// </summary>
    /// <returns>Returns true if it was successful.</returns>
    public bool CheckOutInternal()
    {
      DWCoreObjectUpdater.CheckOutRecursive(this);
      return true;
    }

    /// <summary>
    /// Sets check-in state recursively.
    /// </summary>
    /// <param name="catalog">OLAP catalog.</param>
    /// <param name="comment">User comment.</param>
    /// <returns>Returns true if it was successful.</returns>
    public bool CheckInInternal(ReportCatalog catalog, string comment)
    {
      List<IString> names = new List<IString>();
      CollectCheckInOutObjects(catalog, CollectObjectsReason.CheckIn, null, names);

      DWCoreObjectUpdater.CheckInRecursive(this, comment);

      foreach (IString name in names)
      {
        name.CheckIn();
      }
      return true;
    }

    /// <summary>
    /// Cancels check-out recursively.
    /// </summary>
    /// <param name="catalog">OLAP catalog.</param>
    /// <returns>Returns true if it was successful.</returns>
    public bool UndoCheckOutInternal(ReportCatalog catalog)
    {
      List<IString> names = new List<IString>();
      CollectCheckInOutObjects(catalog, CollectObjectsReason.UndoCheckOut, null, names);

      DWCoreObjectUpdater.UndoCheckOutRecursive(this);

      foreach (IString name in names)
      {
        name.UndoCheckOut();
      }
      return true;
    }

    public void CollectCheckInOutObjects(ReportCatalog catalog, CollectObjectsReason reason, List<Book> books, List<IString> names)
    {
      // Name and description are objects only at the moment of import (then information for them is in SharedStringValue).
      // Non-import usage can use other SharedStringValue objects for names/descriptions (in such case, no check-out/in nor update are necessary).

      CheckStatus status = CheckStatus;
      // The books list is optional. When it is given, a book is added only for CheckIn or
      // UndoCheckOut while its status is UndoCheckOut.
      if (books != null)
      {
        if ((reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut) &&
            status == CheckStatus.CheckedOutByMe)
        {
          books.Add(this);
        }
      }

      // For CheckIn and UndoCheckOut, only a book whose status is UndoCheckOut contributes names
      // and descriptions. For Delete they are always collected.
      if ((reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut) && status != CheckStatus.CheckedOutByMe)
      {
        return;
      }

      if (Name != null)
      {
        names.Add(Name);
      }
      else if (ProjectNameSharedStringID != Guid.Empty)
      {
        IString name = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[ProjectNameSharedStringID] as IString;
        if (name != null)
        {
          names.Add(name);
        }
      }

      if (LocalizedDescription != null)
      {
        names.Add(LocalizedDescription);
      }
      else if (ProjectDescSharedStringID != Guid.Empty)
      {
        IString description = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[ProjectDescSharedStringID] as IString;
        if (description != null)
        {
          names.Add(description);
        }
      }
    }

    internal void RefreshInternal()
    {
      // All cached helpers and permissions are dropped, so the next access rebuilds them from the
      // refreshed data.
      UnloadLazyProperties();
      ReportingBookReports.Refresh(true);
      base.Refresh(true);

      settings = null;
      reportLayout = null;
      toc = null;
      _permissions = null;
    }

    internal bool UpdateInternal()
    {
      // Only helpers that were loaded are serialized back. An untouched helper leaves the stored
      // XML as it is.
      if (settings != null)
      {
        XMLSettings = settings.Definition;
      }

      if (reportLayout != null)
      {
        XMLPageSettings = reportLayout.Definition;
      }

      if (toc != null)
      {
        XMLToc = toc.Definition;
      }

      // The report collection is copied before any report is updated.
      List<IBookReport> reports = Reports.ToList();

      // A new book is written before its reports and an existing book after them. updatedName
      // makes sure the book itself is written exactly once on either path.
      bool updatedName = false;
      if (base.IsNew)
      {
        DWCoreObjectUpdater.Update(this);
        updatedName = true;
      }

      // If a report fails, false is returned at once. For an existing book this means the book row
      // itself is not written.
      foreach (BookReport report in reports)
      {
        if (!report.UpdateInternal())
        {
          return false;
        }
      }

      if (!updatedName)
      {
        DWCoreObjectUpdater.Update(this);
      }
      return true;
    }

    internal void ExportInternal(PackageManager manager)
    {
      manager.Builder.BeginElement("Book", "ID", ID);
      manager.Builder.AddAttribute("UniqueName", UniqueName);

      // Name and description are exported only for named (Standard) books, which matches the import.
      if (ReportingBookTypeEnum == EReportingBookType.Standard)
      {
        ObjectHelper.ExportNameAndDescription(manager, this, true);
      }

      manager.Builder.AddElement("Position", Position);
      manager.Builder.AddElement("CanUseForPrinting", CanUseForPrinting);
      manager.Builder.AddElement("CanUseForScheduling", CanUseForScheduling);
      manager.Builder.AddElement("CanUseForBursting", CanUseForBursting);
      manager.Builder.AddElement("ViewerEditMode", ViewerEditMode);
      manager.Builder.AddElement("ReportLayoutMode", ReportLayoutMode);

      // A loaded helper's definition is preferred over the stored XML, so unsaved edits are
      // exported too. Empty XML produces no element.
      string xml = (settings != null) ? settings.Definition : XMLSettings;
      if (!string.IsNullOrEmpty(xml))
      {
        manager.Builder.AddXmlFragment("Settings", xml);
      }

      xml = (reportLayout != null) ? reportLayout.Definition : XMLPageSettings;
      if (!string.IsNullOrEmpty(xml))
      {
        manager.Builder.AddXmlFragment("ReportLayout", xml);
      }

      xml = (toc != null) ? toc.Definition : XMLToc;
      if (!string.IsNullOrEmpty(xml))
      {
        manager.Builder.AddXmlFragment("TableOfContent", xml);
      }

      manager.Builder.BeginElement("Reports");
      foreach (BookReport report in Reports)
      {
        // Book entries whose report is no longer present are left out of the export.
        if (report.Report != null)
        {
          report.ExportInternal(manager);
        }
      }
      manager.Builder.EndElement();

      manager.Builder.EndElement();
    }

    internal bool ImportInternal(PackageManager manager, string overridenUniqueName, bool overwrite, bool register)
    {
      bool selectedElement = false;
      // The Book element is selected only when the loader is not already on it. selectedElement
      // records this so the element is unselected only in that case.
      if (manager.Loader.NodeName != "Book")
      {
        if (!manager.Loader.SelectElement("Book"))
        {
          return false;
        }
        selectedElement = true;
      }

      Guid bookID;
      if (!manager.Loader.ReadAttribute("ID", out bookID))
      {
        return false;
      }

      string uniqueName;
      if (!manager.Loader.ReadAttribute("UniqueName", out uniqueName))
      {
        return false;
      }

      // An empty or null override keeps the unique name from the package.
      UniqueName = string.IsNullOrEmpty(overridenUniqueName) ? uniqueName : overridenUniqueName;

      Guid nameID = Guid.Empty;
      Guid descID = Guid.Empty;
      if (ReportingBookTypeEnum == EReportingBookType.Standard)
      {
        if (!ObjectHelper.ImportNameAndDescription(manager, this, out nameID, out descID))
        {
          return false;
        }
      }

      manager.Loader.ReadElement<float>("Position", value => Position = value);
      manager.Loader.ReadElement<bool>("CanUseForPrinting", value => CanUseForPrinting = value);
      manager.Loader.ReadElement<bool>("CanUseForScheduling", value => CanUseForScheduling = value);
      manager.Loader.ReadElement<bool>("CanUseForBursting", value => CanUseForBursting = value);
      manager.Loader.ReadElement<ReportLayoutMode>("ReportLayoutMode", value => ReportLayoutMode = value);

      // Read after ReportLayoutMode so the setter's Layout check sees the imported layout mode
      // rather than the previous one.
      manager.Loader.ReadElement<BookEditMode>("ViewerEditMode", value => ViewerEditMode = value);
 
      // Each cached object is dropped before its XML field is assigned. Otherwise UpdateInternal
      // would write the stale cached definition back over the imported XML.
      settings = null;
      manager.Loader.GetXmlFragment("Settings", value => XMLSettings = value);

      reportLayout = null;
      manager.Loader.GetXmlFragment("ReportLayout", value => XMLPageSettings = value);

      toc = null;
      manager.Loader.GetXmlFragment("TableOfContent", value => XMLToc = value);

      if (!manager.Loader.SelectElement("Reports"))
      {
        return false;
      }

      // The reports are copied into a list before deletion because deleting changes the live
      // collection.
      if (overwrite)
      {
        foreach (IBookReport report in new List<IBookReport>(Reports))
        {
          report.Delete();
        }
      }

      if (!manager.Loader.ForEachChildElement(() =>
        {
          IReportBase usedReport;
          if (!ReportBase.GetReportFromXml(manager.Loader, "Report", Parent.Catalog, out usedReport))
          {
            return false;
          }
          // Entries whose report cannot be resolved to an existing report are skipped without
          // failing the import.
          if (usedReport != null)
          {
            BookReport bookReport = (Reports as BookReports).AddInternal(usedReport, BookReportType.Standard);
            if (!bookReport.ImportInternal(manager))
            {
              return false;
            }
          }
          return true;
        })
      )
      {
        return false;
      }

      manager.Loader.UnselectElement();

      UpdateInternal();

      // Registration maps the package's book ID and unique name to this book's ID and StringID.
      // The StringID may carry an overridden name.
      if (register)
      {
        manager.Updater.Add(new ContextObjectID(ContextObjectType.Book, bookID), new ContextObjectID(ContextObjectType.Book, ID));
        manager.Updater.Add(new StringID(StringIDType.BookUniqueName, uniqueName), StringID);
        if (nameID != Guid.Empty)
        {
          manager.Updater.Add(new ContextObjectID(ContextObjectType.String, nameID), new ContextObjectID(ContextObjectType.String, Name.ID));
        }
        if (descID != Guid.Empty && LocalizedDescription != null)
        {
          manager.Updater.Add(new ContextObjectID(ContextObjectType.String, descID), new ContextObjectID(ContextObjectType.String, LocalizedDescription.ID));
        }
        manager.RegisterImportedObject(this);
      }

      if (selectedElement)
      {
        manager.Loader.UnselectElement();
      }
      return true;
    }

    /// <summary>
    /// Gets object identifier.
    /// </summary>
    Guid IRepositoryObject.ID
    {
      get { return base.ID; }
    }
  }
}
