/*
 * Builds the reporting book, folder, report, action and schedule objects of the tree, plus the
 * type lists they use. Each create method is virtual and just passes its arguments to the matching
 * constructor. A derived factory can therefore override any one of them to return a subclass
 * without changing callers. Items get the collection that will hold them, collections get the data
 * object that owns them, and history entries get the object whose history they record. The history
 * collections take no arguments. The constructor is protected internal, so only code in this
 * assembly or a subclass can create a factory.
 */
using System;
using AlnoLix.Tree;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ClassFactoryReportingBook
    /// </summary> 
    public class ClassFactoryReportingBook
    {

        /// <summary>
        /// Internal factory constructor, use this method to create a new ClassFactoryReportingBook
        /// </summary> 
        protected  internal ClassFactoryReportingBook()
        {
        }

        #region Create methods

        /// <summary> 
        /// <para>ReportingBook(DataCollectionBase&lt;ReportingBook&gt; Parent, Guid idIDReportingBookType, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBook CreateReportingBook( DataCollectionBase<ReportingBook> Parent, Guid idIDReportingBookType, bool ReadOnly)
        {
            // The type id does not reach the constructor. A new book gets only its parent
            // collection and read-only flag, so the id can change the result only in an overriding
            // factory.
            return new ReportingBook( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBooks(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBooks CreateReportingBooks(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the book collection owned by Parent with the read-only flag the caller
            // chose. The method only constructs the collection and runs no query of its own.
            return new ReportingBooks( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingBookHistory CreateReportingBookHistory( DataObjectBase Parent)
        {
            // Binds a history entry to the data object passed as Parent. Unlike the item methods,
            // there is no read-only flag to pass on.
            return new ReportingBookHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingBookHistories()</para>
        /// </summary>
        protected internal virtual ReportingBookHistories CreateReportingBookHistories()
        {
            // Takes no parameters, so the history collection is built with no owner and no
            // read-only flag.
            return new ReportingBookHistories();
        }

        /// <summary> 
        /// <para>ReportingBookFolder(DataCollectionBase&lt;ReportingBookFolder&gt; Parent, Guid idIDReportingBookFolderType, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookFolder CreateReportingBookFolder( DataCollectionBase<ReportingBookFolder> Parent, Guid idIDReportingBookFolderType, bool ReadOnly)
        {
            // As with books, the folder type id is accepted but not passed on. Only Parent and
            // ReadOnly reach the new folder.
            return new ReportingBookFolder( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookFolders(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookFolders CreateReportingBookFolders(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the folder collection for the owning data object, keeping the caller's
            // read-only flag.
            return new ReportingBookFolders( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookFolderHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingBookFolderHistory CreateReportingBookFolderHistory( DataObjectBase Parent)
        {
            // The history entry for a folder is tied to the Parent object and has no read-only
            // flag.
            return new ReportingBookFolderHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingBookFolderHistories()</para>
        /// </summary>
        protected internal virtual ReportingBookFolderHistories CreateReportingBookFolderHistories()
        {
            // Takes no parameters, so the folder history collection starts with no owner.
            return new ReportingBookFolderHistories();
        }

        /// <summary> 
        /// <para>ReportingBookReport(DataCollectionBase&lt;ReportingBookReport&gt; Parent, Guid idIDReportingBookReportType, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReport CreateReportingBookReport( DataCollectionBase<ReportingBookReport> Parent, Guid idIDReportingBookReportType, bool ReadOnly)
        {
            // The report type id stops here, just like the book and folder type ids. The report is
            // built from its parent collection and flag only.
            return new ReportingBookReport( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookReports(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReports CreateReportingBookReports(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the report collection for an owning object, typically a book or folder,
            // keeping the read-only flag unchanged.
            return new ReportingBookReports( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookReportHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingBookReportHistory CreateReportingBookReportHistory( DataObjectBase Parent)
        {
            // The report history entry gets its Parent object and nothing else.
            return new ReportingBookReportHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingBookReportHistories()</para>
        /// </summary>
        protected internal virtual ReportingBookReportHistories CreateReportingBookReportHistories()
        {
            // Takes no parameters, like every other history collection in this factory.
            return new ReportingBookReportHistories();
        }

        /// <summary> 
        /// <para>ReportingBookReportAction(DataCollectionBase&lt;ReportingBookReportAction&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReportAction CreateReportingBookReportAction( DataCollectionBase<ReportingBookReportAction> Parent, bool ReadOnly)
        {
            // Report actions take no type id, so both arguments go straight to the constructor.
            return new ReportingBookReportAction( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookReportActions(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReportActions CreateReportingBookReportActions(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the action collection owned by Parent with the caller's read-only flag.
            return new ReportingBookReportActions( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookReportActionHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingBookReportActionHistory CreateReportingBookReportActionHistory( DataObjectBase Parent)
        {
            // The action history entry is bound only to its Parent object.
            return new ReportingBookReportActionHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingBookReportActionHistories()</para>
        /// </summary>
        protected internal virtual ReportingBookReportActionHistories CreateReportingBookReportActionHistories()
        {
            // Takes no parameters, so the action history collection is built with no owner.
            return new ReportingBookReportActionHistories();
        }

        /// <summary> 
        /// <para>ReportingBookReportType(DataCollectionBase&lt;ReportingBookReportType&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReportType CreateReportingBookReportType( DataCollectionBase<ReportingBookReportType> Parent, bool ReadOnly)
        {
            // Creates a report type entry inside the given type collection. Unlike
            // CreateReportingBookReport, this method needs no type id.
            return new ReportingBookReportType( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookReportTypes(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookReportTypes CreateReportingBookReportTypes(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the report type collection under its owning object. No history methods exist
            // in this factory for type entries.
            return new ReportingBookReportTypes( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookType(DataCollectionBase&lt;ReportingBookType&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookType CreateReportingBookType( DataCollectionBase<ReportingBookType> Parent, bool ReadOnly)
        {
            // Creates a book type entry from its parent collection and read-only flag alone.
            return new ReportingBookType( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingBookTypes(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingBookTypes CreateReportingBookTypes(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the book type collection. Its owning object may be any DataObjectBase.
            return new ReportingBookTypes( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingSchedule(DataCollectionBase&lt;ReportingSchedule&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingSchedule CreateReportingSchedule( DataCollectionBase<ReportingSchedule> Parent, bool ReadOnly)
        {
            // Schedules take no type id, so the factory passes both arguments unchanged.
            return new ReportingSchedule( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingSchedules(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingSchedules CreateReportingSchedules(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the schedule collection for the owning object, using the same read-only flag
            // the caller gave.
            return new ReportingSchedules( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingScheduleHistory CreateReportingScheduleHistory( DataObjectBase Parent)
        {
            // The schedule history entry gets only its Parent object.
            return new ReportingScheduleHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingScheduleHistories()</para>
        /// </summary>
        protected internal virtual ReportingScheduleHistories CreateReportingScheduleHistories()
        {
            // Takes no parameters, so the schedule history collection has no owner at
            // construction.
            return new ReportingScheduleHistories();
        }

        /// <summary> 
        /// <para>ReportingScheduleActivity(DataCollectionBase&lt;ReportingScheduleActivity&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleActivity CreateReportingScheduleActivity( DataCollectionBase<ReportingScheduleActivity> Parent, bool ReadOnly)
        {
            // Builds one schedule activity inside the given activity collection. The spelling
            // ReportingScheduleActivitys is the collection type's own name.
            return new ReportingScheduleActivity( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleActivitys CreateReportingScheduleActivitys(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the activity collection owned by Parent with the caller's read-only flag.
            return new ReportingScheduleActivitys( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleActivityHistory(DataObjectBase Parent)</para>
        /// </summary>
        protected internal  virtual ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory( DataObjectBase Parent)
        {
            // The activity history entry is tied only to its Parent object.
            return new ReportingScheduleActivityHistory( Parent);
        }

        /// <summary>
        /// <para>ReportingScheduleActivityHistories()</para>
        /// </summary>
        protected internal virtual ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories()
        {
            // Takes no parameters, so the activity history collection is built with no owner.
            return new ReportingScheduleActivityHistories();
        }

        /// <summary> 
        /// <para>ReportingScheduleDeliveryType(DataCollectionBase&lt;ReportingScheduleDeliveryType&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType( DataCollectionBase<ReportingScheduleDeliveryType> Parent, bool ReadOnly)
        {
            // A new delivery type starts with ID Guid.Empty, Name "", Description null and Enum 0.
            // It keeps those values until RefreshMember copies a DataRow into its fields.
            return new ReportingScheduleDeliveryType( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleDeliveryTypes(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the delivery type collection. Its items report MultipleParentType as true,
            // so the Parent here need not be one fixed class.
            return new ReportingScheduleDeliveryTypes( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleFormatType(DataCollectionBase&lt;ReportingScheduleFormatType&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleFormatType CreateReportingScheduleFormatType( DataCollectionBase<ReportingScheduleFormatType> Parent, bool ReadOnly)
        {
            // Creates a schedule format type entry from its parent collection and read-only flag.
            return new ReportingScheduleFormatType( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleFormatTypes(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the format type collection for the owning object.
            return new ReportingScheduleFormatTypes( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleResultType(DataCollectionBase&lt;ReportingScheduleResultType&gt; Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleResultType CreateReportingScheduleResultType( DataCollectionBase<ReportingScheduleResultType> Parent, bool ReadOnly)
        {
            // Creates a schedule result type entry. As with the other type lists, no type id is
            // involved.
            return new ReportingScheduleResultType( Parent, ReadOnly);
        }

        /// <summary> 
        /// <para>ReportingScheduleResultTypes(DataObjectBase Parent, bool ReadOnly)</para>
        /// </summary>
        protected internal virtual ReportingScheduleResultTypes CreateReportingScheduleResultTypes(  DataObjectBase Parent, bool ReadOnly)
        {
            // Creates the result type collection, the last list this factory builds, under its
            // owning object.
            return new ReportingScheduleResultTypes( Parent, ReadOnly);
        }

        #endregion Create methods
    }
}
