using System;

using ZalneZa.Common;
using ZalneZa.Log;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
    /// ClassFactoryModelling class.
    /// </summary>
    // ReSharper disable once PartialTypeWithSinglePart
    public class ClassFactoryModelling
    {
		#region Instantiation.

		/// <summary>
		/// .ctor.
		/// </summary>
		protected internal ClassFactoryModelling()
        {
        }

		#endregion //Instantiation.

		#region Business Logic Methods.

		/// <summary>
		/// Get instance of Model type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual Model CreateModel()
        {
            // Each call builds a new Model and keeps no cache, so two calls never share an
            // instance. The method is virtual so a subclass can return a derived Model instead.
            return new Model();
        }

        /// <summary>
        /// Get instance of Models type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual Models CreateModels(DataObjectBase parent)
        {
            // The parent is passed to the collection unchanged and is not checked for null here;
            // whatever rule applies to a null parent is the Models constructor's own.
            return new Models(parent);
        }

        /// <summary>
        /// Get instance of ModelHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelHistory CreateModelHistory(DataObjectBase parent)
        {
            // A history record takes the same kind of parent as the collection, while the Model
            // item itself is built without one.
            return new ModelHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelHistories CreateModelHistories()
        {
            // The histories collection takes no parent, unlike Models, so its owner has to be set
            // elsewhere if it needs one.
            return new ModelHistories();
        }


		/// <summary>
		/// Get instance of ModelApplicationView type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelApplicationView CreateModelApplicationView()
        {
            // Overriding this changes every ModelApplicationView created through the factory, as
            // long as callers go through this method and not the constructor.
            return new ModelApplicationView();
        }

        /// <summary>
        /// Get instance of ModelApplicationViews type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelApplicationViews CreateModelApplicationViews(DataObjectBase parent)
        {
            // The parent is forwarded as given; this method adds no check and no default.
            return new ModelApplicationViews(parent);
        }

        /// <summary>
        /// Get instance of ModelApplicationViewHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelApplicationViewHistory CreateModelApplicationViewHistory(DataObjectBase parent)
        {
            // Each call returns a fresh history record bound to the supplied parent.
            return new ModelApplicationViewHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelApplicationViewHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelApplicationViewHistories CreateModelApplicationViewHistories()
        {
            // The histories collection is created without a parent.
            return new ModelApplicationViewHistories();
        }


		/// <summary>
		/// Get instance of ModelAttribute type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelAttribute CreateModelAttribute()
        {
            // The item is created without a parent; a parent is only passed for collections and
            // history records.
            return new ModelAttribute();
        }

        /// <summary>
        /// Get instance of ModelAttributes type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributes CreateModelAttributes(DataObjectBase parent)
        {
            // The parent is forwarded unchanged, with no null check at this level.
            return new ModelAttributes(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelAttributeHistory CreateModelAttributeHistory(DataObjectBase parent)
        {
            // Each call returns a separate history record for the given parent.
            return new ModelAttributeHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributeHistories CreateModelAttributeHistories()
        {
            // The collection is created without a parent, like every other histories collection
            // here.
            return new ModelAttributeHistories();
        }


		/// <summary>
		/// Get instance of ModelAttributeTable type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelAttributeTable CreateModelAttributeTable()
        {
            // This is virtual so a subclass can substitute a derived ModelAttributeTable.
            return new ModelAttributeTable();
        }

        /// <summary>
        /// Get instance of ModelAttributeTables type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributeTables CreateModelAttributeTables(DataObjectBase parent)
        {
            // The parent is handed straight to the collection's constructor.
            return new ModelAttributeTables(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeTableHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelAttributeTableHistory CreateModelAttributeTableHistory(DataObjectBase parent)
        {
            // Each call creates a new history record tied to the supplied parent.
            return new ModelAttributeTableHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeTableHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributeTableHistories CreateModelAttributeTableHistories()
        {
            // The collection is created without a parent.
            return new ModelAttributeTableHistories();
        }


		/// <summary>
		/// Get instance of ModelAttributeTableMap type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelAttributeTableMap CreateModelAttributeTableMap()
        {
            // Each call returns a new map instance; nothing is reused.
            return new ModelAttributeTableMap();
        }

        /// <summary>
        /// Get instance of ModelAttributeTableMaps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributeTableMaps CreateModelAttributeTableMaps(DataObjectBase parent)
        {
            // The parent is forwarded as given.
            return new ModelAttributeTableMaps(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeTableMapHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelAttributeTableMapHistory CreateModelAttributeTableMapHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelAttributeTableMapHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelAttributeTableMapHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelAttributeTableMapHistories CreateModelAttributeTableMapHistories()
        {
            // The collection is created without a parent.
            return new ModelAttributeTableMapHistories();
        }


		/// <summary>
		/// Get instance of ModelCube type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelCube CreateModelCube()
        {
            // This is virtual so a subclass can supply its own ModelCube type.
            return new ModelCube();
        }

        /// <summary>
        /// Get instance of ModelCubes type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubes CreateModelCubes(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new ModelCubes(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelCubeHistory CreateModelCubeHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the given parent.
            return new ModelCubeHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeHistories CreateModelCubeHistories()
        {
            // The collection is created without a parent.
            return new ModelCubeHistories();
        }


		/// <summary>
		/// Get instance of ModelCubeDimension type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelCubeDimension CreateModelCubeDimension()
        {
            // Each call returns a new cube dimension instance.
            return new ModelCubeDimension();
        }

        /// <summary>
        /// Get instance of ModelCubeDimensions type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeDimensions CreateModelCubeDimensions(DataObjectBase parent)
        {
            // The parent is forwarded with no validation here.
            return new ModelCubeDimensions(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeDimensionHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelCubeDimensionHistory CreateModelCubeDimensionHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelCubeDimensionHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeDimensionHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeDimensionHistories CreateModelCubeDimensionHistories()
        {
            // The collection is created without a parent.
            return new ModelCubeDimensionHistories();
        }


		/// <summary>
		/// Get instance of ModelCubeRule type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelCubeRule CreateModelCubeRule()
        {
            // Each call returns a new rule instance, which can be replaced by overriding this
            // method.
            return new ModelCubeRule();
        }

        /// <summary>
        /// Get instance of ModelCubeRules type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeRules CreateModelCubeRules(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelCubeRules(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeRuleHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelCubeRuleHistory CreateModelCubeRuleHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the given parent.
            return new ModelCubeRuleHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeRuleHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeRuleHistories CreateModelCubeRuleHistories()
        {
            // The collection is created without a parent.
            return new ModelCubeRuleHistories();
        }


		/// <summary>
		/// Get instance of ModelCubeStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelCubeStep CreateModelCubeStep()
        {
            // Each call returns a new step instance.
            return new ModelCubeStep();
        }

        /// <summary>
        /// Get instance of ModelCubeSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeSteps CreateModelCubeSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelCubeSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelCubeStepHistory CreateModelCubeStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelCubeStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelCubeStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelCubeStepHistories CreateModelCubeStepHistories()
        {
            // The collection is created without a parent.
            return new ModelCubeStepHistories();
        }


		/// <summary>
		/// Get instance of ModelDimension type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDimension CreateModelDimension()
        {
            // This is virtual so a subclass can supply a derived ModelDimension.
            return new ModelDimension();
        }

        /// <summary>
        /// Get instance of ModelDimensions type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensions CreateModelDimensions(DataObjectBase parent)
        {
            // The parent is forwarded unchanged to the collection.
            return new ModelDimensions(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDimensionHistory CreateModelDimensionHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the given parent.
            return new ModelDimensionHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionHistories CreateModelDimensionHistories()
        {
            // The collection is created without a parent.
            return new ModelDimensionHistories();
        }


		/// <summary>
		/// Get instance of ModelDimensionAttributeTable type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDimensionAttributeTable CreateModelDimensionAttributeTable()
        {
            // Each call returns a new instance.
            return new ModelDimensionAttributeTable();
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTables type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionAttributeTables CreateModelDimensionAttributeTables(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDimensionAttributeTables(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTableHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDimensionAttributeTableHistory CreateModelDimensionAttributeTableHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDimensionAttributeTableHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTableHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionAttributeTableHistories CreateModelDimensionAttributeTableHistories()
        {
            // The collection is created without a parent.
            return new ModelDimensionAttributeTableHistories();
        }


		/// <summary>
		/// Get instance of ModelDimensionAttributeTableStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDimensionAttributeTableStep CreateModelDimensionAttributeTableStep()
        {
            // Each call returns a new instance.
            return new ModelDimensionAttributeTableStep();
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTableSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionAttributeTableSteps CreateModelDimensionAttributeTableSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDimensionAttributeTableSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTableStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDimensionAttributeTableStepHistory CreateModelDimensionAttributeTableStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDimensionAttributeTableStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionAttributeTableStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionAttributeTableStepHistories CreateModelDimensionAttributeTableStepHistories()
        {
            // The collection is created without a parent.
            return new ModelDimensionAttributeTableStepHistories();
        }


		/// <summary>
		/// Get instance of ModelDimensionStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDimensionStep CreateModelDimensionStep()
        {
            // Each call returns a new instance.
            return new ModelDimensionStep();
        }

        /// <summary>
        /// Get instance of ModelDimensionSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionSteps CreateModelDimensionSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDimensionSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDimensionStepHistory CreateModelDimensionStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDimensionStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDimensionStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionStepHistories CreateModelDimensionStepHistories()
        {
            // The collection is created without a parent.
            return new ModelDimensionStepHistories();
        }


		/// <summary>
		/// Get instance of ModelDimensionType type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDimensionType CreateModelDimensionType()
        {
            // ModelDimensionType has only an item and a collection factory here, with no history
            // factories, unlike most types in this class.
            return new ModelDimensionType();
        }

        /// <summary>
        /// Get instance of ModelDimensionTypes type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDimensionTypes CreateModelDimensionTypes(DataObjectBase parent)
        {
            // The parent is forwarded unchanged, and this factory offers no matching history
            // collection.
            return new ModelDimensionTypes(parent);
        }


		/// <summary>
		/// Get instance of ModelDocumentationExcel type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDocumentationExcel CreateModelDocumentationExcel()
        {
            // Each call returns a new instance.
            return new ModelDocumentationExcel();
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcels type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationExcels CreateModelDocumentationExcels(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDocumentationExcels(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcelHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDocumentationExcelHistory CreateModelDocumentationExcelHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDocumentationExcelHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcelHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationExcelHistories CreateModelDocumentationExcelHistories()
        {
            // The collection is created without a parent.
            return new ModelDocumentationExcelHistories();
        }


		/// <summary>
		/// Get instance of ModelDocumentationExcelStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDocumentationExcelStep CreateModelDocumentationExcelStep()
        {
            // Each call returns a new instance.
            return new ModelDocumentationExcelStep();
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcelSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationExcelSteps CreateModelDocumentationExcelSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDocumentationExcelSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcelStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDocumentationExcelStepHistory CreateModelDocumentationExcelStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDocumentationExcelStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationExcelStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationExcelStepHistories CreateModelDocumentationExcelStepHistories()
        {
            // The collection is created without a parent.
            return new ModelDocumentationExcelStepHistories();
        }


		/// <summary>
		/// Get instance of ModelDocumentationWord type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelDocumentationWord CreateModelDocumentationWord()
        {
            // Each call returns a new instance.
            return new ModelDocumentationWord();
        }

        /// <summary>
        /// Get instance of ModelDocumentationWords type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationWords CreateModelDocumentationWords(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelDocumentationWords(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationWordHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelDocumentationWordHistory CreateModelDocumentationWordHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelDocumentationWordHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelDocumentationWordHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelDocumentationWordHistories CreateModelDocumentationWordHistories()
        {
            // The collection is created without a parent.
            return new ModelDocumentationWordHistories();
        }


		/// <summary>
		/// Get instance of ModelField type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelField CreateModelField()
        {
            // Each call returns a new field instance.
            return new ModelField();
        }

        /// <summary>
        /// Get instance of ModelFields type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelFields CreateModelFields(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelFields(parent);
        }

        /// <summary>
        /// Get instance of ModelFieldHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelFieldHistory CreateModelFieldHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelFieldHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelFieldHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelFieldHistories CreateModelFieldHistories()
        {
            // The collection is created without a parent.
            return new ModelFieldHistories();
        }


		/// <summary>
		/// Get instance of ModelImportExport type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelImportExport CreateModelImportExport()
        {
            // Each call returns a new instance.
            return new ModelImportExport();
        }

        /// <summary>
        /// Get instance of ModelImportExports type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelImportExports CreateModelImportExports(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelImportExports(parent);
        }

        /// <summary>
        /// Get instance of ModelImportExportHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelImportExportHistory CreateModelImportExportHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelImportExportHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelImportExportHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelImportExportHistories CreateModelImportExportHistories()
        {
            // The collection is created without a parent.
            return new ModelImportExportHistories();
        }


		/// <summary>
		/// Get instance of ModelImportExportColumn type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelImportExportColumn CreateModelImportExportColumn()
        {
            // Each call returns a new column instance.
            return new ModelImportExportColumn();
        }

        /// <summary>
        /// Get instance of ModelImportExportColumns type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelImportExportColumns CreateModelImportExportColumns(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelImportExportColumns(parent);
        }

        /// <summary>
        /// Get instance of ModelImportExportColumnHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelImportExportColumnHistory CreateModelImportExportColumnHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelImportExportColumnHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelImportExportColumnHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelImportExportColumnHistories CreateModelImportExportColumnHistories()
        {
            // The collection is created without a parent.
            return new ModelImportExportColumnHistories();
        }


		/// <summary>
		/// Get instance of ModelMember type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelMember CreateModelMember()
        {
            // Each call returns a new member instance.
            return new ModelMember();
        }

        /// <summary>
        /// Get instance of ModelMembers type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMembers CreateModelMembers(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelMembers(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelMemberHistory CreateModelMemberHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelMemberHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMemberHistories CreateModelMemberHistories()
        {
            // The collection is created without a parent.
            return new ModelMemberHistories();
        }


		/// <summary>
		/// Get instance of ModelMemberAttributeValue type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelMemberAttributeValue CreateModelMemberAttributeValue()
        {
            // Each call returns a new instance.
            return new ModelMemberAttributeValue();
        }

        /// <summary>
        /// Get instance of ModelMemberAttributeValues type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMemberAttributeValues CreateModelMemberAttributeValues(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelMemberAttributeValues(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberAttributeValueHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelMemberAttributeValueHistory CreateModelMemberAttributeValueHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelMemberAttributeValueHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberAttributeValueHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMemberAttributeValueHistories CreateModelMemberAttributeValueHistories()
        {
            // The collection is created without a parent.
            return new ModelMemberAttributeValueHistories();
        }


		/// <summary>
		/// Get instance of ModelMemberRelation type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelMemberRelation CreateModelMemberRelation()
        {
            // Each call returns a new relation instance.
            return new ModelMemberRelation();
        }

        /// <summary>
        /// Get instance of ModelMemberRelations type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMemberRelations CreateModelMemberRelations(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelMemberRelations(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberRelationHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelMemberRelationHistory CreateModelMemberRelationHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelMemberRelationHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelMemberRelationHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelMemberRelationHistories CreateModelMemberRelationHistories()
        {
            // The collection is created without a parent.
            return new ModelMemberRelationHistories();
        }


		/// <summary>
		/// Get instance of ModelParameterFile type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelParameterFile CreateModelParameterFile()
        {
            // Each call returns a new instance.
            return new ModelParameterFile();
        }

        /// <summary>
        /// Get instance of ModelParameterFiles type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelParameterFiles CreateModelParameterFiles(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelParameterFiles(parent);
        }

        /// <summary>
        /// Get instance of ModelParameterFileHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelParameterFileHistory CreateModelParameterFileHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelParameterFileHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelParameterFileHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelParameterFileHistories CreateModelParameterFileHistories()
        {
            // The collection is created without a parent.
            return new ModelParameterFileHistories();
        }


		/// <summary>
		/// Get instance of ModelReplication type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplication CreateModelReplication()
        {
            // This is virtual so a subclass can supply a derived ModelReplication.
            return new ModelReplication();
        }

        /// <summary>
        /// Get instance of ModelReplications type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplications CreateModelReplications(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelReplications(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelReplicationHistory CreateModelReplicationHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelReplicationHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationHistories CreateModelReplicationHistories()
        {
            // The collection is created without a parent.
            return new ModelReplicationHistories();
        }


		/// <summary>
		/// Get instance of ModelReplicationItem type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplicationItem CreateModelReplicationItem()
        {
            // Each call returns a new instance.
            return new ModelReplicationItem();
        }

        /// <summary>
        /// Get instance of ModelReplicationItems type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationItems CreateModelReplicationItems(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelReplicationItems(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationItemHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelReplicationItemHistory CreateModelReplicationItemHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelReplicationItemHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationItemHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationItemHistories CreateModelReplicationItemHistories()
        {
            // The collection is created without a parent.
            return new ModelReplicationItemHistories();
        }


		/// <summary>
		/// Get instance of ModelReplicationItemParameter type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplicationItemParameter CreateModelReplicationItemParameter()
        {
            // Each call returns a new instance.
            return new ModelReplicationItemParameter();
        }

        /// <summary>
        /// Get instance of ModelReplicationItemParameters type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationItemParameters CreateModelReplicationItemParameters(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelReplicationItemParameters(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationItemParameterHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelReplicationItemParameterHistory CreateModelReplicationItemParameterHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelReplicationItemParameterHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationItemParameterHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationItemParameterHistories CreateModelReplicationItemParameterHistories()
        {
            // The collection is created without a parent.
            return new ModelReplicationItemParameterHistories();
        }


		/// <summary>
		/// Get instance of ModelReplicationItemType type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplicationItemType CreateModelReplicationItemType()
        {
            // Like ModelDimensionType, this type has no history factories in this class.
            return new ModelReplicationItemType();
        }

        /// <summary>
        /// Get instance of ModelReplicationItemTypes type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationItemTypes CreateModelReplicationItemTypes(DataObjectBase parent)
        {
            // The parent is forwarded unchanged, and this factory offers no matching history
            // collection.
            return new ModelReplicationItemTypes(parent);
        }


		/// <summary>
		/// Get instance of ModelReplicationVariable type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplicationVariable CreateModelReplicationVariable()
        {
            // Each call returns a new instance.
            return new ModelReplicationVariable();
        }

        /// <summary>
        /// Get instance of ModelReplicationVariables type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationVariables CreateModelReplicationVariables(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelReplicationVariables(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationVariableHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelReplicationVariableHistory CreateModelReplicationVariableHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelReplicationVariableHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationVariableHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationVariableHistories CreateModelReplicationVariableHistories()
        {
            // The collection is created without a parent.
            return new ModelReplicationVariableHistories();
        }


		/// <summary>
		/// Get instance of ModelReplicationVariableSet type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelReplicationVariableSet CreateModelReplicationVariableSet()
        {
            // Each call returns a new instance.
            return new ModelReplicationVariableSet();
        }

        /// <summary>
        /// Get instance of ModelReplicationVariableSets type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationVariableSets CreateModelReplicationVariableSets(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelReplicationVariableSets(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationVariableSetHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelReplicationVariableSetHistory CreateModelReplicationVariableSetHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelReplicationVariableSetHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelReplicationVariableSetHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelReplicationVariableSetHistories CreateModelReplicationVariableSetHistories()
        {
            // The collection is created without a parent.
            return new ModelReplicationVariableSetHistories();
        }


		/// <summary>
		/// Get instance of ModelRule type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelRule CreateModelRule()
        {
            // This is virtual so a subclass can supply a derived ModelRule.
            return new ModelRule();
        }

        /// <summary>
        /// Get instance of ModelRules type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRules CreateModelRules(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelRules(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelRuleHistory CreateModelRuleHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelRuleHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRuleHistories CreateModelRuleHistories()
        {
            // The collection is created without a parent.
            return new ModelRuleHistories();
        }


		/// <summary>
		/// Get instance of ModelRuleGroup type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelRuleGroup CreateModelRuleGroup()
        {
            // Each call returns a new instance.
            return new ModelRuleGroup();
        }

        /// <summary>
        /// Get instance of ModelRuleGroups type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRuleGroups CreateModelRuleGroups(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelRuleGroups(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleGroupHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelRuleGroupHistory CreateModelRuleGroupHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelRuleGroupHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleGroupHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRuleGroupHistories CreateModelRuleGroupHistories()
        {
            // The collection is created without a parent.
            return new ModelRuleGroupHistories();
        }


		/// <summary>
		/// Get instance of ModelRuleParameter type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelRuleParameter CreateModelRuleParameter()
        {
            // Each call returns a new instance.
            return new ModelRuleParameter();
        }

        /// <summary>
        /// Get instance of ModelRuleParameters type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRuleParameters CreateModelRuleParameters(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelRuleParameters(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleParameterHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelRuleParameterHistory CreateModelRuleParameterHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelRuleParameterHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelRuleParameterHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelRuleParameterHistories CreateModelRuleParameterHistories()
        {
            // The collection is created without a parent.
            return new ModelRuleParameterHistories();
        }


		/// <summary>
		/// Get instance of ModelScript type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelScript CreateModelScript()
        {
            // This is virtual so a subclass can supply a derived ModelScript.
            return new ModelScript();
        }

        /// <summary>
        /// Get instance of ModelScripts type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelScripts CreateModelScripts(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelScripts(parent);
        }

        /// <summary>
        /// Get instance of ModelScriptHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelScriptHistory CreateModelScriptHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelScriptHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelScriptHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelScriptHistories CreateModelScriptHistories()
        {
            // The collection is created without a parent.
            return new ModelScriptHistories();
        }


		/// <summary>
		/// Get instance of ModelScriptParameter type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelScriptParameter CreateModelScriptParameter()
        {
            // Each call returns a new instance.
            return new ModelScriptParameter();
        }

        /// <summary>
        /// Get instance of ModelScriptParameters type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelScriptParameters CreateModelScriptParameters(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelScriptParameters(parent);
        }

        /// <summary>
        /// Get instance of ModelScriptParameterHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelScriptParameterHistory CreateModelScriptParameterHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelScriptParameterHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelScriptParameterHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelScriptParameterHistories CreateModelScriptParameterHistories()
        {
            // The collection is created without a parent.
            return new ModelScriptParameterHistories();
        }


		/// <summary>
		/// Get instance of ModelSet type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSet CreateModelSet()
        {
            // Each call returns a new instance.
            return new ModelSet();
        }

        /// <summary>
        /// Get instance of ModelSets type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSets CreateModelSets(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSets(parent);
        }

        /// <summary>
        /// Get instance of ModelSetHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSetHistory CreateModelSetHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSetHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSetHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSetHistories CreateModelSetHistories()
        {
            // The collection is created without a parent.
            return new ModelSetHistories();
        }


		/// <summary>
		/// Get instance of ModelSetMember type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSetMember CreateModelSetMember()
        {
            // Each call returns a new instance.
            return new ModelSetMember();
        }

        /// <summary>
        /// Get instance of ModelSetMembers type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSetMembers CreateModelSetMembers(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSetMembers(parent);
        }

        /// <summary>
        /// Get instance of ModelSetMemberHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSetMemberHistory CreateModelSetMemberHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSetMemberHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSetMemberHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSetMemberHistories CreateModelSetMemberHistories()
        {
            // The collection is created without a parent.
            return new ModelSetMemberHistories();
        }


		/// <summary>
		/// Get instance of ModelSetStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSetStep CreateModelSetStep()
        {
            // Each call returns a new instance.
            return new ModelSetStep();
        }

        /// <summary>
        /// Get instance of ModelSetSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSetSteps CreateModelSetSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSetSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelSetStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSetStepHistory CreateModelSetStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSetStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSetStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSetStepHistories CreateModelSetStepHistories()
        {
            // The collection is created without a parent.
            return new ModelSetStepHistories();
        }


		/// <summary>
		/// Get instance of ModelSQLList type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSQLList CreateModelSQLList()
        {
            // Each call returns a new instance.
            return new ModelSQLList();
        }

        /// <summary>
        /// Get instance of ModelSQLLists type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSQLLists CreateModelSQLLists(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSQLLists(parent);
        }

        /// <summary>
        /// Get instance of ModelSQLListHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSQLListHistory CreateModelSQLListHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSQLListHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSQLListHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSQLListHistories CreateModelSQLListHistories()
        {
            // The collection is created without a parent.
            return new ModelSQLListHistories();
        }


		/// <summary>
		/// Get instance of ModelStoredProcedure type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelStoredProcedure CreateModelStoredProcedure()
        {
            // Each call returns a new instance.
            return new ModelStoredProcedure();
        }

        /// <summary>
        /// Get instance of ModelStoredProcedures type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelStoredProcedures CreateModelStoredProcedures(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelStoredProcedures(parent);
        }

        /// <summary>
        /// Get instance of ModelStoredProcedureHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelStoredProcedureHistory CreateModelStoredProcedureHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelStoredProcedureHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelStoredProcedureHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelStoredProcedureHistories CreateModelStoredProcedureHistories()
        {
            // The collection is created without a parent.
            return new ModelStoredProcedureHistories();
        }


		/// <summary>
		/// Get instance of ModelStoredProcedureParameter type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelStoredProcedureParameter CreateModelStoredProcedureParameter()
        {
            // Each call returns a new instance.
            return new ModelStoredProcedureParameter();
        }

        /// <summary>
        /// Get instance of ModelStoredProcedureParameters type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelStoredProcedureParameters CreateModelStoredProcedureParameters(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelStoredProcedureParameters(parent);
        }

        /// <summary>
        /// Get instance of ModelStoredProcedureParameterHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelStoredProcedureParameterHistory CreateModelStoredProcedureParameterHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelStoredProcedureParameterHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelStoredProcedureParameterHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelStoredProcedureParameterHistories CreateModelStoredProcedureParameterHistories()
        {
            // The collection is created without a parent.
            return new ModelStoredProcedureParameterHistories();
        }


		/// <summary>
		/// Get instance of ModelSubcube type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSubcube CreateModelSubcube()
        {
            // Each call returns a new instance.
            return new ModelSubcube();
        }

        /// <summary>
        /// Get instance of ModelSubcubes type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSubcubes CreateModelSubcubes(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSubcubes(parent);
        }

        /// <summary>
        /// Get instance of ModelSubcubeHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSubcubeHistory CreateModelSubcubeHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSubcubeHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSubcubeHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSubcubeHistories CreateModelSubcubeHistories()
        {
            // The collection is created without a parent.
            return new ModelSubcubeHistories();
        }


		/// <summary>
		/// Get instance of ModelSubcubeStep type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelSubcubeStep CreateModelSubcubeStep()
        {
            // Each call returns a new instance.
            return new ModelSubcubeStep();
        }

        /// <summary>
        /// Get instance of ModelSubcubeSteps type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSubcubeSteps CreateModelSubcubeSteps(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelSubcubeSteps(parent);
        }

        /// <summary>
        /// Get instance of ModelSubcubeStepHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelSubcubeStepHistory CreateModelSubcubeStepHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelSubcubeStepHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelSubcubeStepHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelSubcubeStepHistories CreateModelSubcubeStepHistories()
        {
            // The collection is created without a parent.
            return new ModelSubcubeStepHistories();
        }


		/// <summary>
		/// Get instance of ModelTable type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelTable CreateModelTable()
        {
            // Each call returns a new table instance.
            return new ModelTable();
        }

        /// <summary>
        /// Get instance of ModelTables type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelTables CreateModelTables(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelTables(parent);
        }

        /// <summary>
        /// Get instance of ModelTableHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelTableHistory CreateModelTableHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelTableHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelTableHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelTableHistories CreateModelTableHistories()
        {
            // The collection is created without a parent.
            return new ModelTableHistories();
        }


		/// <summary>
		/// Get instance of ModelView type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ModelView CreateModelView()
        {
            // Each call returns a new view instance.
            return new ModelView();
        }

        /// <summary>
        /// Get instance of ModelViews type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelViews CreateModelViews(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ModelViews(parent);
        }

        /// <summary>
        /// Get instance of ModelViewHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ModelViewHistory CreateModelViewHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ModelViewHistory(parent);
        }

        /// <summary>
        /// Get instance of ModelViewHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ModelViewHistories CreateModelViewHistories()
        {
            // The collection is created without a parent.
            return new ModelViewHistories();
        }


		/// <summary>
		/// Get instance of ProjectCommand type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ProjectCommand CreateProjectCommand()
        {
            // This type lives in the modelling factory even though its name carries no Model
            // prefix, so overrides for it belong in a subclass of this class.
            return new ProjectCommand();
        }

        /// <summary>
        /// Get instance of ProjectCommands type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ProjectCommands CreateProjectCommands(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ProjectCommands(parent);
        }

        /// <summary>
        /// Get instance of ProjectCommandHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ProjectCommandHistory CreateProjectCommandHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ProjectCommandHistory(parent);
        }

        /// <summary>
        /// Get instance of ProjectCommandHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ProjectCommandHistories CreateProjectCommandHistories()
        {
            // The collection is created without a parent.
            return new ProjectCommandHistories();
        }
		#endregion //Business Logic Methods.
	}
}
