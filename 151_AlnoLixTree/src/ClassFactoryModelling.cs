/*
 * Builds every modelling object type the tree uses, one type per method, by calling that type's
 * constructor and passing the method's arguments through unchanged. Item kinds take the collection
 * that will hold them plus a read-only flag, and collection kinds take the owning data object plus
 * the flag. History kinds take only an owning data object, and history-list kinds take nothing.
 * Each method is virtual, so a subclass can override single methods to hand back derived types to
 * code that creates objects through the factory. The class has no fields, so calls may come in any
 * order and each call returns a new instance.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// Contructor functions for objects
    /// </summary>
    public class ClassFactoryModelling
    {
        #region Factory methods

        /// <summary>
        /// The constructor is protected internal. Code in this assembly may create the factory
        /// directly, while code in other assemblies can reach it only through a subclass, which is
        /// also how overridden Create methods are put in place. It sets up nothing, since the class
        /// holds no state.
        /// </summary>
        protected internal ClassFactoryModelling() { }

        /// <summary>
        /// Every item method follows this shape: Parent is typed DataCollectionBase, so an item is
        /// built against the collection that will hold it, and ReadOnly is forwarded as given. For
        /// example, CreateModel(coll, true) returns new Model(coll, true). Nothing is checked here,
        /// so a null Parent reaches the Model constructor unchanged.
        /// </summary>
        protected internal virtual Model CreateModel(DataCollectionBase Parent, bool ReadOnly) { return new Model(Parent, ReadOnly); }
        /// <summary>
        /// A collection method differs from an item method in its parent type: Models is created
        /// under a DataObjectBase, the object that owns it, not under another collection. The
        /// factory does not tie the flag given to a collection to the flag given to its items; each
        /// call carries its own value.
        /// </summary>
        protected internal virtual Models CreateModels(DataObjectBase Parent, bool ReadOnly) { return new Models(Parent, ReadOnly); }
        /// <summary>
        /// History methods take only the owning DataObjectBase and no read-only flag. Any read-only
        /// choice for a history object is therefore not made through this factory.
        /// </summary>
        protected internal virtual ModelHistory CreateModelHistory(DataObjectBase Parent) { return new ModelHistory(Parent); }
        /// <summary>
        /// The histories list is built with no arguments at all, so this call gives it no parent.
        /// If it needs one, that link must come from somewhere other than this method.
        /// </summary>
        protected internal virtual ModelHistories CreateModelHistories() { return new ModelHistories(); }
        /// <summary>
        /// Overriding one method such as this changes only how ModelApplicationView items are made.
        /// The matching collection, history and histories methods keep their base behaviour unless
        /// they are overridden as well.
        /// </summary>
        protected internal virtual ModelApplicationView CreateModelApplicationView(DataCollectionBase Parent, bool ReadOnly) { return new ModelApplicationView(Parent, ReadOnly); }
        protected internal virtual ModelApplicationViews CreateModelApplicationViews(DataObjectBase Parent, bool ReadOnly) { return new ModelApplicationViews(Parent, ReadOnly); }
        protected internal virtual ModelApplicationViewHistory CreateModelApplicationViewHistory(DataObjectBase Parent) { return new ModelApplicationViewHistory(Parent); }
        protected internal virtual ModelApplicationViewHistories CreateModelApplicationViewHistories() { return new ModelApplicationViewHistories(); }
        /// <summary>
        /// An override must still return a ModelAttribute. A subclass can return a type derived
        /// from ModelAttribute, and callers written against ModelAttribute keep working with it.
        /// </summary>
        protected internal virtual ModelAttribute CreateModelAttribute(DataCollectionBase Parent, bool ReadOnly) { return new ModelAttribute(Parent, ReadOnly); }
        protected internal virtual ModelAttributes CreateModelAttributes(DataObjectBase Parent, bool ReadOnly) { return new ModelAttributes(Parent, ReadOnly); }
        protected internal virtual ModelAttributeHistory CreateModelAttributeHistory(DataObjectBase Parent) { return new ModelAttributeHistory(Parent); }
        protected internal virtual ModelAttributeHistories CreateModelAttributeHistories() { return new ModelAttributeHistories(); }
        /// <summary>
        /// Each call yields a distinct object. Calling this twice with the same Parent and ReadOnly
        /// gives two separate ModelAttributeTable instances, and the factory keeps no reference to
        /// either, so nothing is cached or reused.
        /// </summary>
        protected internal virtual ModelAttributeTable CreateModelAttributeTable(DataCollectionBase Parent, bool ReadOnly) { return new ModelAttributeTable(Parent, ReadOnly); }
        protected internal virtual ModelAttributeTables CreateModelAttributeTables(DataObjectBase Parent, bool ReadOnly) { return new ModelAttributeTables(Parent, ReadOnly); }
        protected internal virtual ModelAttributeTableHistory CreateModelAttributeTableHistory(DataObjectBase Parent) { return new ModelAttributeTableHistory(Parent); }
        protected internal virtual ModelAttributeTableHistories CreateModelAttributeTableHistories() { return new ModelAttributeTableHistories(); }
        /// <summary>
        /// Item and collection methods take Parent first and ReadOnly second, and they pass the two
        /// to the constructor in that same order. An override that swaps or drops them changes what
        /// the constructed object receives.
        /// </summary>
        protected internal virtual ModelAttributeTableMap CreateModelAttributeTableMap(DataCollectionBase Parent, bool ReadOnly) { return new ModelAttributeTableMap(Parent, ReadOnly); }
        protected internal virtual ModelAttributeTableMaps CreateModelAttributeTableMaps(DataObjectBase Parent, bool ReadOnly) { return new ModelAttributeTableMaps(Parent, ReadOnly); }
        protected internal virtual ModelAttributeTableMapHistory CreateModelAttributeTableMapHistory(DataObjectBase Parent) { return new ModelAttributeTableMapHistory(Parent); }
        protected internal virtual ModelAttributeTableMapHistories CreateModelAttributeTableMapHistories() { return new ModelAttributeTableMapHistories(); }
        /// <summary>
        /// The cube kinds follow: ModelCube, ModelCubeDimension, ModelCubeRule and ModelCubeStep,
        /// each with item, collection, history and histories methods. The factory does not link a
        /// cube to any of these objects; it only builds each one when asked.
        /// </summary>
        protected internal virtual ModelCube CreateModelCube(DataCollectionBase Parent, bool ReadOnly) { return new ModelCube(Parent, ReadOnly); }
        protected internal virtual ModelCubes CreateModelCubes(DataObjectBase Parent, bool ReadOnly) { return new ModelCubes(Parent, ReadOnly); }
        protected internal virtual ModelCubeHistory CreateModelCubeHistory(DataObjectBase Parent) { return new ModelCubeHistory(Parent); }
        protected internal virtual ModelCubeHistories CreateModelCubeHistories() { return new ModelCubeHistories(); }
        /// <summary>
        /// Because each method is virtual rather than abstract, it has a working default. A
        /// subclass overrides only the kinds it wants to change, and one that leaves this method
        /// alone still gets a plain ModelCubeDimension.
        /// </summary>
        protected internal virtual ModelCubeDimension CreateModelCubeDimension(DataCollectionBase Parent, bool ReadOnly) { return new ModelCubeDimension(Parent, ReadOnly); }
        protected internal virtual ModelCubeDimensions CreateModelCubeDimensions(DataObjectBase Parent, bool ReadOnly) { return new ModelCubeDimensions(Parent, ReadOnly); }
        protected internal virtual ModelCubeDimensionHistory CreateModelCubeDimensionHistory(DataObjectBase Parent) { return new ModelCubeDimensionHistory(Parent); }
        protected internal virtual ModelCubeDimensionHistories CreateModelCubeDimensionHistories() { return new ModelCubeDimensionHistories(); }
        /// <summary>
        /// The return type is fixed at ModelCubeRule, and no parameter selects a type. The concrete
        /// type produced depends only on which factory class, base or subclass, handles the call.
        /// </summary>
        protected internal virtual ModelCubeRule CreateModelCubeRule(DataCollectionBase Parent, bool ReadOnly) { return new ModelCubeRule(Parent, ReadOnly); }
        protected internal virtual ModelCubeRules CreateModelCubeRules(DataObjectBase Parent, bool ReadOnly) { return new ModelCubeRules(Parent, ReadOnly); }
        protected internal virtual ModelCubeRuleHistory CreateModelCubeRuleHistory(DataObjectBase Parent) { return new ModelCubeRuleHistory(Parent); }
        protected internal virtual ModelCubeRuleHistories CreateModelCubeRuleHistories() { return new ModelCubeRuleHistories(); }
        /// <summary>
        /// Since these methods are protected internal, code outside this assembly can call them
        /// only from within a subclass of this factory. Code inside the assembly can call them on
        /// any instance.
        /// </summary>
        protected internal virtual ModelCubeStep CreateModelCubeStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelCubeStep(Parent, ReadOnly); }
        protected internal virtual ModelCubeSteps CreateModelCubeSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelCubeSteps(Parent, ReadOnly); }
        protected internal virtual ModelCubeStepHistory CreateModelCubeStepHistory(DataObjectBase Parent) { return new ModelCubeStepHistory(Parent); }
        protected internal virtual ModelCubeStepHistories CreateModelCubeStepHistories() { return new ModelCubeStepHistories(); }
        /// <summary>
        /// Construction failures are not caught here. If the ModelDimension constructor throws, the
        /// exception passes straight out of this method to the caller and nothing is returned.
        /// </summary>
        protected internal virtual ModelDimension CreateModelDimension(DataCollectionBase Parent, bool ReadOnly) { return new ModelDimension(Parent, ReadOnly); }
        protected internal virtual ModelDimensions CreateModelDimensions(DataObjectBase Parent, bool ReadOnly) { return new ModelDimensions(Parent, ReadOnly); }
        protected internal virtual ModelDimensionHistory CreateModelDimensionHistory(DataObjectBase Parent) { return new ModelDimensionHistory(Parent); }
        protected internal virtual ModelDimensionHistories CreateModelDimensionHistories() { return new ModelDimensionHistories(); }
        /// <summary>
        /// ModelDimensionAttributeTable is a type of its own with its own four methods, separate
        /// from the ModelAttributeTable methods above. Overriding one set leaves the other as it
        /// was.
        /// </summary>
        protected internal virtual ModelDimensionAttributeTable CreateModelDimensionAttributeTable(DataCollectionBase Parent, bool ReadOnly) { return new ModelDimensionAttributeTable(Parent, ReadOnly); }
        protected internal virtual ModelDimensionAttributeTables CreateModelDimensionAttributeTables(DataObjectBase Parent, bool ReadOnly) { return new ModelDimensionAttributeTables(Parent, ReadOnly); }
        protected internal virtual ModelDimensionAttributeTableHistory CreateModelDimensionAttributeTableHistory(DataObjectBase Parent) { return new ModelDimensionAttributeTableHistory(Parent); }
        protected internal virtual ModelDimensionAttributeTableHistories CreateModelDimensionAttributeTableHistories() { return new ModelDimensionAttributeTableHistories(); }
        /// <summary>
        /// Parent is typed only as DataCollectionBase, so at compile time any collection deriving
        /// from it is accepted. This method does not check that the collection is of the matching
        /// kind.
        /// </summary>
        protected internal virtual ModelDimensionAttributeTableStep CreateModelDimensionAttributeTableStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelDimensionAttributeTableStep(Parent, ReadOnly); }
        protected internal virtual ModelDimensionAttributeTableSteps CreateModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelDimensionAttributeTableSteps(Parent, ReadOnly); }
        protected internal virtual ModelDimensionAttributeTableStepHistory CreateModelDimensionAttributeTableStepHistory(DataObjectBase Parent) { return new ModelDimensionAttributeTableStepHistory(Parent); }
        protected internal virtual ModelDimensionAttributeTableStepHistories CreateModelDimensionAttributeTableStepHistories() { return new ModelDimensionAttributeTableStepHistories(); }
        /// <summary>
        /// Six step kinds appear in this factory: cube, dimension, dimension attribute table,
        /// documentation Excel, set and subcube. Each has its own four methods, so steps of
        /// different kinds are distinct types, and one cannot be obtained through another's method.
        /// </summary>
        protected internal virtual ModelDimensionStep CreateModelDimensionStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelDimensionStep(Parent, ReadOnly); }
        protected internal virtual ModelDimensionSteps CreateModelDimensionSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelDimensionSteps(Parent, ReadOnly); }
        protected internal virtual ModelDimensionStepHistory CreateModelDimensionStepHistory(DataObjectBase Parent) { return new ModelDimensionStepHistory(Parent); }
        protected internal virtual ModelDimensionStepHistories CreateModelDimensionStepHistories() { return new ModelDimensionStepHistories(); }
        /// <summary>
        /// Dimension types break the four-method pattern. Only the item and collection methods
        /// exist, with no history or histories method, so this factory offers no way to get a
        /// history object for them.
        /// </summary>
        protected internal virtual ModelDimensionType CreateModelDimensionType(DataCollectionBase Parent, bool ReadOnly) { return new ModelDimensionType(Parent, ReadOnly); }
        protected internal virtual ModelDimensionTypes CreateModelDimensionTypes(DataObjectBase Parent, bool ReadOnly) { return new ModelDimensionTypes(Parent, ReadOnly); }
        /// <summary>
        /// Documentation comes in two separate kinds here, Excel and Word, each with its own
        /// methods. Only the Excel kind also has a step kind.
        /// </summary>
        protected internal virtual ModelDocumentationExcel CreateModelDocumentationExcel(DataCollectionBase Parent, bool ReadOnly) { return new ModelDocumentationExcel(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationExcels CreateModelDocumentationExcels(DataObjectBase Parent, bool ReadOnly) { return new ModelDocumentationExcels(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationExcelHistory CreateModelDocumentationExcelHistory(DataObjectBase Parent) { return new ModelDocumentationExcelHistory(Parent); }
        protected internal virtual ModelDocumentationExcelHistories CreateModelDocumentationExcelHistories() { return new ModelDocumentationExcelHistories(); }
        protected internal virtual ModelDocumentationExcelStep CreateModelDocumentationExcelStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelDocumentationExcelStep(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationExcelSteps CreateModelDocumentationExcelSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelDocumentationExcelSteps(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationExcelStepHistory CreateModelDocumentationExcelStepHistory(DataObjectBase Parent) { return new ModelDocumentationExcelStepHistory(Parent); }
        protected internal virtual ModelDocumentationExcelStepHistories CreateModelDocumentationExcelStepHistories() { return new ModelDocumentationExcelStepHistories(); }
        /// <summary>
        /// Overriding CreateModelDocumentationWord has no effect on CreateModelDocumentationExcel.
        /// The two share no code here; each calls only its own constructor.
        /// </summary>
        protected internal virtual ModelDocumentationWord CreateModelDocumentationWord(DataCollectionBase Parent, bool ReadOnly) { return new ModelDocumentationWord(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationWords CreateModelDocumentationWords(DataObjectBase Parent, bool ReadOnly) { return new ModelDocumentationWords(Parent, ReadOnly); }
        protected internal virtual ModelDocumentationWordHistory CreateModelDocumentationWordHistory(DataObjectBase Parent) { return new ModelDocumentationWordHistory(Parent); }
        protected internal virtual ModelDocumentationWordHistories CreateModelDocumentationWordHistories() { return new ModelDocumentationWordHistories(); }
        /// <summary>
        /// Worked case: CreateModelFields(owner, false) returns new ModelFields(owner, false), and
        /// CreateModelField(fields, false) then returns new ModelField(fields, false). Nothing in
        /// these methods adds the field to the collection; that is left to the ModelField
        /// constructor or to the caller.
        /// </summary>
        protected internal virtual ModelField CreateModelField(DataCollectionBase Parent, bool ReadOnly) { return new ModelField(Parent, ReadOnly); }
        protected internal virtual ModelFields CreateModelFields(DataObjectBase Parent, bool ReadOnly) { return new ModelFields(Parent, ReadOnly); }
        protected internal virtual ModelFieldHistory CreateModelFieldHistory(DataObjectBase Parent) { return new ModelFieldHistory(Parent); }
        protected internal virtual ModelFieldHistories CreateModelFieldHistories() { return new ModelFieldHistories(); }
        /// <summary>
        /// ReadOnly is not validated or altered. Both true and false go straight to the
        /// constructor, so what the flag means is decided entirely by the constructed type.
        /// </summary>
        protected internal virtual ModelImportExport CreateModelImportExport(DataCollectionBase Parent, bool ReadOnly) { return new ModelImportExport(Parent, ReadOnly); }
        protected internal virtual ModelImportExports CreateModelImportExports(DataObjectBase Parent, bool ReadOnly) { return new ModelImportExports(Parent, ReadOnly); }
        protected internal virtual ModelImportExportHistory CreateModelImportExportHistory(DataObjectBase Parent) { return new ModelImportExportHistory(Parent); }
        protected internal virtual ModelImportExportHistories CreateModelImportExportHistories() { return new ModelImportExportHistories(); }
        /// <summary>
        /// The column item takes a DataCollectionBase, whereas its history method takes a
        /// DataObjectBase. A caller therefore supplies different kinds of parent to the two
        /// methods.
        /// </summary>
        protected internal virtual ModelImportExportColumn CreateModelImportExportColumn(DataCollectionBase Parent, bool ReadOnly) { return new ModelImportExportColumn(Parent, ReadOnly); }
        protected internal virtual ModelImportExportColumns CreateModelImportExportColumns(DataObjectBase Parent, bool ReadOnly) { return new ModelImportExportColumns(Parent, ReadOnly); }
        protected internal virtual ModelImportExportColumnHistory CreateModelImportExportColumnHistory(DataObjectBase Parent) { return new ModelImportExportColumnHistory(Parent); }
        protected internal virtual ModelImportExportColumnHistories CreateModelImportExportColumnHistories() { return new ModelImportExportColumnHistories(); }
        /// <summary>
        /// Three member kinds are built here: the member itself, its attribute values and its
        /// relations, each with its own four methods. Code that creates attribute values calls a
        /// different method from code that creates members.
        /// </summary>
        protected internal virtual ModelMember CreateModelMember(DataCollectionBase Parent, bool ReadOnly) { return new ModelMember(Parent, ReadOnly); }
        protected internal virtual ModelMembers CreateModelMembers(DataObjectBase Parent, bool ReadOnly) { return new ModelMembers(Parent, ReadOnly); }
        protected internal virtual ModelMemberHistory CreateModelMemberHistory(DataObjectBase Parent) { return new ModelMemberHistory(Parent); }
        protected internal virtual ModelMemberHistories CreateModelMemberHistories() { return new ModelMemberHistories(); }
        protected internal virtual ModelMemberAttributeValue CreateModelMemberAttributeValue(DataCollectionBase Parent, bool ReadOnly) { return new ModelMemberAttributeValue(Parent, ReadOnly); }
        protected internal virtual ModelMemberAttributeValues CreateModelMemberAttributeValues(DataObjectBase Parent, bool ReadOnly) { return new ModelMemberAttributeValues(Parent, ReadOnly); }
        protected internal virtual ModelMemberAttributeValueHistory CreateModelMemberAttributeValueHistory(DataObjectBase Parent) { return new ModelMemberAttributeValueHistory(Parent); }
        protected internal virtual ModelMemberAttributeValueHistories CreateModelMemberAttributeValueHistories() { return new ModelMemberAttributeValueHistories(); }
        /// <summary>
        /// Because each kind sits behind its own method, a subclass can intercept the creation of
        /// relations alone, for instance to record each one made, without touching how members are
        /// created.
        /// </summary>
        protected internal virtual ModelMemberRelation CreateModelMemberRelation(DataCollectionBase Parent, bool ReadOnly) { return new ModelMemberRelation(Parent, ReadOnly); }
        protected internal virtual ModelMemberRelations CreateModelMemberRelations(DataObjectBase Parent, bool ReadOnly) { return new ModelMemberRelations(Parent, ReadOnly); }
        protected internal virtual ModelMemberRelationHistory CreateModelMemberRelationHistory(DataObjectBase Parent) { return new ModelMemberRelationHistory(Parent); }
        protected internal virtual ModelMemberRelationHistories CreateModelMemberRelationHistories() { return new ModelMemberRelationHistories(); }
        /// <summary>
        /// The factory has no fields, so concurrent calls on one instance share nothing within
        /// these methods. Any shared state comes only from the Parent objects passed in or from the
        /// constructors.
        /// </summary>
        protected internal virtual ModelParameterFile CreateModelParameterFile(DataCollectionBase Parent, bool ReadOnly) { return new ModelParameterFile(Parent, ReadOnly); }
        protected internal virtual ModelParameterFiles CreateModelParameterFiles(DataObjectBase Parent, bool ReadOnly) { return new ModelParameterFiles(Parent, ReadOnly); }
        protected internal virtual ModelParameterFileHistory CreateModelParameterFileHistory(DataObjectBase Parent) { return new ModelParameterFileHistory(Parent); }
        protected internal virtual ModelParameterFileHistories CreateModelParameterFileHistories() { return new ModelParameterFileHistories(); }
        /// <summary>
        /// The replication kinds are the replication itself, its items, item parameters, item
        /// types, variables and variable sets. Each kind is built by its own methods.
        /// </summary>
        protected internal virtual ModelReplication CreateModelReplication(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplication(Parent, ReadOnly); }
        protected internal virtual ModelReplications CreateModelReplications(DataObjectBase Parent, bool ReadOnly) { return new ModelReplications(Parent, ReadOnly); }
        protected internal virtual ModelReplicationHistory CreateModelReplicationHistory(DataObjectBase Parent) { return new ModelReplicationHistory(Parent); }
        protected internal virtual ModelReplicationHistories CreateModelReplicationHistories() { return new ModelReplicationHistories(); }
        protected internal virtual ModelReplicationItem CreateModelReplicationItem(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplicationItem(Parent, ReadOnly); }
        protected internal virtual ModelReplicationItems CreateModelReplicationItems(DataObjectBase Parent, bool ReadOnly) { return new ModelReplicationItems(Parent, ReadOnly); }
        protected internal virtual ModelReplicationItemHistory CreateModelReplicationItemHistory(DataObjectBase Parent) { return new ModelReplicationItemHistory(Parent); }
        protected internal virtual ModelReplicationItemHistories CreateModelReplicationItemHistories() { return new ModelReplicationItemHistories(); }
        protected internal virtual ModelReplicationItemParameter CreateModelReplicationItemParameter(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplicationItemParameter(Parent, ReadOnly); }
        protected internal virtual ModelReplicationItemParameters CreateModelReplicationItemParameters(DataObjectBase Parent, bool ReadOnly) { return new ModelReplicationItemParameters(Parent, ReadOnly); }
        protected internal virtual ModelReplicationItemParameterHistory CreateModelReplicationItemParameterHistory(DataObjectBase Parent) { return new ModelReplicationItemParameterHistory(Parent); }
        protected internal virtual ModelReplicationItemParameterHistories CreateModelReplicationItemParameterHistories() { return new ModelReplicationItemParameterHistories(); }
        /// <summary>
        /// Like dimension types, replication item types have only item and collection methods and
        /// no history methods.
        /// </summary>
        protected internal virtual ModelReplicationItemType CreateModelReplicationItemType(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplicationItemType(Parent, ReadOnly); }
        protected internal virtual ModelReplicationItemTypes CreateModelReplicationItemTypes(DataObjectBase Parent, bool ReadOnly) { return new ModelReplicationItemTypes(Parent, ReadOnly); }
        protected internal virtual ModelReplicationVariable CreateModelReplicationVariable(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplicationVariable(Parent, ReadOnly); }
        protected internal virtual ModelReplicationVariables CreateModelReplicationVariables(DataObjectBase Parent, bool ReadOnly) { return new ModelReplicationVariables(Parent, ReadOnly); }
        protected internal virtual ModelReplicationVariableHistory CreateModelReplicationVariableHistory(DataObjectBase Parent) { return new ModelReplicationVariableHistory(Parent); }
        protected internal virtual ModelReplicationVariableHistories CreateModelReplicationVariableHistories() { return new ModelReplicationVariableHistories(); }
        /// <summary>
        /// Variables and variable sets are separate kinds here. Building one never builds the
        /// other, so a caller that needs both must call both methods.
        /// </summary>
        protected internal virtual ModelReplicationVariableSet CreateModelReplicationVariableSet(DataCollectionBase Parent, bool ReadOnly) { return new ModelReplicationVariableSet(Parent, ReadOnly); }
        protected internal virtual ModelReplicationVariableSets CreateModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly) { return new ModelReplicationVariableSets(Parent, ReadOnly); }
        protected internal virtual ModelReplicationVariableSetHistory CreateModelReplicationVariableSetHistory(DataObjectBase Parent) { return new ModelReplicationVariableSetHistory(Parent); }
        protected internal virtual ModelReplicationVariableSetHistories CreateModelReplicationVariableSetHistories() { return new ModelReplicationVariableSetHistories(); }
        /// <summary>
        /// ModelRule is a different type from ModelCubeRule. A subclass that wants to change rule
        /// creation for both must override both CreateModelRule and CreateModelCubeRule.
        /// </summary>
        protected internal virtual ModelRule CreateModelRule(DataCollectionBase Parent, bool ReadOnly) { return new ModelRule(Parent, ReadOnly); }
        protected internal virtual ModelRules CreateModelRules(DataObjectBase Parent, bool ReadOnly) { return new ModelRules(Parent, ReadOnly); }
        protected internal virtual ModelRuleHistory CreateModelRuleHistory(DataObjectBase Parent) { return new ModelRuleHistory(Parent); }
        protected internal virtual ModelRuleHistories CreateModelRuleHistories() { return new ModelRuleHistories(); }
        protected internal virtual ModelRuleGroup CreateModelRuleGroup(DataCollectionBase Parent, bool ReadOnly) { return new ModelRuleGroup(Parent, ReadOnly); }
        protected internal virtual ModelRuleGroups CreateModelRuleGroups(DataObjectBase Parent, bool ReadOnly) { return new ModelRuleGroups(Parent, ReadOnly); }
        protected internal virtual ModelRuleGroupHistory CreateModelRuleGroupHistory(DataObjectBase Parent) { return new ModelRuleGroupHistory(Parent); }
        protected internal virtual ModelRuleGroupHistories CreateModelRuleGroupHistories() { return new ModelRuleGroupHistories(); }
        /// <summary>
        /// Rule, script, stored procedure and replication item parameters are all separate types
        /// with separate methods. An override meant to affect every parameter kind has to cover
        /// each method.
        /// </summary>
        protected internal virtual ModelRuleParameter CreateModelRuleParameter(DataCollectionBase Parent, bool ReadOnly) { return new ModelRuleParameter(Parent, ReadOnly); }
        protected internal virtual ModelRuleParameters CreateModelRuleParameters(DataObjectBase Parent, bool ReadOnly) { return new ModelRuleParameters(Parent, ReadOnly); }
        protected internal virtual ModelRuleParameterHistory CreateModelRuleParameterHistory(DataObjectBase Parent) { return new ModelRuleParameterHistory(Parent); }
        protected internal virtual ModelRuleParameterHistories CreateModelRuleParameterHistories() { return new ModelRuleParameterHistories(); }
        /// <summary>
        /// Scripts and their parameters follow the usual four-method shape. The script parameter
        /// item takes the parameter collection as Parent, not the script.
        /// </summary>
        protected internal virtual ModelScript CreateModelScript(DataCollectionBase Parent, bool ReadOnly) { return new ModelScript(Parent, ReadOnly); }
        protected internal virtual ModelScripts CreateModelScripts(DataObjectBase Parent, bool ReadOnly) { return new ModelScripts(Parent, ReadOnly); }
        protected internal virtual ModelScriptHistory CreateModelScriptHistory(DataObjectBase Parent) { return new ModelScriptHistory(Parent); }
        protected internal virtual ModelScriptHistories CreateModelScriptHistories() { return new ModelScriptHistories(); }
        protected internal virtual ModelScriptParameter CreateModelScriptParameter(DataCollectionBase Parent, bool ReadOnly) { return new ModelScriptParameter(Parent, ReadOnly); }
        protected internal virtual ModelScriptParameters CreateModelScriptParameters(DataObjectBase Parent, bool ReadOnly) { return new ModelScriptParameters(Parent, ReadOnly); }
        protected internal virtual ModelScriptParameterHistory CreateModelScriptParameterHistory(DataObjectBase Parent) { return new ModelScriptParameterHistory(Parent); }
        protected internal virtual ModelScriptParameterHistories CreateModelScriptParameterHistories() { return new ModelScriptParameterHistories(); }
        /// <summary>
        /// Sets have their own members and steps. ModelSetMember is unrelated in this factory to
        /// ModelMember, and each has separate methods to override.
        /// </summary>
        protected internal virtual ModelSet CreateModelSet(DataCollectionBase Parent, bool ReadOnly) { return new ModelSet(Parent, ReadOnly); }
        protected internal virtual ModelSets CreateModelSets(DataObjectBase Parent, bool ReadOnly) { return new ModelSets(Parent, ReadOnly); }
        protected internal virtual ModelSetHistory CreateModelSetHistory(DataObjectBase Parent) { return new ModelSetHistory(Parent); }
        protected internal virtual ModelSetHistories CreateModelSetHistories() { return new ModelSetHistories(); }
        protected internal virtual ModelSetMember CreateModelSetMember(DataCollectionBase Parent, bool ReadOnly) { return new ModelSetMember(Parent, ReadOnly); }
        protected internal virtual ModelSetMembers CreateModelSetMembers(DataObjectBase Parent, bool ReadOnly) { return new ModelSetMembers(Parent, ReadOnly); }
        protected internal virtual ModelSetMemberHistory CreateModelSetMemberHistory(DataObjectBase Parent) { return new ModelSetMemberHistory(Parent); }
        protected internal virtual ModelSetMemberHistories CreateModelSetMemberHistories() { return new ModelSetMemberHistories(); }
        protected internal virtual ModelSetStep CreateModelSetStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelSetStep(Parent, ReadOnly); }
        protected internal virtual ModelSetSteps CreateModelSetSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelSetSteps(Parent, ReadOnly); }
        protected internal virtual ModelSetStepHistory CreateModelSetStepHistory(DataObjectBase Parent) { return new ModelSetStepHistory(Parent); }
        protected internal virtual ModelSetStepHistories CreateModelSetStepHistories() { return new ModelSetStepHistories(); }
        /// <summary>
        /// The name is used as it stands, ModelSQLList, and the collection type adds s to make
        /// ModelSQLLists, matching the item/collection naming used for every other kind.
        /// </summary>
        protected internal virtual ModelSQLList CreateModelSQLList(DataCollectionBase Parent, bool ReadOnly) { return new ModelSQLList(Parent, ReadOnly); }
        protected internal virtual ModelSQLLists CreateModelSQLLists(DataObjectBase Parent, bool ReadOnly) { return new ModelSQLLists(Parent, ReadOnly); }
        protected internal virtual ModelSQLListHistory CreateModelSQLListHistory(DataObjectBase Parent) { return new ModelSQLListHistory(Parent); }
        protected internal virtual ModelSQLListHistories CreateModelSQLListHistories() { return new ModelSQLListHistories(); }
        /// <summary>
        /// Stored procedures and their parameters are built like the rest. The parameter collection
        /// is created under a DataObjectBase, the owning object, not under the procedure
        /// collection.
        /// </summary>
        protected internal virtual ModelStoredProcedure CreateModelStoredProcedure(DataCollectionBase Parent, bool ReadOnly) { return new ModelStoredProcedure(Parent, ReadOnly); }
        protected internal virtual ModelStoredProcedures CreateModelStoredProcedures(DataObjectBase Parent, bool ReadOnly) { return new ModelStoredProcedures(Parent, ReadOnly); }
        protected internal virtual ModelStoredProcedureHistory CreateModelStoredProcedureHistory(DataObjectBase Parent) { return new ModelStoredProcedureHistory(Parent); }
        protected internal virtual ModelStoredProcedureHistories CreateModelStoredProcedureHistories() { return new ModelStoredProcedureHistories(); }
        protected internal virtual ModelStoredProcedureParameter CreateModelStoredProcedureParameter(DataCollectionBase Parent, bool ReadOnly) { return new ModelStoredProcedureParameter(Parent, ReadOnly); }
        protected internal virtual ModelStoredProcedureParameters CreateModelStoredProcedureParameters(DataObjectBase Parent, bool ReadOnly) { return new ModelStoredProcedureParameters(Parent, ReadOnly); }
        protected internal virtual ModelStoredProcedureParameterHistory CreateModelStoredProcedureParameterHistory(DataObjectBase Parent) { return new ModelStoredProcedureParameterHistory(Parent); }
        protected internal virtual ModelStoredProcedureParameterHistories CreateModelStoredProcedureParameterHistories() { return new ModelStoredProcedureParameterHistories(); }
        /// <summary>
        /// Subcubes and subcube steps form their own pair of kinds, separate from cubes and cube
        /// steps. Overriding cube creation leaves subcube creation unchanged.
        /// </summary>
        protected internal virtual ModelSubcube CreateModelSubcube(DataCollectionBase Parent, bool ReadOnly) { return new ModelSubcube(Parent, ReadOnly); }
        protected internal virtual ModelSubcubes CreateModelSubcubes(DataObjectBase Parent, bool ReadOnly) { return new ModelSubcubes(Parent, ReadOnly); }
        protected internal virtual ModelSubcubeHistory CreateModelSubcubeHistory(DataObjectBase Parent) { return new ModelSubcubeHistory(Parent); }
        protected internal virtual ModelSubcubeHistories CreateModelSubcubeHistories() { return new ModelSubcubeHistories(); }
        protected internal virtual ModelSubcubeStep CreateModelSubcubeStep(DataCollectionBase Parent, bool ReadOnly) { return new ModelSubcubeStep(Parent, ReadOnly); }
        protected internal virtual ModelSubcubeSteps CreateModelSubcubeSteps(DataObjectBase Parent, bool ReadOnly) { return new ModelSubcubeSteps(Parent, ReadOnly); }
        protected internal virtual ModelSubcubeStepHistory CreateModelSubcubeStepHistory(DataObjectBase Parent) { return new ModelSubcubeStepHistory(Parent); }
        protected internal virtual ModelSubcubeStepHistories CreateModelSubcubeStepHistories() { return new ModelSubcubeStepHistories(); }
        /// <summary>
        /// ModelTable is separate from ModelAttributeTable and ModelDimensionAttributeTable, so
        /// changing how plain tables are made needs this method overridden on its own.
        /// </summary>
        protected internal virtual ModelTable CreateModelTable(DataCollectionBase Parent, bool ReadOnly) { return new ModelTable(Parent, ReadOnly); }
        protected internal virtual ModelTables CreateModelTables(DataObjectBase Parent, bool ReadOnly) { return new ModelTables(Parent, ReadOnly); }
        protected internal virtual ModelTableHistory CreateModelTableHistory(DataObjectBase Parent) { return new ModelTableHistory(Parent); }
        protected internal virtual ModelTableHistories CreateModelTableHistories() { return new ModelTableHistories(); }
        /// <summary>
        /// ModelView is distinct from ModelApplicationView, and each is built only by its own
        /// methods.
        /// </summary>
        protected internal virtual ModelView CreateModelView(DataCollectionBase Parent, bool ReadOnly) { return new ModelView(Parent, ReadOnly); }
        protected internal virtual ModelViews CreateModelViews(DataObjectBase Parent, bool ReadOnly) { return new ModelViews(Parent, ReadOnly); }
        protected internal virtual ModelViewHistory CreateModelViewHistory(DataObjectBase Parent) { return new ModelViewHistory(Parent); }
        protected internal virtual ModelViewHistories CreateModelViewHistories() { return new ModelViewHistories(); }
        /// <summary>
        /// The last kind drops the Model prefix but is built the same way: the item under a
        /// DataCollectionBase, the collection and history under a DataObjectBase, and the histories
        /// with no arguments.
        /// </summary>
        protected internal virtual ProjectCommand CreateProjectCommand(DataCollectionBase Parent, bool ReadOnly) { return new ProjectCommand(Parent, ReadOnly); }
        protected internal virtual ProjectCommands CreateProjectCommands(DataObjectBase Parent, bool ReadOnly) { return new ProjectCommands(Parent, ReadOnly); }
        protected internal virtual ProjectCommandHistory CreateProjectCommandHistory(DataObjectBase Parent) { return new ProjectCommandHistory(Parent); }
        /// <summary>
        /// Any new kind added to this factory should follow this same shape, so that callers
        /// creating objects through the factory also pick up subclass overrides of the new methods.
        /// </summary>
        protected internal virtual ProjectCommandHistories CreateProjectCommandHistories() { return new ProjectCommandHistories(); }
        #endregion
    }
}
