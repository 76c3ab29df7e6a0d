/*
 * Builds the tree's application-data objects, one new instance per call, through virtual creator
 * methods that a derived factory can override to supply its own subclasses. Most kinds come in
 * four creators: a single item built from its DataCollectionBase parent and a ReadOnly flag, the
 * collection that holds such items built from its DataObjectBase owner and the same flag, a
 * History object built from an owner alone, and a Histories set built with no arguments. The
 * factory keeps no fields, so calls share no state and need no fixed order. Every argument goes
 * straight to the constructor without any check of its own.
 */
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Resource;
using QuateTo.Tools;
using AlnoLix.Tree;



namespace AlnoLix.Tree
{
    /// <summary>
    /// Holds no state of its own; its only job is to be the single place where the application-data
    /// item and collection types are constructed. Code that obtains objects through it, rather than
    /// with new, picks up any overrides a derived factory adds.
    /// </summary>
    public  class ClassFactoryApplicationData
    {
		/// <summary>
		/// Being protected internal, the constructor can be reached only from this assembly or from
		/// a derived class. To change what gets built, derive from the factory and override the
		/// creators.
		/// </summary>
		protected internal ClassFactoryApplicationData()
        {
        }

		/// <summary>
		/// Item creator pattern used throughout: the item gets the DataCollectionBase that will
		/// contain it plus ReadOnly, both handed on unchanged. No caching happens, so calling twice
		/// with the same collection and true yields two distinct ApplicationAccountProperty
		/// objects. A null Parent is not checked here, so the outcome depends only on the
		/// constructor.
		/// </summary>
		protected internal virtual ApplicationAccountProperty CreateApplicationAccountProperty(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationAccountProperty(Parent, ReadOnly);
        }        

		/// <summary>
		/// Collection creator pattern: the parent here is a DataObjectBase, the object that owns
		/// the collection, not another collection. That is the reverse of the item creator above,
		/// so the two parent types must not be swapped when calling.
		/// </summary>
		protected internal virtual ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationAccountPropertys(Parent, ReadOnly);
        }

