/*
 * Creates the objects of the modelling tree through one set of overridable methods. Each kind of
 * entity has up to four factories: one for a single item, one for the collection that holds such
 * items, one for a history record, and one for a history container with no parent. Each base
 * version only calls the matching constructor with the arguments it was given. Because creation
 * goes through these methods and not through new at each call site, a subclass can return derived
 * types for any one kind and inherit the rest unchanged. The class has no fields, so calls may
 * come in any order.
 */
namespace AlnoLix.Tree {
  /// <summary>
  /// With no fields there is nothing to reset or share between calls, so one factory instance can
  /// serve any number of trees. The only way two factories can differ in behaviour is through the
  /// overrides a subclass supplies.
  /// </summary>
  public class ClassFactoryModelling {
    /// <summary>
    /// Being protected internal, this constructor can be called only from this assembly or from a
    /// derived class. A subclass declared in another assembly still reaches it through its own
    /// constructor's base call, so the factory can be extended from outside even though it cannot
    /// be created directly there.
    /// </summary>
    protected internal ClassFactoryModelling() {
    }
    /// <summary>
    /// Item factories take the typed collection the item will belong to, so the compiler rejects,
    /// for example, a DataCollectionBase&lt;ModelField&gt; here. Parent and ReadOnly are passed
    /// through as received: the factory checks neither for null nor against the parent's own flag,
    /// and leaves that to the Model constructor. An override such as one returning new
    /// AuditedModel(Parent, ReadOnly) has to yield a Model or a subtype of it.
    /// </summary>
    protected internal virtual Model CreateModel(DataCollectionBase<Model> Parent, bool ReadOnly)
      { return new Model(Parent, ReadOnly); }
    /// <summary>
    /// Collection factories take a plain DataObjectBase rather than a typed owner, so this
    /// signature lets any tree object own a Models collection. Overriding this method does not
    /// change CreateModel, so items placed in a custom collection are still base Model objects
    /// unless that factory is overridden too.
    /// </summary>
    protected internal virtual Models CreateModels(DataObjectBase Parent, bool ReadOnly)
      { return new Models(Parent, ReadOnly); }
    /// <summary>
    /// History records receive a parent but, unlike items and collections, no ReadOnly flag. Any
    /// read-only behaviour of a history is decided inside its own constructor and cannot be chosen
    /// by the caller here.
    /// </summary>
    protected internal virtual ModelHistory CreateModelHistory(DataObjectBase Parent)
      { return new ModelHistory(Parent); }
    /// <summary>
    /// History containers are built with no arguments, so unlike every other factory here they are
    /// tied to no parent when created. Linking one to an owner is not done by this factory.
    /// </summary>
    protected internal virtual ModelHistories CreateModelHistories()
      { return new ModelHistories(); }
    /// <summary>
    /// This kind follows the same four-method shape as Model. If only the item factory is
    /// overridden, derived items end up in base ModelApplicationViews collections. A derived
    /// collection type needs its own override of the next method.
    /// </summary>
    protected internal virtual ModelApplicationView CreateModelApplicationView(DataCollectionBase<ModelApplicationView> Parent, bool ReadOnly)
      { return new ModelApplicationView(Parent, ReadOnly); }
    /// <summary>
    /// Nothing here ties a ModelApplicationViews collection to a particular owner type. Passing an
    /// unrelated DataObjectBase compiles, and whether it is accepted is up to the collection's
    /// constructor.
    /// </summary>
    protected internal virtual ModelApplicationViews CreateModelApplicationViews(DataObjectBase Parent, bool ReadOnly)
      { return new ModelApplicationViews(Parent, ReadOnly); }
    /// <summary>
    /// Calls are dispatched on the runtime type of the factory object. A variable typed as
    /// ClassFactoryModelling that holds a subclass instance therefore still runs the subclass's
    /// override of this method.
    /// </summary>
    protected internal virtual ModelApplicationViewHistory CreateModelApplicationViewHistory(DataObjectBase Parent)
      { return new ModelApplicationViewHistory(Parent); }
    protected internal virtual ModelApplicationViewHistories CreateModelApplicationViewHistories()
      { return new ModelApplicationViewHistories(); }
    /// <summary>
    /// Worked case: with the base class, CreateModelAttribute(attrs, true) returns new
    /// ModelAttribute(attrs, true). If a subclass overrides only this method, the same call returns
    /// the subclass's type, while CreateModelAttributes still returns a plain ModelAttributes.
    /// </summary>
    protected internal virtual ModelAttribute CreateModelAttribute(DataCollectionBase<ModelAttribute> Parent, bool ReadOnly)
      { return new ModelAttribute(Parent, ReadOnly); }
    protected internal virtual ModelAttributes CreateModelAttributes(DataObjectBase Parent, bool ReadOnly)
      { return new ModelAttributes(Parent, ReadOnly); }
    /// <summary>
    /// The parent of a history is a DataObjectBase, not a DataCollectionBase of its own type. So,
    /// unlike items, history records are not typed to the container they are kept in.
    /// </summary>
    protected internal virtual ModelAttributeHistory CreateModelAttributeHistory(DataObjectBase Parent)
      { return new ModelAttributeHistory(Parent); }
    protected internal virtual ModelAttributeHistories CreateModelAttributeHistories()
      { return new ModelAttributeHistories(); }
    /// <summary>
    /// Each constructor called here must be accessible from this class. If one of them were made
    /// private, this factory would stop compiling, even though no override touches that method.
    /// </summary>
    protected internal virtual ModelAttributeTable CreateModelAttributeTable(DataCollectionBase<ModelAttributeTable> Parent, bool ReadOnly)
      { return new ModelAttributeTable(Parent, ReadOnly); }
    protected internal virtual ModelAttributeTables CreateModelAttributeTables(DataObjectBase Parent, bool ReadOnly)
      { return new ModelAttributeTables(Parent, ReadOnly); }
    protected internal virtual ModelAttributeTableHistory CreateModelAttributeTableHistory(DataObjectBase Parent)
      { return new ModelAttributeTableHistory(Parent); }
    protected internal virtual ModelAttributeTableHistories CreateModelAttributeTableHistories()
      { return new ModelAttributeTableHistories(); }
    /// <summary>
    /// An override declared in another assembly must use protected override rather than protected
    /// internal override, because C# narrows the access of a protected internal member overridden
    /// across assemblies.
    /// </summary>
    protected internal virtual ModelAttributeTableMap CreateModelAttributeTableMap(DataCollectionBase<ModelAttributeTableMap> Parent, bool ReadOnly)
      { return new ModelAttributeTableMap(Parent, ReadOnly); }
    protected internal virtual ModelAttributeTableMaps CreateModelAttributeTableMaps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelAttributeTableMaps(Parent, ReadOnly); }
    protected internal virtual ModelAttributeTableMapHistory CreateModelAttributeTableMapHistory(DataObjectBase Parent)
      { return new ModelAttributeTableMapHistory(Parent); }
    protected internal virtual ModelAttributeTableMapHistories CreateModelAttributeTableMapHistories()
      { return new ModelAttributeTableMapHistories(); }
    /// <summary>
    /// No call here catches exceptions. Anything the ModelCube constructor throws, for example on
    /// an invalid Parent, reaches the caller of this method unchanged.
    /// </summary>
    protected internal virtual ModelCube CreateModelCube(DataCollectionBase<ModelCube> Parent, bool ReadOnly)
      { return new ModelCube(Parent, ReadOnly); }
    protected internal virtual ModelCubes CreateModelCubes(DataObjectBase Parent, bool ReadOnly)
      { return new ModelCubes(Parent, ReadOnly); }
    /// <summary>
    /// The base versions never return null because they use new. The signature does not stop an
    /// override from returning null, so a derived factory that does so passes null on to whoever
    /// asked.
    /// </summary>
    protected internal virtual ModelCubeHistory CreateModelCubeHistory(DataObjectBase Parent)
      { return new ModelCubeHistory(Parent); }
    protected internal virtual ModelCubeHistories CreateModelCubeHistories()
      { return new ModelCubeHistories(); }
    /// <summary>
    /// The only link given to a new dimension-of-cube item is its own collection. No reference to
    /// any cube or dimension object is passed, so any such tie is not made by this factory.
    /// </summary>
    protected internal virtual ModelCubeDimension CreateModelCubeDimension(DataCollectionBase<ModelCubeDimension> Parent, bool ReadOnly)
      { return new ModelCubeDimension(Parent, ReadOnly); }
    protected internal virtual ModelCubeDimensions CreateModelCubeDimensions(DataObjectBase Parent, bool ReadOnly)
      { return new ModelCubeDimensions(Parent, ReadOnly); }
    protected internal virtual ModelCubeDimensionHistory CreateModelCubeDimensionHistory(DataObjectBase Parent)
      { return new ModelCubeDimensionHistory(Parent); }
    protected internal virtual ModelCubeDimensionHistories CreateModelCubeDimensionHistories()
      { return new ModelCubeDimensionHistories(); }
    /// <summary>
    /// The ReadOnly value is not stored by the factory. Two calls on the same collection with
    /// different flags give two separate objects, each built with its own flag.
    /// </summary>
    protected internal virtual ModelCubeRule CreateModelCubeRule(DataCollectionBase<ModelCubeRule> Parent, bool ReadOnly)
      { return new ModelCubeRule(Parent, ReadOnly); }
    protected internal virtual ModelCubeRules CreateModelCubeRules(DataObjectBase Parent, bool ReadOnly)
      { return new ModelCubeRules(Parent, ReadOnly); }
    protected internal virtual ModelCubeRuleHistory CreateModelCubeRuleHistory(DataObjectBase Parent)
      { return new ModelCubeRuleHistory(Parent); }
    protected internal virtual ModelCubeRuleHistories CreateModelCubeRuleHistories()
      { return new ModelCubeRuleHistories(); }
    /// <summary>
    /// Nothing is cached. Two calls with the same Parent return two distinct objects, so code that
    /// needs one instance per parent has to keep the first result itself.
    /// </summary>
    protected internal virtual ModelCubeStep CreateModelCubeStep(DataCollectionBase<ModelCubeStep> Parent, bool ReadOnly)
      { return new ModelCubeStep(Parent, ReadOnly); }
    protected internal virtual ModelCubeSteps CreateModelCubeSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelCubeSteps(Parent, ReadOnly); }
    protected internal virtual ModelCubeStepHistory CreateModelCubeStepHistory(DataObjectBase Parent)
      { return new ModelCubeStepHistory(Parent); }
    protected internal virtual ModelCubeStepHistories CreateModelCubeStepHistories()
      { return new ModelCubeStepHistories(); }
    /// <summary>
    /// An item needs its collection as an argument, and a collection needs its owning object. A
    /// tree built only through these methods is therefore created top-down: the owner first, then
    /// CreateModelDimensions on it, then CreateModelDimension for each entry.
    /// </summary>
    protected internal virtual ModelDimension CreateModelDimension(DataCollectionBase<ModelDimension> Parent, bool ReadOnly)
      { return new ModelDimension(Parent, ReadOnly); }
    protected internal virtual ModelDimensions CreateModelDimensions(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDimensions(Parent, ReadOnly); }
    protected internal virtual ModelDimensionHistory CreateModelDimensionHistory(DataObjectBase Parent)
      { return new ModelDimensionHistory(Parent); }
    protected internal virtual ModelDimensionHistories CreateModelDimensionHistories()
      { return new ModelDimensionHistories(); }
    /// <summary>
    /// An override can call base.CreateModelDimensionAttributeTable(Parent, ReadOnly) and adjust
    /// the returned object before handing it back. That keeps the base construction and adds set-up
    /// in one place.
    /// </summary>
    protected internal virtual ModelDimensionAttributeTable CreateModelDimensionAttributeTable(DataCollectionBase<ModelDimensionAttributeTable> Parent, bool ReadOnly)
      { return new ModelDimensionAttributeTable(Parent, ReadOnly); }
    protected internal virtual ModelDimensionAttributeTables CreateModelDimensionAttributeTables(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDimensionAttributeTables(Parent, ReadOnly); }
    protected internal virtual ModelDimensionAttributeTableHistory CreateModelDimensionAttributeTableHistory(DataObjectBase Parent)
      { return new ModelDimensionAttributeTableHistory(Parent); }
    protected internal virtual ModelDimensionAttributeTableHistories CreateModelDimensionAttributeTableHistories()
      { return new ModelDimensionAttributeTableHistories(); }
    /// <summary>
    /// The step kinds (cube, dimension, attribute table, documentation sheet, set, subcube) each
    /// have their own factories. Customizing every step type means overriding each of them, because
    /// no shared step factory exists here.
    /// </summary>
    protected internal virtual ModelDimensionAttributeTableStep CreateModelDimensionAttributeTableStep(DataCollectionBase<ModelDimensionAttributeTableStep> Parent, bool ReadOnly)
      { return new ModelDimensionAttributeTableStep(Parent, ReadOnly); }
    protected internal virtual ModelDimensionAttributeTableSteps CreateModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDimensionAttributeTableSteps(Parent, ReadOnly); }
    protected internal virtual ModelDimensionAttributeTableStepHistory CreateModelDimensionAttributeTableStepHistory(DataObjectBase Parent)
      { return new ModelDimensionAttributeTableStepHistory(Parent); }
    protected internal virtual ModelDimensionAttributeTableStepHistories CreateModelDimensionAttributeTableStepHistories()
      { return new ModelDimensionAttributeTableStepHistories(); }
    protected internal virtual ModelDimensionStep CreateModelDimensionStep(DataCollectionBase<ModelDimensionStep> Parent, bool ReadOnly)
      { return new ModelDimensionStep(Parent, ReadOnly); }
    protected internal virtual ModelDimensionSteps CreateModelDimensionSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDimensionSteps(Parent, ReadOnly); }
    protected internal virtual ModelDimensionStepHistory CreateModelDimensionStepHistory(DataObjectBase Parent)
      { return new ModelDimensionStepHistory(Parent); }
    protected internal virtual ModelDimensionStepHistories CreateModelDimensionStepHistories()
      { return new ModelDimensionStepHistories(); }
    /// <summary>
    /// This kind, and ModelReplicationItemType further down, have only item and collection
    /// factories and no history pair. Adding history for either means adding both history methods
    /// here before any subclass can override them.
    /// </summary>
    protected internal virtual ModelDimensionType CreateModelDimensionType(DataCollectionBase<ModelDimensionType> Parent, bool ReadOnly)
      { return new ModelDimensionType(Parent, ReadOnly); }
    protected internal virtual ModelDimensionTypes CreateModelDimensionTypes(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDimensionTypes(Parent, ReadOnly); }
    /// <summary>
    /// Removing or renaming any method in this class breaks every subclass that overrides it, with
    /// a compile error that no suitable method exists to override. Changing a parameter list has
    /// the same effect.
    /// </summary>
    protected internal virtual ModelDocumentationExcel CreateModelDocumentationExcel(DataCollectionBase<ModelDocumentationExcel> Parent, bool ReadOnly)
      { return new ModelDocumentationExcel(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationExcels CreateModelDocumentationExcels(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDocumentationExcels(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationExcelHistory CreateModelDocumentationExcelHistory(DataObjectBase Parent)
      { return new ModelDocumentationExcelHistory(Parent); }
    protected internal virtual ModelDocumentationExcelHistories CreateModelDocumentationExcelHistories()
      { return new ModelDocumentationExcelHistories(); }
    /// <summary>
    /// A subclass can mark its override sealed so that further derived factories keep its version
    /// of this step type while still overriding the others.
    /// </summary>
    protected internal virtual ModelDocumentationExcelStep CreateModelDocumentationExcelStep(DataCollectionBase<ModelDocumentationExcelStep> Parent, bool ReadOnly)
      { return new ModelDocumentationExcelStep(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationExcelSteps CreateModelDocumentationExcelSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDocumentationExcelSteps(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationExcelStepHistory CreateModelDocumentationExcelStepHistory(DataObjectBase Parent)
      { return new ModelDocumentationExcelStepHistory(Parent); }
    protected internal virtual ModelDocumentationExcelStepHistories CreateModelDocumentationExcelStepHistories()
      { return new ModelDocumentationExcelStepHistories(); }
    protected internal virtual ModelDocumentationWord CreateModelDocumentationWord(DataCollectionBase<ModelDocumentationWord> Parent, bool ReadOnly)
      { return new ModelDocumentationWord(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationWords CreateModelDocumentationWords(DataObjectBase Parent, bool ReadOnly)
      { return new ModelDocumentationWords(Parent, ReadOnly); }
    protected internal virtual ModelDocumentationWordHistory CreateModelDocumentationWordHistory(DataObjectBase Parent)
      { return new ModelDocumentationWordHistory(Parent); }
    protected internal virtual ModelDocumentationWordHistories CreateModelDocumentationWordHistories()
      { return new ModelDocumentationWordHistories(); }
    /// <summary>
    /// The four ModelField factories are independent of one another. Overriding the history
    /// container does not change which history record type CreateModelFieldHistory returns.
    /// </summary>
    protected internal virtual ModelField CreateModelField(DataCollectionBase<ModelField> Parent, bool ReadOnly)
      { return new ModelField(Parent, ReadOnly); }
    protected internal virtual ModelFields CreateModelFields(DataObjectBase Parent, bool ReadOnly)
      { return new ModelFields(Parent, ReadOnly); }
    protected internal virtual ModelFieldHistory CreateModelFieldHistory(DataObjectBase Parent)
      { return new ModelFieldHistory(Parent); }
    protected internal virtual ModelFieldHistories CreateModelFieldHistories()
      { return new ModelFieldHistories(); }
    protected internal virtual ModelImportExport CreateModelImportExport(DataCollectionBase<ModelImportExport> Parent, bool ReadOnly)
      { return new ModelImportExport(Parent, ReadOnly); }
    protected internal virtual ModelImportExports CreateModelImportExports(DataObjectBase Parent, bool ReadOnly)
      { return new ModelImportExports(Parent, ReadOnly); }
    protected internal virtual ModelImportExportHistory CreateModelImportExportHistory(DataObjectBase Parent)
      { return new ModelImportExportHistory(Parent); }
    protected internal virtual ModelImportExportHistories CreateModelImportExportHistories()
      { return new ModelImportExportHistories(); }
    /// <summary>
    /// The type argument of Parent is always the item's own type. A column item therefore takes a
    /// DataCollectionBase&lt;ModelImportExportColumn&gt;, not a collection of its owning
    /// import/export entry.
    /// </summary>
    protected internal virtual ModelImportExportColumn CreateModelImportExportColumn(DataCollectionBase<ModelImportExportColumn> Parent, bool ReadOnly)
      { return new ModelImportExportColumn(Parent, ReadOnly); }
    protected internal virtual ModelImportExportColumns CreateModelImportExportColumns(DataObjectBase Parent, bool ReadOnly)
      { return new ModelImportExportColumns(Parent, ReadOnly); }
    protected internal virtual ModelImportExportColumnHistory CreateModelImportExportColumnHistory(DataObjectBase Parent)
      { return new ModelImportExportColumnHistory(Parent); }
    protected internal virtual ModelImportExportColumnHistories CreateModelImportExportColumnHistories()
      { return new ModelImportExportColumnHistories(); }
    /// <summary>
    /// ModelMember and ModelSetMember are distinct types with separate factories. Overriding
    /// CreateModelMember leaves set members built by the base constructor.
    /// </summary>
    protected internal virtual ModelMember CreateModelMember(DataCollectionBase<ModelMember> Parent, bool ReadOnly)
      { return new ModelMember(Parent, ReadOnly); }
    protected internal virtual ModelMembers CreateModelMembers(DataObjectBase Parent, bool ReadOnly)
      { return new ModelMembers(Parent, ReadOnly); }
    protected internal virtual ModelMemberHistory CreateModelMemberHistory(DataObjectBase Parent)
      { return new ModelMemberHistory(Parent); }
    protected internal virtual ModelMemberHistories CreateModelMemberHistories()
      { return new ModelMemberHistories(); }
    /// <summary>
    /// The collection's ReadOnly flag and the flags of the items later placed in it are passed in
    /// separate calls. This class does not make them agree, so a read-only collection can receive
    /// items created with false.
    /// </summary>
    protected internal virtual ModelMemberAttributeValue CreateModelMemberAttributeValue(DataCollectionBase<ModelMemberAttributeValue> Parent, bool ReadOnly)
      { return new ModelMemberAttributeValue(Parent, ReadOnly); }
    protected internal virtual ModelMemberAttributeValues CreateModelMemberAttributeValues(DataObjectBase Parent, bool ReadOnly)
      { return new ModelMemberAttributeValues(Parent, ReadOnly); }
    protected internal virtual ModelMemberAttributeValueHistory CreateModelMemberAttributeValueHistory(DataObjectBase Parent)
      { return new ModelMemberAttributeValueHistory(Parent); }
    protected internal virtual ModelMemberAttributeValueHistories CreateModelMemberAttributeValueHistories()
      { return new ModelMemberAttributeValueHistories(); }
    protected internal virtual ModelMemberRelation CreateModelMemberRelation(DataCollectionBase<ModelMemberRelation> Parent, bool ReadOnly)
      { return new ModelMemberRelation(Parent, ReadOnly); }
    protected internal virtual ModelMemberRelations CreateModelMemberRelations(DataObjectBase Parent, bool ReadOnly)
      { return new ModelMemberRelations(Parent, ReadOnly); }
    protected internal virtual ModelMemberRelationHistory CreateModelMemberRelationHistory(DataObjectBase Parent)
      { return new ModelMemberRelationHistory(Parent); }
    protected internal virtual ModelMemberRelationHistories CreateModelMemberRelationHistories()
      { return new ModelMemberRelationHistories(); }
    /// <summary>
    /// The history container's constructor must take no arguments, because
    /// CreateModelParameterFileHistories calls it with none. Adding a required parameter there
    /// breaks this line.
    /// </summary>
    protected internal virtual ModelParameterFile CreateModelParameterFile(DataCollectionBase<ModelParameterFile> Parent, bool ReadOnly)
      { return new ModelParameterFile(Parent, ReadOnly); }
    protected internal virtual ModelParameterFiles CreateModelParameterFiles(DataObjectBase Parent, bool ReadOnly)
      { return new ModelParameterFiles(Parent, ReadOnly); }
    protected internal virtual ModelParameterFileHistory CreateModelParameterFileHistory(DataObjectBase Parent)
      { return new ModelParameterFileHistory(Parent); }
    protected internal virtual ModelParameterFileHistories CreateModelParameterFileHistories()
      { return new ModelParameterFileHistories(); }
    protected internal virtual ModelReplication CreateModelReplication(DataCollectionBase<ModelReplication> Parent, bool ReadOnly)
      { return new ModelReplication(Parent, ReadOnly); }
    protected internal virtual ModelReplications CreateModelReplications(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplications(Parent, ReadOnly); }
    protected internal virtual ModelReplicationHistory CreateModelReplicationHistory(DataObjectBase Parent)
      { return new ModelReplicationHistory(Parent); }
    protected internal virtual ModelReplicationHistories CreateModelReplicationHistories()
      { return new ModelReplicationHistories(); }
    /// <summary>
    /// Replication items, their parameters, their types and replication variables each have
    /// separate factories. A derived factory can specialize one level of that nesting without
    /// touching the others.
    /// </summary>
    protected internal virtual ModelReplicationItem CreateModelReplicationItem(DataCollectionBase<ModelReplicationItem> Parent, bool ReadOnly)
      { return new ModelReplicationItem(Parent, ReadOnly); }
    protected internal virtual ModelReplicationItems CreateModelReplicationItems(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplicationItems(Parent, ReadOnly); }
    protected internal virtual ModelReplicationItemHistory CreateModelReplicationItemHistory(DataObjectBase Parent)
      { return new ModelReplicationItemHistory(Parent); }
    protected internal virtual ModelReplicationItemHistories CreateModelReplicationItemHistories()
      { return new ModelReplicationItemHistories(); }
    /// <summary>
    /// Parameter types for replication items, rules, scripts and stored procedures are unrelated as
    /// far as these factories go. Each needs its own override to be replaced.
    /// </summary>
    protected internal virtual ModelReplicationItemParameter CreateModelReplicationItemParameter(DataCollectionBase<ModelReplicationItemParameter> Parent, bool ReadOnly)
      { return new ModelReplicationItemParameter(Parent, ReadOnly); }
    protected internal virtual ModelReplicationItemParameters CreateModelReplicationItemParameters(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplicationItemParameters(Parent, ReadOnly); }
    protected internal virtual ModelReplicationItemParameterHistory CreateModelReplicationItemParameterHistory(DataObjectBase Parent)
      { return new ModelReplicationItemParameterHistory(Parent); }
    protected internal virtual ModelReplicationItemParameterHistories CreateModelReplicationItemParameterHistories()
      { return new ModelReplicationItemParameterHistories(); }
    /// <summary>
    /// Like ModelDimensionType, this kind has no history factories, so nothing in this class can
    /// create a history record for it.
    /// </summary>
    protected internal virtual ModelReplicationItemType CreateModelReplicationItemType(DataCollectionBase<ModelReplicationItemType> Parent, bool ReadOnly)
      { return new ModelReplicationItemType(Parent, ReadOnly); }
    protected internal virtual ModelReplicationItemTypes CreateModelReplicationItemTypes(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplicationItemTypes(Parent, ReadOnly); }
    protected internal virtual ModelReplicationVariable CreateModelReplicationVariable(DataCollectionBase<ModelReplicationVariable> Parent, bool ReadOnly)
      { return new ModelReplicationVariable(Parent, ReadOnly); }
    protected internal virtual ModelReplicationVariables CreateModelReplicationVariables(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplicationVariables(Parent, ReadOnly); }
    protected internal virtual ModelReplicationVariableHistory CreateModelReplicationVariableHistory(DataObjectBase Parent)
      { return new ModelReplicationVariableHistory(Parent); }
    protected internal virtual ModelReplicationVariableHistories CreateModelReplicationVariableHistories()
      { return new ModelReplicationVariableHistories(); }
    /// <summary>
    /// ModelReplicationVariableSet and ModelSet share no factory. Overriding CreateModelSet has no
    /// effect on variable sets.
    /// </summary>
    protected internal virtual ModelReplicationVariableSet CreateModelReplicationVariableSet(DataCollectionBase<ModelReplicationVariableSet> Parent, bool ReadOnly)
      { return new ModelReplicationVariableSet(Parent, ReadOnly); }
    protected internal virtual ModelReplicationVariableSets CreateModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly)
      { return new ModelReplicationVariableSets(Parent, ReadOnly); }
    protected internal virtual ModelReplicationVariableSetHistory CreateModelReplicationVariableSetHistory(DataObjectBase Parent)
      { return new ModelReplicationVariableSetHistory(Parent); }
    protected internal virtual ModelReplicationVariableSetHistories CreateModelReplicationVariableSetHistories()
      { return new ModelReplicationVariableSetHistories(); }
    protected internal virtual ModelRule CreateModelRule(DataCollectionBase<ModelRule> Parent, bool ReadOnly)
      { return new ModelRule(Parent, ReadOnly); }
    protected internal virtual ModelRules CreateModelRules(DataObjectBase Parent, bool ReadOnly)
      { return new ModelRules(Parent, ReadOnly); }
    protected internal virtual ModelRuleHistory CreateModelRuleHistory(DataObjectBase Parent)
      { return new ModelRuleHistory(Parent); }
    protected internal virtual ModelRuleHistories CreateModelRuleHistories()
      { return new ModelRuleHistories(); }
    /// <summary>
    /// Rule groups have factories separate from rules. A subclass returning a derived
    /// ModelRuleGroup does not change the type of rules created under it.
    /// </summary>
    protected internal virtual ModelRuleGroup CreateModelRuleGroup(DataCollectionBase<ModelRuleGroup> Parent, bool ReadOnly)
      { return new ModelRuleGroup(Parent, ReadOnly); }
    protected internal virtual ModelRuleGroups CreateModelRuleGroups(DataObjectBase Parent, bool ReadOnly)
      { return new ModelRuleGroups(Parent, ReadOnly); }
    protected internal virtual ModelRuleGroupHistory CreateModelRuleGroupHistory(DataObjectBase Parent)
      { return new ModelRuleGroupHistory(Parent); }
    protected internal virtual ModelRuleGroupHistories CreateModelRuleGroupHistories()
      { return new ModelRuleGroupHistories(); }
    protected internal virtual ModelRuleParameter CreateModelRuleParameter(DataCollectionBase<ModelRuleParameter> Parent, bool ReadOnly)
      { return new ModelRuleParameter(Parent, ReadOnly); }
    protected internal virtual ModelRuleParameters CreateModelRuleParameters(DataObjectBase Parent, bool ReadOnly)
      { return new ModelRuleParameters(Parent, ReadOnly); }
    protected internal virtual ModelRuleParameterHistory CreateModelRuleParameterHistory(DataObjectBase Parent)
      { return new ModelRuleParameterHistory(Parent); }
    protected internal virtual ModelRuleParameterHistories CreateModelRuleParameterHistories()
      { return new ModelRuleParameterHistories(); }
    /// <summary>
    /// Script items are built with the typed script collection as parent, and their parameter
    /// collections take a DataObjectBase. A script object can therefore be passed as the owner when
    /// its parameters are created.
    /// </summary>
    protected internal virtual ModelScript CreateModelScript(DataCollectionBase<ModelScript> Parent, bool ReadOnly)
      { return new ModelScript(Parent, ReadOnly); }
    protected internal virtual ModelScripts CreateModelScripts(DataObjectBase Parent, bool ReadOnly)
      { return new ModelScripts(Parent, ReadOnly); }
    protected internal virtual ModelScriptHistory CreateModelScriptHistory(DataObjectBase Parent)
      { return new ModelScriptHistory(Parent); }
    protected internal virtual ModelScriptHistories CreateModelScriptHistories()
      { return new ModelScriptHistories(); }
    protected internal virtual ModelScriptParameter CreateModelScriptParameter(DataCollectionBase<ModelScriptParameter> Parent, bool ReadOnly)
      { return new ModelScriptParameter(Parent, ReadOnly); }
    protected internal virtual ModelScriptParameters CreateModelScriptParameters(DataObjectBase Parent, bool ReadOnly)
      { return new ModelScriptParameters(Parent, ReadOnly); }
    protected internal virtual ModelScriptParameterHistory CreateModelScriptParameterHistory(DataObjectBase Parent)
      { return new ModelScriptParameterHistory(Parent); }
    protected internal virtual ModelScriptParameterHistories CreateModelScriptParameterHistories()
      { return new ModelScriptParameterHistories(); }
    /// <summary>
    /// When a new entity kind is added to the tree, its item, collection, history and histories
    /// factories belong here in the same shape. Subclasses that do not override them then get the
    /// base constructors without change.
    /// </summary>
    protected internal virtual ModelSet CreateModelSet(DataCollectionBase<ModelSet> Parent, bool ReadOnly)
      { return new ModelSet(Parent, ReadOnly); }
    protected internal virtual ModelSets CreateModelSets(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSets(Parent, ReadOnly); }
    protected internal virtual ModelSetHistory CreateModelSetHistory(DataObjectBase Parent)
      { return new ModelSetHistory(Parent); }
    protected internal virtual ModelSetHistories CreateModelSetHistories()
      { return new ModelSetHistories(); }
    protected internal virtual ModelSetMember CreateModelSetMember(DataCollectionBase<ModelSetMember> Parent, bool ReadOnly)
      { return new ModelSetMember(Parent, ReadOnly); }
    protected internal virtual ModelSetMembers CreateModelSetMembers(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSetMembers(Parent, ReadOnly); }
    protected internal virtual ModelSetMemberHistory CreateModelSetMemberHistory(DataObjectBase Parent)
      { return new ModelSetMemberHistory(Parent); }
    protected internal virtual ModelSetMemberHistories CreateModelSetMemberHistories()
      { return new ModelSetMemberHistories(); }
    protected internal virtual ModelSetStep CreateModelSetStep(DataCollectionBase<ModelSetStep> Parent, bool ReadOnly)
      { return new ModelSetStep(Parent, ReadOnly); }
    protected internal virtual ModelSetSteps CreateModelSetSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSetSteps(Parent, ReadOnly); }
    protected internal virtual ModelSetStepHistory CreateModelSetStepHistory(DataObjectBase Parent)
      { return new ModelSetStepHistory(Parent); }
    protected internal virtual ModelSetStepHistories CreateModelSetStepHistories()
      { return new ModelSetStepHistories(); }
    /// <summary>
    /// ModelSQLList follows the full four-method pattern. Its history record, like the others, is
    /// given a parent but no ReadOnly flag.
    /// </summary>
    protected internal virtual ModelSQLList CreateModelSQLList(DataCollectionBase<ModelSQLList> Parent, bool ReadOnly)
      { return new ModelSQLList(Parent, ReadOnly); }
    protected internal virtual ModelSQLLists CreateModelSQLLists(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSQLLists(Parent, ReadOnly); }
    protected internal virtual ModelSQLListHistory CreateModelSQLListHistory(DataObjectBase Parent)
      { return new ModelSQLListHistory(Parent); }
    protected internal virtual ModelSQLListHistories CreateModelSQLListHistories()
      { return new ModelSQLListHistories(); }
    protected internal virtual ModelStoredProcedure CreateModelStoredProcedure(DataCollectionBase<ModelStoredProcedure> Parent, bool ReadOnly)
      { return new ModelStoredProcedure(Parent, ReadOnly); }
    protected internal virtual ModelStoredProcedures CreateModelStoredProcedures(DataObjectBase Parent, bool ReadOnly)
      { return new ModelStoredProcedures(Parent, ReadOnly); }
    protected internal virtual ModelStoredProcedureHistory CreateModelStoredProcedureHistory(DataObjectBase Parent)
      { return new ModelStoredProcedureHistory(Parent); }
    protected internal virtual ModelStoredProcedureHistories CreateModelStoredProcedureHistories()
      { return new ModelStoredProcedureHistories(); }
    /// <summary>
    /// A derived factory for tests can override only this method to return a prepared
    /// ModelStoredProcedureParameter, while every other kind is still built normally.
    /// </summary>
    protected internal virtual ModelStoredProcedureParameter CreateModelStoredProcedureParameter(DataCollectionBase<ModelStoredProcedureParameter> Parent, bool ReadOnly)
      { return new ModelStoredProcedureParameter(Parent, ReadOnly); }
    protected internal virtual ModelStoredProcedureParameters CreateModelStoredProcedureParameters(DataObjectBase Parent, bool ReadOnly)
      { return new ModelStoredProcedureParameters(Parent, ReadOnly); }
    protected internal virtual ModelStoredProcedureParameterHistory CreateModelStoredProcedureParameterHistory(DataObjectBase Parent)
      { return new ModelStoredProcedureParameterHistory(Parent); }
    protected internal virtual ModelStoredProcedureParameterHistories CreateModelStoredProcedureParameterHistories()
      { return new ModelStoredProcedureParameterHistories(); }
    /// <summary>
    /// Subcube items and subcube steps are separate kinds. Overriding CreateModelSubcube does not
    /// change the objects CreateModelSubcubeStep returns.
    /// </summary>
    protected internal virtual ModelSubcube CreateModelSubcube(DataCollectionBase<ModelSubcube> Parent, bool ReadOnly)
      { return new ModelSubcube(Parent, ReadOnly); }
    protected internal virtual ModelSubcubes CreateModelSubcubes(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSubcubes(Parent, ReadOnly); }
    protected internal virtual ModelSubcubeHistory CreateModelSubcubeHistory(DataObjectBase Parent)
      { return new ModelSubcubeHistory(Parent); }
    protected internal virtual ModelSubcubeHistories CreateModelSubcubeHistories()
      { return new ModelSubcubeHistories(); }
    protected internal virtual ModelSubcubeStep CreateModelSubcubeStep(DataCollectionBase<ModelSubcubeStep> Parent, bool ReadOnly)
      { return new ModelSubcubeStep(Parent, ReadOnly); }
    protected internal virtual ModelSubcubeSteps CreateModelSubcubeSteps(DataObjectBase Parent, bool ReadOnly)
      { return new ModelSubcubeSteps(Parent, ReadOnly); }
    protected internal virtual ModelSubcubeStepHistory CreateModelSubcubeStepHistory(DataObjectBase Parent)
      { return new ModelSubcubeStepHistory(Parent); }
    protected internal virtual ModelSubcubeStepHistories CreateModelSubcubeStepHistories()
      { return new ModelSubcubeStepHistories(); }
    /// <summary>
    /// ModelTable, ModelAttributeTable and ModelDimensionAttributeTable each have their own
    /// factories. A change to one table kind does not spread to the others.
    /// </summary>
    protected internal virtual ModelTable CreateModelTable(DataCollectionBase<ModelTable> Parent, bool ReadOnly)
      { return new ModelTable(Parent, ReadOnly); }
    protected internal virtual ModelTables CreateModelTables(DataObjectBase Parent, bool ReadOnly)
      { return new ModelTables(Parent, ReadOnly); }
    protected internal virtual ModelTableHistory CreateModelTableHistory(DataObjectBase Parent)
      { return new ModelTableHistory(Parent); }
    protected internal virtual ModelTableHistories CreateModelTableHistories()
      { return new ModelTableHistories(); }
    /// <summary>
    /// View items are separate from application views. Each has its own four factories and its own
    /// history types.
    /// </summary>
    protected internal virtual ModelView CreateModelView(DataCollectionBase<ModelView> Parent, bool ReadOnly)
      { return new ModelView(Parent, ReadOnly); }
    protected internal virtual ModelViews CreateModelViews(DataObjectBase Parent, bool ReadOnly)
      { return new ModelViews(Parent, ReadOnly); }
    protected internal virtual ModelViewHistory CreateModelViewHistory(DataObjectBase Parent)
      { return new ModelViewHistory(Parent); }
    protected internal virtual ModelViewHistories CreateModelViewHistories()
      { return new ModelViewHistories(); }
    /// <summary>
    /// ProjectCommand is the only kind here without the Model prefix, but it follows the same
    /// shape: a typed collection parent for items and a DataObjectBase parent for the collection
    /// and history.
    /// </summary>
    protected internal virtual ProjectCommand CreateProjectCommand(DataCollectionBase<ProjectCommand> Parent, bool ReadOnly)
      { return new ProjectCommand(Parent, ReadOnly); }
    protected internal virtual ProjectCommands CreateProjectCommands(DataObjectBase Parent, bool ReadOnly)
      { return new ProjectCommands(Parent, ReadOnly); }
    protected internal virtual ProjectCommandHistory CreateProjectCommandHistory(DataObjectBase Parent)
      { return new ProjectCommandHistory(Parent); }
    /// <summary>
    /// Like the other history containers, this one is created with no parent and no ReadOnly flag,
    /// so whatever state it starts in is set by its own constructor.
    /// </summary>
    protected internal virtual ProjectCommandHistories CreateProjectCommandHistories()
      { return new ProjectCommandHistories(); }
  }
}
