/*
 * Builds the reporting-book family of metadata objects: books, folders, reports, report actions
 * and schedules, together with their type, activity, delivery, format and result objects and their
 * histories. Every method is virtual and returns a newly constructed instance, so a subclass can
 * override any one of them to supply a derived type while callers keep the same entry point.
 * Constructor arguments follow the kind of class being built. Collections and single history
 * records receive the parent data object; history collections and single objects are constructed
 * without arguments.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ClassFactoryReportingBook
	{
		/// <summary>
		/// Protected internal, so instances come from this assembly or from subclasses that
		/// override the factory methods.
		/// </summary>
		protected internal ClassFactoryReportingBook() : base() {}
		
		protected internal virtual ReportingBook CreateReportingBook(ObjectId idIDReportingBookType)
		{
			return new ReportingBook();
		}
		/// <summary>
		/// A collection is bound to its parent at construction. Every plural, non-history factory
		/// method below follows the same convention.
		/// </summary>
		protected internal virtual ReportingBooks CreateReportingBooks(DataObjectBase parent)
		{
			return new ReportingBooks(parent);
		}
		/// <summary>
		/// A single history record takes the parent whose history it belongs to, while
		/// CreateReportingBookHistories and the other history-collection methods take no arguments.
		/// </summary>
		protected internal virtual ReportingBookHistory CreateReportingBookHistory(DataObjectBase parent)
		{
			return new ReportingBookHistory(parent);
		}
		protected internal virtual ReportingBookHistories CreateReportingBookHistories()
		{
			return new ReportingBookHistories();
		}
		/// <summary>
		/// Folder objects follow the same pattern as books: a single object built with no
		/// constructor arguments, and a collection and history record that take a parent.
		/// </summary>
		protected internal virtual ReportingBookFolder CreateReportingBookFolder(ObjectId idIDReportingBookFolderType)
		{
			return new ReportingBookFolder();
		}
		protected internal virtual ReportingBookFolders CreateReportingBookFolders(DataObjectBase parent)
		{
			return new ReportingBookFolders(parent);
		}
		protected internal virtual ReportingBookFolderHistory CreateReportingBookFolderHistory(DataObjectBase parent)
		{
			return new ReportingBookFolderHistory(parent);
		}
		protected internal virtual ReportingBookFolderHistories CreateReportingBookFolderHistories()
		{
			return new ReportingBookFolderHistories();
		}
		/// <summary>
		/// Type objects such as folder, report, book, delivery, format and result types are built
		/// with no arguments, and their plural collections take a parent.
		/// </summary>
		protected internal virtual ReportingBookFolderType CreateReportingBookFolderType()
		{
			return new ReportingBookFolderType();
		}
		protected internal virtual ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase parent)
		{
			return new ReportingBookFolderTypes(parent);
		}
		protected internal virtual ReportingBookReport CreateReportingBookReport(ObjectId idIDReportingBookReportType)
		{
			return new ReportingBookReport();
		}
		protected internal virtual ReportingBookReports CreateReportingBookReports(DataObjectBase parent)
		{
			return new ReportingBookReports(parent);
		}
		protected internal virtual ReportingBookReportHistory CreateReportingBookReportHistory(DataObjectBase parent)
		{
			return new ReportingBookReportHistory(parent);
		}
		protected internal virtual ReportingBookReportHistories CreateReportingBookReportHistories()
		{
			return new ReportingBookReportHistories();
		}
		/// <summary>
		/// Report actions have the full set: a single object, a parented collection, a parented
		/// history record and an argument-free history collection.
		/// </summary>
		protected internal virtual ReportingBookReportAction CreateReportingBookReportAction()
		{
			return new ReportingBookReportAction();
		}
		protected internal virtual ReportingBookReportActions CreateReportingBookReportActions(DataObjectBase parent)
		{
			return new ReportingBookReportActions(parent);
		}
		protected internal virtual ReportingBookReportActionHistory CreateReportingBookReportActionHistory(DataObjectBase parent)
		{
			return new ReportingBookReportActionHistory(parent);
		}
		protected internal virtual ReportingBookReportActionHistories CreateReportingBookReportActionHistories()
		{
			return new ReportingBookReportActionHistories();
		}
		protected internal virtual ReportingBookReportType CreateReportingBookReportType()
		{
			return new ReportingBookReportType();
		}
		protected internal virtual ReportingBookReportTypes CreateReportingBookReportTypes(DataObjectBase parent)
		{
			return new ReportingBookReportTypes(parent);
		}
		protected internal virtual ReportingBookType CreateReportingBookType()
		{
			return new ReportingBookType();
		}
		protected internal virtual ReportingBookTypes CreateReportingBookTypes(DataObjectBase parent)
		{
			return new ReportingBookTypes(parent);
		}
		/// <summary>
		/// Schedules mirror the book pattern. Their activity, delivery, format and result objects
		/// come from the methods that follow.
		/// </summary>
		protected internal virtual ReportingSchedule CreateReportingSchedule()
		{
			return new ReportingSchedule();
		}
		protected internal virtual ReportingSchedules CreateReportingSchedules(DataObjectBase parent)
		{
			return new ReportingSchedules(parent);
		}
		protected internal virtual ReportingScheduleHistory CreateReportingScheduleHistory(DataObjectBase parent)
		{
			return new ReportingScheduleHistory(parent);
		}
		protected internal virtual ReportingScheduleHistories CreateReportingScheduleHistories()
		{
			return new ReportingScheduleHistories();
		}
		protected internal virtual ReportingScheduleActivity CreateReportingScheduleActivity()
		{
			return new ReportingScheduleActivity();
		}
		/// <summary>
		/// The method and class names are spelled Activitys as they stand, so an override must use
		/// that exact spelling to replace this method.
		/// </summary>
		protected internal virtual ReportingScheduleActivitys CreateReportingScheduleActivitys(DataObjectBase parent)
		{
			return new ReportingScheduleActivitys(parent);
		}
		protected internal virtual ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory(DataObjectBase parent)
		{
			return new ReportingScheduleActivityHistory(parent);
		}
		protected internal virtual ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories()
		{
			return new ReportingScheduleActivityHistories();
		}
		protected internal virtual ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType()
		{
			return new ReportingScheduleDeliveryType();
		}
		protected internal virtual ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(DataObjectBase parent)
		{
			return new ReportingScheduleDeliveryTypes(parent);
		}
		protected internal virtual ReportingScheduleFormatType CreateReportingScheduleFormatType()
		{
			return new ReportingScheduleFormatType();
		}
		protected internal virtual ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(DataObjectBase parent)
		{
			return new ReportingScheduleFormatTypes(parent);
		}
		protected internal virtual ReportingScheduleResultType CreateReportingScheduleResultType()
		{
			return new ReportingScheduleResultType();
		}
		protected internal virtual ReportingScheduleResultTypes CreateReportingScheduleResultTypes(DataObjectBase parent)
		{
			return new ReportingScheduleResultTypes(parent);
		}
	}
}