		/// <summary>
		/// ApplicationActivityLog, like ApplicationAccountProperty, has only an item creator and a
		/// collection creator in this factory, with no History or Histories pair.
		/// </summary>
		protected internal virtual ApplicationActivityLog CreateApplicationActivityLog(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationActivityLog(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationActivityLogs(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingAccounting CreateApplicationBookingAccounting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingAccounting(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingAccountings(Parent, ReadOnly);
        }

		/// <summary>
		/// History creators take an owning DataObjectBase but no ReadOnly flag, so nothing about
		/// read-only state is decided at this point. Whatever the constructor sets is what the
		/// caller gets.
		/// </summary>
		protected internal virtual ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingAccountingHistory(Parent);
        }

		/// <summary>
		/// Histories sets are the only objects here built with an empty argument list, so this
		/// factory links a new set to no parent. An override that wants a parent-aware set has to
		/// get it from somewhere other than this signature.
		/// </summary>
		protected internal virtual ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories()
        {
            return new ApplicationBookingAccountingHistories();
        }

		protected internal virtual ApplicationBookingData CreateApplicationBookingData(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingData(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingDatas(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingDataHistory CreateApplicationBookingDataHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingDataHistory(Parent);
        }

		protected internal virtual ApplicationBookingDataHistories CreateApplicationBookingDataHistories()
        {
            return new ApplicationBookingDataHistories();
        }

		/// <summary>
		/// Same four-creator layout as the booking kinds above: item, collection, History,
		/// Histories. An override of one of the four does not affect the other three, so replacing
		/// a whole kind means overriding each one that is used.
		/// </summary>
		protected internal virtual ApplicationBookingLock CreateApplicationBookingLock(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingLock(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingLocks(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingLockHistory CreateApplicationBookingLockHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingLockHistory(Parent);
        }

		protected internal virtual ApplicationBookingLockHistories CreateApplicationBookingLockHistories()
        {
            return new ApplicationBookingLockHistories();
        }

		protected internal virtual ApplicationBookingModule CreateApplicationBookingModule(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingModule(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingModules(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingModuleHistory(Parent);
        }

		protected internal virtual ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories()
        {
            return new ApplicationBookingModuleHistories();
        }

		/// <summary>
		/// ApplicationBookingStore and ApplicationBookingStoreAlias each have their own full set of
		/// four creators, and neither set calls the other.
		/// </summary>
		protected internal virtual ApplicationBookingStore CreateApplicationBookingStore(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingStore(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingStores(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingStoreHistory(Parent);
        }

		protected internal virtual ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories()
        {
            return new ApplicationBookingStoreHistories();
        }

		protected internal virtual ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingStoreAlias(Parent, ReadOnly);
        }        

		/// <summary>
		/// The collection type name ApplicationBookingStoreAliass is used exactly as declared; the
		/// method name must match it for existing callers to compile.
		/// </summary>
		protected internal virtual ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingStoreAliass(Parent, ReadOnly);
        }

		protected internal virtual ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingStoreAliasHistory(Parent);
        }

		protected internal virtual ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories()
        {
            return new ApplicationBookingStoreAliasHistories();
        }

		/// <summary>
		/// ApplicationBookingType has only the item and collection creators, the third kind in this
		/// factory without History support.
		/// </summary>
		protected internal virtual ApplicationBookingType CreateApplicationBookingType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingType(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingTypes(Parent, ReadOnly);
        }

		/// <summary>
		/// The participation kinds that follow (plain, Change, Equity, Reserve) all follow the full
		/// four-creator layout, each with its own independent virtual methods.
		/// </summary>
		protected internal virtual ApplicationParticipation CreateApplicationParticipation(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipation(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationParticipations CreateApplicationParticipations(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipations(Parent, ReadOnly);
        }

		protected internal virtual ApplicationParticipationHistory CreateApplicationParticipationHistory(DataObjectBase Parent)
        {
            return new ApplicationParticipationHistory(Parent);
        }

		protected internal virtual ApplicationParticipationHistories CreateApplicationParticipationHistories()
        {
            return new ApplicationParticipationHistories();
        }

		protected internal virtual ApplicationParticipationChange CreateApplicationParticipationChange(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationChange(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationChanges(Parent, ReadOnly);
        }

		protected internal virtual ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(DataObjectBase Parent)
        {
            return new ApplicationParticipationChangeHistory(Parent);
        }

		protected internal virtual ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories()
        {
            return new ApplicationParticipationChangeHistories();
        }

		/// <summary>
		/// For example, CreateApplicationParticipationEquity(coll, false) returns a fresh
		/// ApplicationParticipationEquity built from coll and false.
		/// CreateApplicationParticipationEquitys(owner, false) builds its collection from the
		/// owning object instead.
		/// </summary>
		protected internal virtual ApplicationParticipationEquity CreateApplicationParticipationEquity(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationEquity(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationEquitys(Parent, ReadOnly);
        }

		protected internal virtual ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(DataObjectBase Parent)
        {
            return new ApplicationParticipationEquityHistory(Parent);
        }

		protected internal virtual ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories()
        {
            return new ApplicationParticipationEquityHistories();
        }

		protected internal virtual ApplicationParticipationReserve CreateApplicationParticipationReserve(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationReserve(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationReserves(Parent, ReadOnly);
        }

		protected internal virtual ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(DataObjectBase Parent)
        {
            return new ApplicationParticipationReserveHistory(Parent);
        }

		protected internal virtual ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories()
        {
            return new ApplicationParticipationReserveHistories();
        }

		/// <summary>
		/// An override must return ApplicationReport or a subclass of it, because the declared
		/// return type is fixed. A derived factory therefore cannot hand back an unrelated type.
		/// </summary>
		protected internal virtual ApplicationReport CreateApplicationReport(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ApplicationReport(Parent, ReadOnly);
        }        

		protected internal virtual ApplicationReports CreateApplicationReports(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationReports(Parent, ReadOnly);
        }

		protected internal virtual ApplicationReportHistory CreateApplicationReportHistory(DataObjectBase Parent)
        {
            return new ApplicationReportHistory(Parent);
        }

		protected internal virtual ApplicationReportHistories CreateApplicationReportHistories()
        {
            return new ApplicationReportHistories();
        }

		/// <summary>
		/// ProjectConsolidation sits in this factory with the application kinds despite its Project
		/// prefix. Code that wants to swap it must override it here, not in another factory.
		/// </summary>
		protected internal virtual ProjectConsolidation CreateProjectConsolidation(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectConsolidation(Parent, ReadOnly);
        }        

		protected internal virtual ProjectConsolidations CreateProjectConsolidations(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectConsolidations(Parent, ReadOnly);
        }

		protected internal virtual ProjectConsolidationHistory CreateProjectConsolidationHistory(DataObjectBase Parent)
        {
            return new ProjectConsolidationHistory(Parent);
        }

		/// <summary>
		/// Last creator of the class. Like the other Histories creators, it takes no arguments and
		/// returns a new, separate set on each call.
		/// </summary>
		protected internal virtual ProjectConsolidationHistories CreateProjectConsolidationHistories()
        {
            return new ProjectConsolidationHistories();
        }
    }
}
