/*
 * Builds a bulk load request by chaining calls, then runs it to fill a collection. The constructor
 * derives selection settings from the base ones, prefixes every "@@" in their existing custom
 * filters with the root type's properties-owner identifier, and stores them in a BulkLoadSettings
 * together with the root object id. The explicit IBulkGeneralLoad and IBulkCollectionLoad methods
 * add join definitions or filters to those settings and return the same instance. Each one first
 * checks the BulkLoadType given at construction, so a General instance accepts only general calls
 * and a ForLoading instance only collection calls. LoadBulkData queries
 * Repository.Data.SelectObjectsInBulk, groups the rows by object type, and hands them to the
 * collection while those types are registered for bulk loading. Load is left to subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
    /// <summary>
    /// Provides an API for the bulk collection data loading
    /// </summary>
    public abstract class BulkLoadFactory : IBulkGeneralLoad, IBulkCollectionLoad
    {
        /// <summary>
        /// Set once in the constructor. CheckAccess compares it with the type each interface method
        /// requires.
        /// </summary>
        private BulkLoadType _bulkLoadType;

        /// <summary>
        /// Holds the request as it grows. Every Join and Where call adds to it, and LoadBulkData
        /// and GetSelectionSettingsForResultCollection read it.
        /// </summary>
        private BulkLoadSettings _bulkLoadSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkLoadFactory" /> class.
        /// </summary>
        /// <param name="bulkLoadType">Type of the bulk load.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="baseSelectionSettings">The base selection settings.</param>
        /// <param name="loadingType">The loading type.</param>
        /// <param name="returnType">The return type.</param>
        internal BulkLoadFactory(BulkLoadType bulkLoadType, Repository repository,
                                 ObjectDescriptor objectType, SelectionSettings baseSelectionSettings,
                                 DataLoadingType loadingType, DataReturnType returnType)
        {
            _bulkLoadType = bulkLoadType;
            this.Repository = repository;
            // The rewriting below works on a new SelectionSettings built from the base.
            // PreparePropertyCondition(true) here is matched by PreparePropertyCondition(false)
            // when the result collection's settings are built.
            var specializedSelectionSettings = new SelectionSettings(baseSelectionSettings);
            specializedSelectionSettings.PreparePropertyCondition(true);

            PrepareCustomFilters(specializedSelectionSettings, objectType);
            _bulkLoadSettings = new BulkLoadSettings(objectType.Id, specializedSelectionSettings,
                                                     loadingType, returnType);
        }

        internal Repository Repository { get; private set; }

        #region IBulkGeneralLoad Members

        /// <summary>
        /// General joins use the condition the caller supplies, whereas the collection joins below
        /// derive theirs from object dependencies.
        /// </summary>
        IBulkGeneralLoad IBulkGeneralLoad.Join(ObjectDescriptor objectType, SelectionFilter joinCondition,
                                               DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.General, objectType, BulkLoadJoinType.Join,
                                joinCondition, loadingType, returnType);
            return this;
        }

        IBulkGeneralLoad IBulkGeneralLoad.LeftJoin(ObjectDescriptor objectType, SelectionFilter joinCondition,
                                                   DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.General, objectType, BulkLoadJoinType.LeftJoin,
                                joinCondition, loadingType, returnType);
            return this;
        }

        IBulkGeneralLoad IBulkGeneralLoad.RightJoin(ObjectDescriptor objectType, SelectionFilter joinCondition,
                                                    DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.General, objectType, BulkLoadJoinType.RightJoin,
                                joinCondition, loadingType, returnType);
            return this;
        }

        IBulkGeneralLoad IBulkGeneralLoad.CrossJoin(ObjectDescriptor objectType,
                                                    DataLoadingType loadingType, DataReturnType returnType)
        {
            // A general cross join stores a null condition.
            AppendJoinWithCheck(BulkLoadType.General, objectType, BulkLoadJoinType.CrossJoin,
                                null, loadingType, returnType);
            return this;
        }

        IBulkGeneralLoad IBulkGeneralLoad.NaturalJoin(ObjectDescriptor objectType, SelectionFilter joinCondition,
                                                      DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.General, objectType, BulkLoadJoinType.NaturalJoin,
                                joinCondition, loadingType, returnType);
            return this;
        }

        IBulkGeneralLoad IBulkGeneralLoad.Where(SelectionFilter selectionFilter)
        {
            CheckAccess(BulkLoadType.General);
            // The filter is stored as its string form and, unlike the filters present at
            // construction, is not passed through the "@@" prefixing.
            // GetSelectionSettingsForResultCollection later scans these strings.
            _bulkLoadSettings.SelectionSettings.CustomFilters.Add(selectionFilter.ToString());
            return this;
        }

        #endregion

        #region IBulkCollectionLoad Members

        IBulkCollectionLoad IBulkCollectionLoad.Join(ObjectDescriptor objectType,
                                                           DataLoadingType loadingType, DataReturnType returnType)
        {
            // The join condition is derived from a dependency whose child type is objectType. If
            // no dependency among the root type and the types joined so far matches,
            // GetDefaultSelectionFilter throws ArgumentException and nothing is added.
            AppendJoinWithCheck(BulkLoadType.ForLoading, objectType, BulkLoadJoinType.Join,
                                GetDefaultSelectionFilter(objectType), loadingType, returnType);
            return this;
        }

        IBulkCollectionLoad IBulkCollectionLoad.LeftJoin(ObjectDescriptor objectType,
                                                                DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.ForLoading, objectType, BulkLoadJoinType.LeftJoin,
                                GetDefaultSelectionFilter(objectType), loadingType, returnType);
            return this;
        }

        IBulkCollectionLoad IBulkCollectionLoad.RightJoin(ObjectDescriptor objectType,
                                                                 DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.ForLoading, objectType, BulkLoadJoinType.RightJoin,
                                GetDefaultSelectionFilter(objectType), loadingType, returnType);
            return this;
        }

        IBulkCollectionLoad IBulkCollectionLoad.CrossJoin(ObjectDescriptor objectType,
                                                                 DataLoadingType loadingType, DataReturnType returnType)
        {
            // In contrast to the general CrossJoin, a collection cross join also gets a default
            // dependency filter.
            AppendJoinWithCheck(BulkLoadType.ForLoading, objectType, BulkLoadJoinType.CrossJoin,
                                GetDefaultSelectionFilter(objectType), loadingType, returnType);
            return this;
        }

        IBulkCollectionLoad IBulkCollectionLoad.NaturalJoin(ObjectDescriptor objectType,
                                                                   DataLoadingType loadingType, DataReturnType returnType)
        {
            AppendJoinWithCheck(BulkLoadType.ForLoading, objectType, BulkLoadJoinType.NaturalJoin,
                                GetDefaultSelectionFilter(objectType), loadingType, returnType);
            return this;
        }
        #endregion

        /// <summary>
        /// Perform the bulk data loading
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Checks the access.
        /// </summary>
        /// <param name="bulkLoadType">Type of the bulk load.</param>
        /// <exception cref="ArgumentException"></exception>
        private void CheckAccess(BulkLoadType bulkLoadType)
        {
            // The exception message names the required type, for example "...only for the
            // 'General' bulk load type".
            if (_bulkLoadType != bulkLoadType)
            {
                throw new ArgumentException(string.Format("This method is intended only for the '{0}' bulk load type",
                                                          bulkLoadType));
            }
        }

        /// <summary>
        /// Appends the join with check.
        /// </summary>
        /// <param name="allowedType">Type of the allowed.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="joinType">Type of the join.</param>
        /// <param name="joinCondition">The join condition.</param>
        /// <param name="loadingType">The loading type.</param>
        /// <param name="returnType">The return type.</param>
        private void AppendJoinWithCheck(BulkLoadType allowedType, ObjectDescriptor objectType,
                                         BulkLoadJoinType joinType, SelectionFilter joinCondition,
                                         DataLoadingType loadingType, DataReturnType returnType)
        {
            // The access check runs before the append, so a rejected call leaves JoinDefinitions
            // unchanged.
            CheckAccess(allowedType);
            _bulkLoadSettings.JoinDefinitions.Add(new BulkLoadJoinDefinition(objectType.Id, joinType, joinCondition,
                                                                             loadingType, returnType));
        }

        /// <summary>
        /// Performs the actual collection data loading
        /// </summary>
        /// <param name="bulkLoadingCollectionAccess">The internal bulk loading collection access.</param>
        /// <param name="propertyOwner">The property owner.</param>
        /// <param name="partlyLoaded">if set to <c>true</c> the data is expeted to be partly loaded.</param>
        internal void LoadBulkData(IBulkLoadingCollectionAccess bulkLoadingCollectionAccess,
                                                 PropertyOwnerDescriptor propertyOwner, bool partlyLoaded = false)
        {
            // The whole request is sent in one query, and the flat rows that come back are grouped
            // per object type before anything reaches the collection.
            var unwrappedData = this.Repository.Data.SelectObjectsInBulk(_bulkLoadSettings);
            var groupedData = GroupBulkData(unwrappedData);
            // The grouped types stay registered only for the using block. Disposal ends the
            // registration even when Init or LoadDataFromBulk throws.
            using (this.Repository.RegisterObjectsForBulkLoading(groupedData.Keys))
            {
                // Init must come before LoadDataFromBulk so that the collection holds its filtered
                // selection settings and partial-load flag when the rows arrive.
                bulkLoadingCollectionAccess.Init(GetSelectionSettingsForResultCollection(propertyOwner), partlyLoaded);
                bulkLoadingCollectionAccess.LoadDataFromBulk(groupedData);
            }
        }

        /// <summary>
        /// Groups the bulk data.
        /// </summary>
        /// <param name="bulkData">The unwrapped bulk data.</param>
        /// <returns></returns>
        private Dictionary<ObjectDescriptor, BulkLoadData> GroupBulkData(
            IEnumerable<BulkLoadTypedObjectData> bulkData)
        {
            Dictionary<ObjectDescriptor, BulkLoadData> groupedData = new Dictionary<ObjectDescriptor, BulkLoadData>();
            ObjectDescriptor objectType;
            foreach (BulkLoadTypedObjectData objectData in bulkData)
            {
                // Each row's type packet is unwrapped to an ObjectDescriptor and used as the key.
                // Only the LoadingType of the first row seen for a type is kept. For example, rows
                // typed A, B, A give A two rows and B one, and A keeps the first row's loading
                // type.
                objectType = objectData.ObjectTypePacket.Unwrap();
                if (!groupedData.ContainsKey(objectType))
                {
                    groupedData.Add(objectType, new BulkLoadData(objectData.LoadingType));
                }
                groupedData[objectType].Data.Add(objectData.Data);
            }

            return groupedData;
        }

        /// <summary>
        /// Gets the selection settings for result collection.
        /// </summary>
        /// <param name="propertyOwner">The property owner.</param>
        /// <returns></returns>
        private SelectionSettings GetSelectionSettingsForResultCollection(PropertyOwnerDescriptor propertyOwner)
        {
            // Starts from a copy with the property condition prepared for the result side and no
            // custom filters. It then keeps only the stored filters that belong to propertyOwner,
            // with that owner's "<identifier>." prefix removed.
            var selectionSettings = new SelectionSettings(_bulkLoadSettings.SelectionSettings);
            selectionSettings.PreparePropertyCondition(false);
            selectionSettings.CustomFilters.Clear();
            var isFirstSelection = true;

            foreach (var filter in _bulkLoadSettings.SelectionSettings.CustomFilters)
            {
                // This is a plain substring test, so the identifier may appear anywhere in the
                // filter text.
                if (filter.Contains(propertyOwner.Identifier))
                {
                    // A filter is kept only if it contains exactly two '#' characters. Filters
                    // with more or fewer are dropped even when they mention the owner.
                    if(filter.Count<char>(c => c == '#') == 2)
                    {
                        var newFilter = filter.Replace(propertyOwner.Identifier + ".", string.Empty);
                        if(isFirstSelection)
                        {
                            if(selectionSettings.Type == SelectionType.Advanced)
                            {
                                // For the first kept filter under Advanced selection, every "AND "
                                // in it is removed, not only a leading one. isFirstSelection is
                                // cleared after the first kept filter whatever the selection type.
                                newFilter = newFilter.Replace("AND ", string.Empty);
                            }
                            isFirstSelection = false;
                        }
                        selectionSettings.CustomFilters.Add(newFilter);
                    }
                }
            }

            return selectionSettings;
        }

        /// <summary>
        /// Gets the default selection filter.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        private SelectionFilter GetDefaultSelectionFilter(ObjectDescriptor objectType)
        {
            // Gathers dependencies from the root type first and then from each joined type in the
            // order the joins were added. That order decides which match FirstOrDefault picks.
            List<ObjectDependencyDescriptor> dependencies = new List<ObjectDependencyDescriptor>();
            dependencies.AddRange(_bulkLoadSettings.ObjectTypePacket.Unwrap().Dependencies);
            foreach (var join in _bulkLoadSettings.JoinDefinitions)
            {
                dependencies.AddRange(join.ObjectTypePacket.Unwrap().Dependencies);
            }

            // The first dependency whose ChildObjectType is objectType becomes the condition
            // ParentProperty = ChildProperty.
            var dependency = dependencies.FirstOrDefault(d => d.ChildObjectType == objectType);
            if (dependency != null)
            {
                return new SelectionFilter(dependency.ParentProperty,
                                           CompareLogic.Equal, dependency.ChildProperty);
            }
            else
            {
                // Thrown when neither the root type nor any joined type declares objectType as a
                // child.
                throw new ArgumentException("Cannot find proper dependency!");
            }
        }

        /// <summary>
        /// Prepares the custom filters.
        /// </summary>
        /// <param name="selectionSettings">The selection settings which contain the filters.</param>
        /// <param name="objectType">Type of the object.</param>
        private void PrepareCustomFilters(SelectionSettings selectionSettings, ObjectDescriptor objectType)
        {
            // The filters are copied to a separate list first, because the Clear on the next line
            // empties the collection they are read from.
            List<string> customFilters = new List<string>(selectionSettings.CustomFilters);
            selectionSettings.CustomFilters.Clear();
            // Each "@@" becomes "<identifier>.@@". For example, with identifier "Obj", a filter
            // "Name = @@" becomes "Name = Obj.@@".
            selectionSettings.CustomFilters.AddRange(customFilters.Select(filter => 
                filter.Replace("@@", string.Format("{0}.@@", objectType.PropertiesOwner.Identifier))));
        }
    }
}
