namespace AlnoLix.Tree
{
    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Factory object to create classes in the tree. It can be overridden by
    /// inheriting from this class and override the corresponding factory methods.
    /// </summary>
    public class ClassFactoryApplicationData
    {
        /// <summary>
        /// Initializes a new instance of the ClassFactoryApplicationData class.
        /// </summary>
        protected internal ClassFactoryApplicationData()            
        {
            //Nothing to do!
        }

        /// <summary>
        /// Create the  ApplicationAccountProperty object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAccountProperty CreateApplicationAccountProperty(DataCollectionBase<ApplicationAccountProperty> Parent, bool ReadOnly)
        {
            // Each factory method only news up the requested type; a subclass can override any one
            // of them to hand back a derived type, and every caller that goes through the factory
            // then gets that type.
            return new ApplicationAccountProperty(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationAccountPropertys object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase Parent, bool ReadOnly)
        {
            // Collections take a DataObjectBase parent, while single members take the typed
            // collection that holds them; keep this split when adding a new pair.
            return new ApplicationAccountPropertys(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationActivityLog object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationActivityLog CreateApplicationActivityLog(DataCollectionBase<ApplicationActivityLog> Parent, bool ReadOnly)
        {
            return new ApplicationActivityLog(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationActivityLogs object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationActivityLogs(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationAttachment object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAttachment CreateApplicationAttachment(DataCollectionBase<ApplicationAttachment> Parent, bool ReadOnly)
        {
            return new ApplicationAttachment(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationAttachments object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAttachments CreateApplicationAttachments(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationAttachments(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationAttachmentHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAttachmentHistory CreateApplicationAttachmentHistory(DataObjectBase Parent)
        {
            // History objects take only a parent and no ReadOnly flag, because history records are
            // never edited.
            return new ApplicationAttachmentHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationAttachmentHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationAttachmentHistories CreateApplicationAttachmentHistories()
        {
            // History collections are built without a parent here; the collection itself passes
            // its Root and Parent when it creates each history member.
            return new ApplicationAttachmentHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingAccounting object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingAccounting CreateApplicationBookingAccounting(DataCollectionBase<ApplicationBookingAccounting> Parent, bool ReadOnly)
        {
            // Same pattern as the other member creators: the ReadOnly flag is handed straight to
            // the constructor and is not checked here.
            return new ApplicationBookingAccounting(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingAccountings object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingAccountings(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingAccountingHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(DataObjectBase Parent)
        {
            // History object for ApplicationBookingAccounting; the parent is the live object whose
            // changes it tracks.
            return new ApplicationBookingAccountingHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingAccountingHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories()
        {
            return new ApplicationBookingAccountingHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingData object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingData CreateApplicationBookingData(DataCollectionBase<ApplicationBookingData> Parent, bool ReadOnly)
        {
            return new ApplicationBookingData(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingDatas object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingDatas(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingDataHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingDataHistory CreateApplicationBookingDataHistory(DataObjectBase Parent)
        {
            // History object for ApplicationBookingData, built the same way as the other history
            // creators.
            return new ApplicationBookingDataHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingDataHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingDataHistories CreateApplicationBookingDataHistories()
        {
            return new ApplicationBookingDataHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingLock object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingLock CreateApplicationBookingLock(DataCollectionBase<ApplicationBookingLock> Parent, bool ReadOnly)
        {
            return new ApplicationBookingLock(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingLocks object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingLocks(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingLockHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingLockHistory CreateApplicationBookingLockHistory(DataObjectBase Parent)
        {
            // History object for ApplicationBookingLock; ApplicationBookingLockHistories reaches
            // it through the factory on the root.
            return new ApplicationBookingLockHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingLockHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingLockHistories CreateApplicationBookingLockHistories()
        {
            return new ApplicationBookingLockHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingModule object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingModule CreateApplicationBookingModule(DataCollectionBase<ApplicationBookingModule> Parent, bool ReadOnly)
        {
            return new ApplicationBookingModule(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingModules object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingModules(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingModuleHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(DataObjectBase Parent)
        {
            // History object for ApplicationBookingModule, with no ReadOnly flag like the other
            // history creators.
            return new ApplicationBookingModuleHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingModuleHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories()
        {
            return new ApplicationBookingModuleHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingStore object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStore CreateApplicationBookingStore(DataCollectionBase<ApplicationBookingStore> Parent, bool ReadOnly)
        {
            return new ApplicationBookingStore(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingStores object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationBookingStores(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(DataObjectBase Parent)
        {
            // History object for ApplicationBookingStore, built the same way as the other history
            // creators.
            return new ApplicationBookingStoreHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories()
        {
            return new ApplicationBookingStoreHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreAlias object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(DataCollectionBase<ApplicationBookingStoreAlias> Parent, bool ReadOnly)
        {
            // The type name ends in "Alias" and the collection name adds one "s", so the
            // collection type really is spelled ApplicationBookingStoreAliass.
            return new ApplicationBookingStoreAlias(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreAliass object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase Parent, bool ReadOnly)
        {
            // The collection name is the member type name plus "s", kept as it stands even where
            // the result is spelled oddly.
            return new ApplicationBookingStoreAliass(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreAliasHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(DataObjectBase Parent)
        {
            return new ApplicationBookingStoreAliasHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationBookingStoreAliasHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories()
        {
            return new ApplicationBookingStoreAliasHistories();
        }
        /// <summary>
        /// Create the  ApplicationBookingType object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingType CreateApplicationBookingType(DataCollectionBase<ApplicationBookingType> Parent, bool ReadOnly)
        {
            // An override of this method decides which ApplicationBookingType class the
            // ApplicationBookingTypes collection holds.
            return new ApplicationBookingType(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationBookingTypes object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            // ApplicationBookingTypes has no history creator in this factory, unlike most of the
            // other types here.
            return new ApplicationBookingTypes(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipation object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipation CreateApplicationParticipation(DataCollectionBase<ApplicationParticipation> Parent, bool ReadOnly)
        {
            return new ApplicationParticipation(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipations object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipations CreateApplicationParticipations(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipations(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationHistory CreateApplicationParticipationHistory(DataObjectBase Parent)
        {
            // History object for ApplicationParticipation, built the same way as the other history
            // creators.
            return new ApplicationParticipationHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationParticipationHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationHistories CreateApplicationParticipationHistories()
        {
            return new ApplicationParticipationHistories();
        }
        /// <summary>
        /// Create the  ApplicationParticipationChange object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationChange CreateApplicationParticipationChange(DataCollectionBase<ApplicationParticipationChange> Parent, bool ReadOnly)
        {
            return new ApplicationParticipationChange(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationChanges object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationChanges(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationChangeHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(DataObjectBase Parent)
        {
            // History object for ApplicationParticipationChange, built the same way as the other
            // history creators.
            return new ApplicationParticipationChangeHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationParticipationChangeHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories()
        {
            return new ApplicationParticipationChangeHistories();
        }
        /// <summary>
        /// Create the  ApplicationParticipationEquity object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationEquity CreateApplicationParticipationEquity(DataCollectionBase<ApplicationParticipationEquity> Parent, bool ReadOnly)
        {
            return new ApplicationParticipationEquity(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationEquitys object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationEquitys(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationEquityHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(DataObjectBase Parent)
        {
            // History object for ApplicationParticipationEquity, built the same way as the other
            // history creators.
            return new ApplicationParticipationEquityHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationParticipationEquityHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories()
        {
            return new ApplicationParticipationEquityHistories();
        }
        /// <summary>
        /// Create the  ApplicationParticipationReserve object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationReserve CreateApplicationParticipationReserve(DataCollectionBase<ApplicationParticipationReserve> Parent, bool ReadOnly)
        {
            return new ApplicationParticipationReserve(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationReserves object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationParticipationReserves(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationParticipationReserveHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(DataObjectBase Parent)
        {
            // History object for ApplicationParticipationReserve, built the same way as the other
            // history creators.
            return new ApplicationParticipationReserveHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationParticipationReserveHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories()
        {
            return new ApplicationParticipationReserveHistories();
        }
        /// <summary>
        /// Create the  ApplicationProcess object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationProcess CreateApplicationProcess(DataCollectionBase<ApplicationProcess> Parent, bool ReadOnly)
        {
            return new ApplicationProcess(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationProcesss object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationProcesss CreateApplicationProcesss(DataObjectBase Parent, bool ReadOnly)
        {
            // The type name is the member name plus "s", so it ends in "sss".
            return new ApplicationProcesss(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationProcessHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationProcessHistory CreateApplicationProcessHistory(DataObjectBase Parent)
        {
            // History object for ApplicationProcess, built the same way as the other history
            // creators.
            return new ApplicationProcessHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationProcessHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationProcessHistories CreateApplicationProcessHistories()
        {
            return new ApplicationProcessHistories();
        }
        /// <summary>
        /// Create the  ApplicationReport object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationReport CreateApplicationReport(DataCollectionBase<ApplicationReport> Parent, bool ReadOnly)
        {
            return new ApplicationReport(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationReports object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationReports CreateApplicationReports(DataObjectBase Parent, bool ReadOnly)
        {
            return new ApplicationReports(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ApplicationReportHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationReportHistory CreateApplicationReportHistory(DataObjectBase Parent)
        {
            // History object for ApplicationReport, built the same way as the other history
            // creators.
            return new ApplicationReportHistory(Parent);
        }
        /// <summary>
        /// Create the  ApplicationReportHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ApplicationReportHistories CreateApplicationReportHistories()
        {
            return new ApplicationReportHistories();
        }
        /// <summary>
        /// Create the  ProjectConsolidation object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ProjectConsolidation CreateProjectConsolidation(DataCollectionBase<ProjectConsolidation> Parent, bool ReadOnly)
        {
            // ProjectConsolidation uses the same four-method pattern even though its name has no
            // Application prefix.
            return new ProjectConsolidation(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ProjectConsolidations object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <param name="ReadOnly">True if the instance must be readonly</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ProjectConsolidations CreateProjectConsolidations(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectConsolidations(Parent, ReadOnly);
        }
        /// <summary>
        /// Create the  ProjectConsolidationHistory object instance
        /// </summary>
        /// <param name="Parent">Parent containing this object</param>
        /// <returns>An instance of the object</returns>
        protected internal virtual ProjectConsolidationHistory CreateProjectConsolidationHistory(DataObjectBase Parent)
        {
            // History object for ProjectConsolidation, built the same way as the other history
            // creators.
            return new ProjectConsolidationHistory(Parent);
        }
        /// <summary>
        /// Create the  ProjectConsolidationHistories object instance
        /// </summary>
        /// <returns>An instance of the object</returns>
        protected internal virtual ProjectConsolidationHistories CreateProjectConsolidationHistories()
        {
            return new ProjectConsolidationHistories();
        }
    }
}
