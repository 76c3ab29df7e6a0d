/*
 * Creates the database-source family of tree objects: authentication types, database providers and
 * their authentications, data types and provider types, and project aliases, cache types, cube and
 * dimension attributes, data sources and data source settings. Each product comes from a protected
 * internal virtual method, so a subclass can swap any one type for a derived type. Entry creators
 * receive the typed owning collection and a read-only flag. Collection creators receive the owning
 * object and the flag. History creators receive just the parent or nothing. The class holds no
 * fields, and every call returns a new object.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.DataCollection;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.SharedInfo;
using AlnoLix.Tools;
using AppCtx = ZalneZa.Common.Application.ApplicationContext;
using ObjectId = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
    public class ClassFactoryDatabaseSource
    {
        /// <summary>
        /// Only this assembly or a derived factory can create an instance.
        /// </summary>
        protected internal ClassFactoryDatabaseSource()
        { }
        /// <summary>
        /// Because the parent is typed as DataCollectionBase&lt;DatabaseAuthenticationType&gt;, an
        /// entry can only be created for a collection of its own type.
        /// </summary>
        protected internal virtual DatabaseAuthenticationType CreateDatabaseAuthenticationType(DataCollectionBase<DatabaseAuthenticationType> Parent, bool ReadOnly)
        {
            DatabaseAuthenticationType ret = default(DatabaseAuthenticationType);
            ret = new DatabaseAuthenticationType(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Parent is a DataObjectBase and is not checked here, so a null parent reaches the
        /// constructor as is.
        /// </summary>
        protected internal virtual DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(DataObjectBase Parent, bool ReadOnly)
        {
            DatabaseAuthenticationTypes ret = default(DatabaseAuthenticationTypes);
            ret = new DatabaseAuthenticationTypes(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Declaring with default() and then assigning is the same as returning the new provider
        /// directly; an override may return any subclass.
        /// </summary>
        protected internal virtual DatabaseProvider CreateDatabaseProvider(DataCollectionBase<DatabaseProvider> Parent, bool ReadOnly)
        {
            DatabaseProvider ret = default(DatabaseProvider);
            ret = new DatabaseProvider(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Overriding this creator does not change CreateDatabaseProvider; the entry and its
        /// collection are replaced independently.
        /// </summary>
        protected internal virtual DatabaseProviders CreateDatabaseProviders(DataObjectBase Parent, bool ReadOnly)
        {
            DatabaseProviders ret = default(DatabaseProviders);
            ret = new DatabaseProviders(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// History entries get their parent object only; no read-only flag applies to them.
        /// </summary>
        protected internal virtual DatabaseProviderHistory CreateDatabaseProviderHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderHistory(Parent);
        }

        /// <summary>
        /// The history collection is created with no root or parent, so those are not supplied
        /// here.
        /// </summary>
        protected internal virtual DatabaseProviderHistories CreateDatabaseProviderHistories()
        {
            return new DatabaseProviderHistories();
        }

        /// <summary>
        /// Parent and ReadOnly pass straight into the DatabaseProviderAuthentication constructor.
        /// </summary>
        protected internal virtual DatabaseProviderAuthentication CreateDatabaseProviderAuthentication(DataCollectionBase<DatabaseProviderAuthentication> Parent, bool ReadOnly)
        {
            DatabaseProviderAuthentication ret = default(DatabaseProviderAuthentication);
            ret = new DatabaseProviderAuthentication(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Returns a new collection per call; two calls with the same parent give two separate
        /// instances.
        /// </summary>
        protected internal virtual DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(DataObjectBase Parent, bool ReadOnly)
        {
            DatabaseProviderAuthentications ret = default(DatabaseProviderAuthentications);
            ret = new DatabaseProviderAuthentications(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderAuthenticationHistory(Parent);
        }

        protected internal virtual DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories()
        {
            return new DatabaseProviderAuthenticationHistories();
        }

        /// <summary>
        /// Data type entries follow the same shape: a typed parent collection and a read-only flag,
        /// both passed on unchanged.
        /// </summary>
        protected internal virtual DatabaseProviderDataType CreateDatabaseProviderDataType(DataCollectionBase<DatabaseProviderDataType> Parent, bool ReadOnly)
        {
            DatabaseProviderDataType ret = default(DatabaseProviderDataType);
            ret = new DatabaseProviderDataType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(DataObjectBase Parent, bool ReadOnly)
        {
            DatabaseProviderDataTypes ret = default(DatabaseProviderDataTypes);
            ret = new DatabaseProviderDataTypes(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Builds one data type history entry around the given parent.
        /// </summary>
        protected internal virtual DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderDataTypeHistory(Parent);
        }

        protected internal virtual DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories()
        {
            return new DatabaseProviderDataTypeHistories();
        }

        /// <summary>
        /// Provider type entries are created the same way as the other entries; no default values
        /// are set in the factory.
        /// </summary>
        protected internal virtual DatabaseProviderType CreateDatabaseProviderType(DataCollectionBase<DatabaseProviderType> Parent, bool ReadOnly)
        {
            DatabaseProviderType ret = default(DatabaseProviderType);
            ret = new DatabaseProviderType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual DatabaseProviderTypes CreateDatabaseProviderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            DatabaseProviderTypes ret = default(DatabaseProviderTypes);
            ret = new DatabaseProviderTypes(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderTypeHistory(Parent);
        }

        protected internal virtual DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories()
        {
            return new DatabaseProviderTypeHistories();
        }

        /// <summary>
        /// The project alias family has an entry, a collection, a history entry and a history
        /// collection creator.
        /// </summary>
        protected internal virtual ProjectAlias CreateProjectAlias(DataCollectionBase<ProjectAlias> Parent, bool ReadOnly)
        {
            ProjectAlias ret = default(ProjectAlias);
            ret = new ProjectAlias(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// ProjectAliass is the collection type's declared name, and overrides must use the same
        /// signature.
        /// </summary>
        protected internal virtual ProjectAliass CreateProjectAliass(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectAliass ret = default(ProjectAliass);
            ret = new ProjectAliass(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectAliasHistory CreateProjectAliasHistory(DataObjectBase Parent)
        {
            return new ProjectAliasHistory(Parent);
        }

        protected internal virtual ProjectAliasHistories CreateProjectAliasHistories()
        {
            return new ProjectAliasHistories();
        }

        /// <summary>
        /// Cache type entries take the typed collection and read-only flag like the other entries.
        /// </summary>
        protected internal virtual ProjectCacheType CreateProjectCacheType(DataCollectionBase<ProjectCacheType> Parent, bool ReadOnly)
        {
            ProjectCacheType ret = default(ProjectCacheType);
            ret = new ProjectCacheType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectCacheTypes ret = default(ProjectCacheTypes);
            ret = new ProjectCacheTypes(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Cube attribute entries are built directly from Parent and ReadOnly.
        /// </summary>
        protected internal virtual ProjectCubeAttribute CreateProjectCubeAttribute(DataCollectionBase<ProjectCubeAttribute> Parent, bool ReadOnly)
        {
            ProjectCubeAttribute ret = default(ProjectCubeAttribute);
            ret = new ProjectCubeAttribute(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectCubeAttributes ret = default(ProjectCubeAttributes);
            ret = new ProjectCubeAttributes(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(DataObjectBase Parent)
        {
            return new ProjectCubeAttributeHistory(Parent);
        }

        protected internal virtual ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories()
        {
            return new ProjectCubeAttributeHistories();
        }

        protected internal virtual ProjectDataSource CreateProjectDataSource(DataCollectionBase<ProjectDataSource> Parent, Guid idIDDatabaseProvider, bool ReadOnly)
        {
            ProjectDataSource ret = default(ProjectDataSource);
            ret = new ProjectDataSource(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// The data source collection takes the same Parent and ReadOnly arguments as every other
        /// collection creator.
        /// </summary>
        protected internal virtual ProjectDataSources CreateProjectDataSources(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectDataSources ret = default(ProjectDataSources);
            ret = new ProjectDataSources(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectDataSourceHistory CreateProjectDataSourceHistory(DataObjectBase Parent)
        {
            return new ProjectDataSourceHistory(Parent);
        }

        protected internal virtual ProjectDataSourceHistories CreateProjectDataSourceHistories()
        {
            return new ProjectDataSourceHistories();
        }

        /// <summary>
        /// Data source setting entries take their typed parent collection and read-only flag.
        /// </summary>
        protected internal virtual ProjectDataSourceSetting CreateProjectDataSourceSetting(DataCollectionBase<ProjectDataSourceSetting> Parent, bool ReadOnly)
        {
            ProjectDataSourceSetting ret = default(ProjectDataSourceSetting);
            ret = new ProjectDataSourceSetting(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectDataSourceSettings ret = default(ProjectDataSourceSettings);
            ret = new ProjectDataSourceSettings(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectDataSourceSettingHistory CreateProjectDataSourceSettingHistory(DataObjectBase Parent)
        {
            return new ProjectDataSourceSettingHistory(Parent);
        }

        protected internal virtual ProjectDataSourceSettingHistories CreateProjectDataSourceSettingHistories()
        {
            return new ProjectDataSourceSettingHistories();
        }

        /// <summary>
        /// Dimension attribute entries are created like cube attribute entries: parent collection
        /// and read-only flag passed on.
        /// </summary>
        protected internal virtual ProjectDimensionAttribute CreateProjectDimensionAttribute(DataCollectionBase<ProjectDimensionAttribute> Parent, bool ReadOnly)
        {
            ProjectDimensionAttribute ret = default(ProjectDimensionAttribute);
            ret = new ProjectDimensionAttribute(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectDimensionAttributes ret = default(ProjectDimensionAttributes);
            ret = new ProjectDimensionAttributes(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// History entry for a dimension attribute, built from the parent object alone.
        /// </summary>
        protected internal virtual ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(DataObjectBase Parent)
        {
            return new ProjectDimensionAttributeHistory(Parent);
        }

        /// <summary>
        /// The final history collection creator also takes no arguments and returns an empty new
        /// instance.
        /// </summary>
        protected internal virtual ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories()
        {
            return new ProjectDimensionAttributeHistories();
        }
    }
}
