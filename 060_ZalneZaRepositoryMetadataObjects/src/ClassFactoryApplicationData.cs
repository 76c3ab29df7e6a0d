/*
 * Creates the application-data metadata objects and their collections, one overridable method per
 * type, so a derived factory can hand out its own subtypes while callers keep asking the same
 * methods. No method reads or writes any field, so calls need no order and the factory keeps no
 * reference to what it returns. Collection methods pass the given DataObjectBase parent to the
 * collection's constructor, which ties the new collection to that owner, while plain objects are
 * built without one. Methods are grouped per type as object, collection, history entry and history
 * collection, with shorter groups where a type has no history.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// No member is static, so callers work through an instance; to replace a type, derive from
    /// this class and override only the matching Create method, and the rest keep their base
    /// behaviour.
    /// </summary>
    public class ClassFactoryApplicationData
    {

        /// <summary>
        /// With protected internal access, only code in this assembly or a derived class can
        /// construct the factory, so outside code gets an instance from there or by subclassing.
        /// </summary>
        protected internal ClassFactoryApplicationData()
        { }

        /// <summary>
        /// Returns a new account property on each call with no owner set; attaching it to a
        /// collection is left to the caller.
        /// </summary>
        protected internal virtual ApplicationAccountProperty CreateApplicationAccountProperty()
        {
            return new ApplicationAccountProperty();
        }

        /// <summary>
        /// The parent reaches the collection's constructor unchanged, and this method adds no
        /// check, so what happens with a null parent is decided by that constructor.
        /// </summary>
        protected internal virtual ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase parent)
        {
            return new ApplicationAccountPropertys(parent);
        }

        /// <summary>
        /// Unlike the collection method below it, this takes no parent, so a new log entry starts
        /// unattached.
        /// </summary>
        protected internal virtual ApplicationActivityLog CreateApplicationActivityLog()
        {
            return new ApplicationActivityLog();
        }

        /// <summary>
        /// Each call builds a separate collection, so two calls with the same parent give two
        /// distinct collections rather than a shared one.
        /// </summary>
        protected internal virtual ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase parent)
        {
            return new ApplicationActivityLogs(parent);
        }

        /// <summary>
        /// Overriding this in a derived factory changes which addin type every caller of this
        /// method receives, as long as the override returns an ApplicationAddin or a subtype.
        /// </summary>
        protected internal virtual ApplicationAddin CreateApplicationAddin()
        {
            return new ApplicationAddin();
        }

        /// <summary>
        /// The parent is passed on at construction, so the owner is fixed before any addin is added
        /// to the collection.
        /// </summary>
        protected internal virtual ApplicationAddins CreateApplicationAddins(DataObjectBase parent)
        {
            return new ApplicationAddins(parent);
        }

        /// <summary>
        /// Here the single history entry, not its collection, is given the parent, so a caller
        /// needs the owning object in hand before creating an entry.
        /// </summary>
        protected internal virtual ApplicationAddinHistory CreateApplicationAddinHistory(DataObjectBase parent)
        {
            return new ApplicationAddinHistory(parent);
        }

        /// <summary>
        /// The history collection is built without an owner argument, so any link to a parent is
        /// not made by this method.
        /// </summary>
        protected internal virtual ApplicationAddinHistories CreateApplicationAddinHistories()
        {
            return new ApplicationAddinHistories();
        }

        /// <summary>
        /// Same pattern as the other single objects: a new attachment with no parent on each call.
        /// </summary>
        protected internal virtual ApplicationAttachment CreateApplicationAttachment()
        {
            return new ApplicationAttachment();
        }

        /// <summary>
        /// Collections are the only place in the attachment group, apart from the history entry,
        /// where a parent is required.
        /// </summary>
        protected internal virtual ApplicationAttachments CreateApplicationAttachments(DataObjectBase parent)
        {
            return new ApplicationAttachments(parent);
        }

        /// <summary>
        /// Takes the owner like every history-entry method in this class, which keeps the entry
        /// tied to the object whose changes it records.
        /// </summary>
        protected internal virtual ApplicationAttachmentHistory CreateApplicationAttachmentHistory(DataObjectBase parent)
        {
            return new ApplicationAttachmentHistory(parent);
        }

        /// <summary>
        /// No parent is taken here, matching the other history-collection methods.
        /// </summary>
        protected internal virtual ApplicationAttachmentHistories CreateApplicationAttachmentHistories()
        {
            return new ApplicationAttachmentHistories();
        }

        /// <summary>
        /// Starts the booking groups; each of them follows the same four-step layout as the
        /// attachment group above.
        /// </summary>
        protected internal virtual ApplicationBookingAccounting CreateApplicationBookingAccounting()
        {
            return new ApplicationBookingAccounting();
        }

        /// <summary>
        /// The given parent becomes the owner of the new booking-accounting collection.
        /// </summary>
        protected internal virtual ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase parent)
        {
            return new ApplicationBookingAccountings(parent);
        }

        /// <summary>
        /// History entries take a parent; the matching plain object at the top of the group does
        /// not.
        /// </summary>
        protected internal virtual ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(DataObjectBase parent)
        {
            return new ApplicationBookingAccountingHistory(parent);
        }

        /// <summary>
        /// Returns an empty history collection with no owner given here.
        /// </summary>
        protected internal virtual ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories()
        {
            return new ApplicationBookingAccountingHistories();
        }

        protected internal virtual ApplicationBookingData CreateApplicationBookingData()
        {
            return new ApplicationBookingData();
        }

        /// <summary>
        /// Passes the parent through; the plural name follows the class-naming pattern of the other
        /// collections.
        /// </summary>
        protected internal virtual ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase parent)
        {
            return new ApplicationBookingDatas(parent);
        }

        /// <summary>
        /// A subclass overriding this alone still inherits the plain booking-data and collection
        /// methods from this class.
        /// </summary>
        protected internal virtual ApplicationBookingDataHistory CreateApplicationBookingDataHistory(DataObjectBase parent)
        {
            return new ApplicationBookingDataHistory(parent);
        }

        protected internal virtual ApplicationBookingDataHistories CreateApplicationBookingDataHistories()
        {
            return new ApplicationBookingDataHistories();
        }

        /// <summary>
        /// A new lock object on each call; nothing here records or reuses earlier locks.
        /// </summary>
        protected internal virtual ApplicationBookingLock CreateApplicationBookingLock()
        {
            return new ApplicationBookingLock();
        }

        /// <summary>
        /// The collection receives its owner at construction, like every collection method in this
        /// class.
        /// </summary>
        protected internal virtual ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase parent)
        {
            return new ApplicationBookingLocks(parent);
        }

        /// <summary>
        /// The history entry for a lock gets the parent directly from the caller.
        /// </summary>
        protected internal virtual ApplicationBookingLockHistory CreateApplicationBookingLockHistory(DataObjectBase parent)
        {
            return new ApplicationBookingLockHistory(parent);
        }

        protected internal virtual ApplicationBookingLockHistories CreateApplicationBookingLockHistories()
        {
            return new ApplicationBookingLockHistories();
        }

        /// <summary>
        /// Plain module object, built without an owner.
        /// </summary>
        protected internal virtual ApplicationBookingModule CreateApplicationBookingModule()
        {
            return new ApplicationBookingModule();
        }

        /// <summary>
        /// Owner-bound module collection; the parent is not checked or stored by the factory.
        /// </summary>
        protected internal virtual ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase parent)
        {
            return new ApplicationBookingModules(parent);
        }

        protected internal virtual ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(DataObjectBase parent)
        {
            return new ApplicationBookingModuleHistory(parent);
        }

        /// <summary>
        /// Ownerless history collection, as in the other groups.
        /// </summary>
        protected internal virtual ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories()
        {
            return new ApplicationBookingModuleHistories();
        }

        /// <summary>
        /// Returns a new booking store with default construction.
        /// </summary>
        protected internal virtual ApplicationBookingStore CreateApplicationBookingStore()
        {
            return new ApplicationBookingStore();
        }

        protected internal virtual ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase parent)
        {
            return new ApplicationBookingStores(parent);
        }

        /// <summary>
        /// As elsewhere, the history entry rather than the history collection receives the parent.
        /// </summary>
        protected internal virtual ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreHistory(parent);
        }

        protected internal virtual ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories()
        {
            return new ApplicationBookingStoreHistories();
        }

        /// <summary>
        /// Builds one alias object; the collection type keeps the ApplicationBookingStoreAliass
        /// name as declared.
        /// </summary>
        protected internal virtual ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias()
        {
            return new ApplicationBookingStoreAlias();
        }

        /// <summary>
        /// The alias collection is tied to the given parent when it is built.
        /// </summary>
        protected internal virtual ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase parent)
        {
            return new ApplicationBookingStoreAliass(parent);
        }

        protected internal virtual ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreAliasHistory(parent);
        }

        /// <summary>
        /// Returns an ownerless alias history collection.
        /// </summary>
        protected internal virtual ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories()
        {
            return new ApplicationBookingStoreAliasHistories();
        }

        /// <summary>
        /// The booking-type group has only object and collection methods, with no history pair.
        /// </summary>
        protected internal virtual ApplicationBookingType CreateApplicationBookingType()
        {
            return new ApplicationBookingType();
        }

        /// <summary>
        /// Owner-bound collection of booking types.
        /// </summary>
        protected internal virtual ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase parent)
        {
            return new ApplicationBookingTypes(parent);
        }

        /// <summary>
        /// Returns a new configuration value with no owner.
        /// </summary>
        protected internal virtual ApplicationConfigurationValue CreateApplicationConfigurationValue()
        {
            return new ApplicationConfigurationValue();
        }

        /// <summary>
        /// The parent passed here owns the configuration-value collection from construction on.
        /// </summary>
        protected internal virtual ApplicationConfigurationValues CreateApplicationConfigurationValues(DataObjectBase parent)
        {
            return new ApplicationConfigurationValues(parent);
        }

        /// <summary>
        /// History entry for a configuration value, created with its parent.
        /// </summary>
        protected internal virtual ApplicationConfigurationValueHistory CreateApplicationConfigurationValueHistory(DataObjectBase parent)
        {
            return new ApplicationConfigurationValueHistory(parent);
        }

        protected internal virtual ApplicationConfigurationValueHistories CreateApplicationConfigurationValueHistories()
        {
            return new ApplicationConfigurationValueHistories();
        }

        /// <summary>
        /// The participation groups that follow repeat the same four-method layout for
        /// participation, equity, change and reserve.
        /// </summary>
        protected internal virtual ApplicationParticipation CreateApplicationParticipation()
        {
            return new ApplicationParticipation();
        }

        /// <summary>
        /// The given parent becomes the owner of the new participation collection.
        /// </summary>
        protected internal virtual ApplicationParticipations CreateApplicationParticipations(DataObjectBase parent)
        {
            return new ApplicationParticipations(parent);
        }

        protected internal virtual ApplicationParticipationHistory CreateApplicationParticipationHistory(DataObjectBase parent)
        {
            return new ApplicationParticipationHistory(parent);
        }

        protected internal virtual ApplicationParticipationHistories CreateApplicationParticipationHistories()
        {
            return new ApplicationParticipationHistories();
        }

        /// <summary>
        /// Plain equity object, created without a parent.
        /// </summary>
        protected internal virtual ApplicationParticipationEquity CreateApplicationParticipationEquity()
        {
            return new ApplicationParticipationEquity();
        }

        /// <summary>
        /// The collection type name ApplicationParticipationEquitys is used as declared.
        /// </summary>
        protected internal virtual ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase parent)
        {
            return new ApplicationParticipationEquitys(parent);
        }

        protected internal virtual ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(DataObjectBase parent)
        {
            return new ApplicationParticipationEquityHistory(parent);
        }

        protected internal virtual ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories()
        {
            return new ApplicationParticipationEquityHistories();
        }

        /// <summary>
        /// Returns a new participation change with no owner.
        /// </summary>
        protected internal virtual ApplicationParticipationChange CreateApplicationParticipationChange()
        {
            return new ApplicationParticipationChange();
        }

        protected internal virtual ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase parent)
        {
            return new ApplicationParticipationChanges(parent);
        }

        /// <summary>
        /// The change history entry takes its parent at construction.
        /// </summary>
        protected internal virtual ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(DataObjectBase parent)
        {
            return new ApplicationParticipationChangeHistory(parent);
        }

        protected internal virtual ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories()
        {
            return new ApplicationParticipationChangeHistories();
        }

        /// <summary>
        /// Plain reserve object with no owner.
        /// </summary>
        protected internal virtual ApplicationParticipationReserve CreateApplicationParticipationReserve()
        {
            return new ApplicationParticipationReserve();
        }

        protected internal virtual ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase parent)
        {
            return new ApplicationParticipationReserves(parent);
        }

        /// <summary>
        /// Reserve history entries are bound to the given parent.
        /// </summary>
        protected internal virtual ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(DataObjectBase parent)
        {
            return new ApplicationParticipationReserveHistory(parent);
        }

        protected internal virtual ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories()
        {
            return new ApplicationParticipationReserveHistories();
        }

        /// <summary>
        /// A new process object on each call.
        /// </summary>
        protected internal virtual ApplicationProcess CreateApplicationProcess()
        {
            return new ApplicationProcess();
        }

        /// <summary>
        /// The collection type name ApplicationProcesss is used as declared; the parent goes to its
        /// constructor.
        /// </summary>
        protected internal virtual ApplicationProcesss CreateApplicationProcesss(DataObjectBase parent)
        {
            return new ApplicationProcesss(parent);
        }

        protected internal virtual ApplicationProcessHistory CreateApplicationProcessHistory(DataObjectBase parent)
        {
            return new ApplicationProcessHistory(parent);
        }

        protected internal virtual ApplicationProcessHistories CreateApplicationProcessHistories()
        {
            return new ApplicationProcessHistories();
        }

        /// <summary>
        /// Plain report object with no owner.
        /// </summary>
        protected internal virtual ApplicationReport CreateApplicationReport()
        {
            return new ApplicationReport();
        }

        protected internal virtual ApplicationReports CreateApplicationReports(DataObjectBase parent)
        {
            return new ApplicationReports(parent);
        }

        /// <summary>
        /// Report history entries take the owning object as their parent.
        /// </summary>
        protected internal virtual ApplicationReportHistory CreateApplicationReportHistory(DataObjectBase parent)
        {
            return new ApplicationReportHistory(parent);
        }

        protected internal virtual ApplicationReportHistories CreateApplicationReportHistories()
        {
            return new ApplicationReportHistories();
        }

        /// <summary>
        /// The last group builds project consolidation objects with the same layout as the
        /// application groups.
        /// </summary>
        protected internal virtual ProjectConsolidation CreateProjectConsolidation()
        {
            return new ProjectConsolidation();
        }

        protected internal virtual ProjectConsolidations CreateProjectConsolidations(DataObjectBase parent)
        {
            return new ProjectConsolidations(parent);
        }

        /// <summary>
        /// The consolidation history entry receives the parent, while its collection below does
        /// not.
        /// </summary>
        protected internal virtual ProjectConsolidationHistory CreateProjectConsolidationHistory(DataObjectBase parent)
        {
            return new ProjectConsolidationHistory(parent);
        }

        protected internal virtual ProjectConsolidationHistories CreateProjectConsolidationHistories()
        {
            return new ProjectConsolidationHistories();
        }

    }

}
