/*
 * Creates database-source and project metadata objects, such as providers, authentications, data
 * types, data sources, aliases and cube or dimension attributes, with one overridable method per
 * type. No method reads or writes any field, and each returns a new instance, so calls can come in
 * any order. Collection methods pass the given DataObjectBase parent to the collection's
 * constructor, while plain objects are built without an owner. A derived factory overrides single
 * methods to return its own subtypes and inherits the rest unchanged. The using directive brings
 * in ObjectId for the data-source method's parameter type.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// Instances hold no state, so one factory can serve any number of callers; replacing a type
    /// means deriving from this class and overriding its Create method.
    /// </summary>
    public class ClassFactoryDatabaseSource
    {

        /// <summary>
        /// Only this assembly or a derived class can construct the factory.
        /// </summary>
        protected internal ClassFactoryDatabaseSource()
        { }

        /// <summary>
        /// Authentication types have only object and collection methods, with no history pair.
        /// </summary>
        protected internal virtual DatabaseAuthenticationType CreateDatabaseAuthenticationType()
        {
            return new DatabaseAuthenticationType();
        }

        /// <summary>
        /// The parent reaches the collection's constructor unchanged; this method adds no check of
        /// its own.
        /// </summary>
        protected internal virtual DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(DataObjectBase parent)
        {
            return new DatabaseAuthenticationTypes(parent);
        }

        /// <summary>
        /// Returns a new provider with default construction and no owner.
        /// </summary>
        protected internal virtual DatabaseProvider CreateDatabaseProvider()
        {
            return new DatabaseProvider();
        }

        protected internal virtual DatabaseProviders CreateDatabaseProviders(DataObjectBase parent)
        {
            return new DatabaseProviders(parent);
        }

        /// <summary>
        /// History entries take the parent; the history collection method below does not.
        /// </summary>
        protected internal virtual DatabaseProviderHistory CreateDatabaseProviderHistory(DataObjectBase parent)
        {
            return new DatabaseProviderHistory(parent);
        }

        protected internal virtual DatabaseProviderHistories CreateDatabaseProviderHistories()
        {
            return new DatabaseProviderHistories();
        }

        /// <summary>
        /// Provider authentications follow the same four-method layout as providers.
        /// </summary>
        protected internal virtual DatabaseProviderAuthentication CreateDatabaseProviderAuthentication()
        {
            return new DatabaseProviderAuthentication();
        }

        /// <summary>
        /// The given parent becomes the owner of the new authentication collection.
        /// </summary>
        protected internal virtual DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(DataObjectBase parent)
        {
            return new DatabaseProviderAuthentications(parent);
        }

        protected internal virtual DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(DataObjectBase parent)
        {
            return new DatabaseProviderAuthenticationHistory(parent);
        }

        protected internal virtual DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories()
        {
            return new DatabaseProviderAuthenticationHistories();
        }

        /// <summary>
        /// Plain data-type object, built without an owner.
        /// </summary>
        protected internal virtual DatabaseProviderDataType CreateDatabaseProviderDataType()
        {
            return new DatabaseProviderDataType();
        }

        protected internal virtual DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(DataObjectBase parent)
        {
            return new DatabaseProviderDataTypes(parent);
        }

        /// <summary>
        /// The data-type history entry is tied to its parent at construction.
        /// </summary>
        protected internal virtual DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(DataObjectBase parent)
        {
            return new DatabaseProviderDataTypeHistory(parent);
        }

        protected internal virtual DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories()
        {
            return new DatabaseProviderDataTypeHistories();
        }

        /// <summary>
        /// Provider types follow the full four-method layout, unlike the authentication types
        /// above.
        /// </summary>
        protected internal virtual DatabaseProviderType CreateDatabaseProviderType()
        {
            return new DatabaseProviderType();
        }

        protected internal virtual DatabaseProviderTypes CreateDatabaseProviderTypes(DataObjectBase parent)
        {
            return new DatabaseProviderTypes(parent);
        }

        protected internal virtual DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(DataObjectBase parent)
        {
            return new DatabaseProviderTypeHistory(parent);
        }

        /// <summary>
        /// Returns an ownerless history collection.
        /// </summary>
        protected internal virtual DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories()
        {
            return new DatabaseProviderTypeHistories();
        }

        /// <summary>
        /// Creates a global data source with no owner.
        /// </summary>
        protected internal virtual GlobalDataSource CreateGlobalDataSource()
        {
            return new GlobalDataSource();
        }

        /// <summary>
        /// Each call makes a separate collection bound to the given parent.
        /// </summary>
        protected internal virtual GlobalDataSources CreateGlobalDataSources(DataObjectBase parent)
        {
            return new GlobalDataSources(parent);
        }

        protected internal virtual GlobalDataSourceHistory CreateGlobalDataSourceHistory(DataObjectBase parent)
        {
            return new GlobalDataSourceHistory(parent);
        }

        protected internal virtual GlobalDataSourceHistories CreateGlobalDataSourceHistories()
        {
            return new GlobalDataSourceHistories();
        }

        /// <summary>
        /// A new alias object on each call.
        /// </summary>
        protected internal virtual ProjectAlias CreateProjectAlias()
        {
            return new ProjectAlias();
        }

        /// <summary>
        /// The collection type name ProjectAliass is used as declared.
        /// </summary>
        protected internal virtual ProjectAliass CreateProjectAliass(DataObjectBase parent)
        {
            return new ProjectAliass(parent);
        }

        protected internal virtual ProjectAliasHistory CreateProjectAliasHistory(DataObjectBase parent)
        {
            return new ProjectAliasHistory(parent);
        }

        protected internal virtual ProjectAliasHistories CreateProjectAliasHistories()
        {
            return new ProjectAliasHistories();
        }

        /// <summary>
        /// Cache types have only object and collection methods.
        /// </summary>
        protected internal virtual ProjectCacheType CreateProjectCacheType()
        {
            return new ProjectCacheType();
        }

        protected internal virtual ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase parent)
        {
            return new ProjectCacheTypes(parent);
        }

        /// <summary>
        /// A new cube attribute with no owner.
        /// </summary>
        protected internal virtual ProjectCubeAttribute CreateProjectCubeAttribute()
        {
            return new ProjectCubeAttribute();
        }

        protected internal virtual ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase parent)
        {
            return new ProjectCubeAttributes(parent);
        }

        /// <summary>
        /// The cube attribute history entry receives the parent directly.
        /// </summary>
        protected internal virtual ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(DataObjectBase parent)
        {
            return new ProjectCubeAttributeHistory(parent);
        }

        protected internal virtual ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories()
        {
            return new ProjectCubeAttributeHistories();
        }

        protected internal virtual ProjectDataSource CreateProjectDataSource(ObjectId idIDDatabaseProvider)
        {
            return new ProjectDataSource();
        }

        /// <summary>
        /// The data-source collection is bound to the given parent when built.
        /// </summary>
        protected internal virtual ProjectDataSources CreateProjectDataSources(DataObjectBase parent)
        {
            return new ProjectDataSources(parent);
        }

        protected internal virtual ProjectDataSourceHistory CreateProjectDataSourceHistory(DataObjectBase parent)
        {
            return new ProjectDataSourceHistory(parent);
        }

        protected internal virtual ProjectDataSourceHistories CreateProjectDataSourceHistories()
        {
            return new ProjectDataSourceHistories();
        }

        /// <summary>
        /// Returns a new data-source setting object with no owner.
        /// </summary>
        protected internal virtual ProjectDataSourceSetting CreateProjectDataSourceSetting()
        {
            return new ProjectDataSourceSetting();
        }

        protected internal virtual ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase parent)
        {
            return new ProjectDataSourceSettings(parent);
        }

        /// <summary>
        /// History entries for settings take their parent at construction.
        /// </summary>
        protected internal virtual ProjectDataSourceSettingHistory CreateProjectDataSourceSettingHistory(DataObjectBase parent)
        {
            return new ProjectDataSourceSettingHistory(parent);
        }

        protected internal virtual ProjectDataSourceSettingHistories CreateProjectDataSourceSettingHistories()
        {
            return new ProjectDataSourceSettingHistories();
        }

        /// <summary>
        /// Plain dimension attribute, built without a parent.
        /// </summary>
        protected internal virtual ProjectDimensionAttribute CreateProjectDimensionAttribute()
        {
            return new ProjectDimensionAttribute();
        }

        /// <summary>
        /// Owner-bound collection of dimension attributes.
        /// </summary>
        protected internal virtual ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase parent)
        {
            return new ProjectDimensionAttributes(parent);
        }

        protected internal virtual ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(DataObjectBase parent)
        {
            return new ProjectDimensionAttributeHistory(parent);
        }

        /// <summary>
        /// Returns an ownerless history collection.
        /// </summary>
        protected internal virtual ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories()
        {
            return new ProjectDimensionAttributeHistories();
        }

    }

}
