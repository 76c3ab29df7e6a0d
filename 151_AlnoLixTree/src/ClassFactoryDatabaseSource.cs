/*
 * Constructs the tree's database-source and project-setup objects through virtual creator methods
 * that each return a new instance, so a derived factory can swap in subclasses. Item creators take
 * a DataCollectionBase parent and a ReadOnly flag, collection creators take a DataObjectBase owner
 * and the flag, History creators take only an owner, and Histories creators take nothing. No
 * fields are held, so calls share no state and can come in any order. The System import supplies
 * the Guid type used by the ProjectDataSource creator.
 */
using System;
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
    /// Stateless factory; overriding a virtual creator in a derived class changes what every caller
    /// of that creator receives, with no change needed in the callers.
    /// </summary>
    public  class ClassFactoryDatabaseSource
    {
		/// <summary>
		/// Reachable only from this assembly or from derived factories, so instances come from code
		/// that knows which factory variant to use.
		/// </summary>
		protected internal ClassFactoryDatabaseSource()
        {
        }

		/// <summary>
		/// DatabaseAuthenticationType has only the item and collection creators here, with no
		/// History or Histories methods.
		/// </summary>
		protected internal virtual DatabaseAuthenticationType CreateDatabaseAuthenticationType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new DatabaseAuthenticationType(Parent, ReadOnly);
        }        

		protected internal virtual DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new DatabaseAuthenticationTypes(Parent, ReadOnly);
        }

		protected internal virtual DatabaseProvider CreateDatabaseProvider(DataCollectionBase Parent, bool ReadOnly)
        {
            return new DatabaseProvider(Parent, ReadOnly);
        }        

		protected internal virtual DatabaseProviders CreateDatabaseProviders(DataObjectBase Parent, bool ReadOnly)
        {
            return new DatabaseProviders(Parent, ReadOnly);
        }

		/// <summary>
		/// Takes just the owning object; no ReadOnly flag is involved when creating a
		/// DatabaseProviderHistory.
		/// </summary>
		protected internal virtual DatabaseProviderHistory CreateDatabaseProviderHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderHistory(Parent);
        }

		protected internal virtual DatabaseProviderHistories CreateDatabaseProviderHistories()
        {
            return new DatabaseProviderHistories();
        }

		protected internal virtual DatabaseProviderAuthentication CreateDatabaseProviderAuthentication(DataCollectionBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderAuthentication(Parent, ReadOnly);
        }        

		protected internal virtual DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(DataObjectBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderAuthentications(Parent, ReadOnly);
        }

		protected internal virtual DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderAuthenticationHistory(Parent);
        }

		protected internal virtual DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories()
        {
            return new DatabaseProviderAuthenticationHistories();
        }

		protected internal virtual DatabaseProviderDataType CreateDatabaseProviderDataType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderDataType(Parent, ReadOnly);
        }        

		protected internal virtual DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderDataTypes(Parent, ReadOnly);
        }

		protected internal virtual DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderDataTypeHistory(Parent);
        }

		protected internal virtual DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories()
        {
            return new DatabaseProviderDataTypeHistories();
        }

		/// <summary>
		/// DatabaseProviderType, unlike DatabaseAuthenticationType, has the full set of four
		/// creators, including History support.
		/// </summary>
		protected internal virtual DatabaseProviderType CreateDatabaseProviderType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderType(Parent, ReadOnly);
        }        

		protected internal virtual DatabaseProviderTypes CreateDatabaseProviderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new DatabaseProviderTypes(Parent, ReadOnly);
        }

		protected internal virtual DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(DataObjectBase Parent)
        {
            return new DatabaseProviderTypeHistory(Parent);
        }

		protected internal virtual DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories()
        {
            return new DatabaseProviderTypeHistories();
        }

		protected internal virtual ProjectAlias CreateProjectAlias(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectAlias(Parent, ReadOnly);
        }        

		/// <summary>
		/// The collection type ProjectAliass is used as named; the creator's name follows the
		/// type's name letter for letter.
		/// </summary>
		protected internal virtual ProjectAliass CreateProjectAliass(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectAliass(Parent, ReadOnly);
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
		/// ProjectCacheType is the second kind in this factory with only item and collection
		/// creators.
		/// </summary>
		protected internal virtual ProjectCacheType CreateProjectCacheType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectCacheType(Parent, ReadOnly);
        }        

		protected internal virtual ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectCacheTypes(Parent, ReadOnly);
        }

		protected internal virtual ProjectCubeAttribute CreateProjectCubeAttribute(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectCubeAttribute(Parent, ReadOnly);
        }        

		protected internal virtual ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectCubeAttributes(Parent, ReadOnly);
        }

		protected internal virtual ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(DataObjectBase Parent)
        {
            return new ProjectCubeAttributeHistory(Parent);
        }

		protected internal virtual ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories()
        {
            return new ProjectCubeAttributeHistories();
        }

		/// <summary>
		/// Unlike every other creator in this factory, this one takes a Guid between Parent and
		/// ReadOnly. An override must repeat that three-parameter list exactly, or it will not
		/// replace this method.
		/// </summary>
		protected internal virtual ProjectDataSource CreateProjectDataSource(DataCollectionBase Parent, Guid idIDDatabaseProvider, bool ReadOnly)
        {
            return new ProjectDataSource(Parent, ReadOnly);
        }        

		protected internal virtual ProjectDataSources CreateProjectDataSources(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectDataSources(Parent, ReadOnly);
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
		/// ProjectDataSourceSetting goes back to the usual two-argument item signature without a
		/// Guid, even though its name is close to ProjectDataSource.
		/// </summary>
		protected internal virtual ProjectDataSourceSetting CreateProjectDataSourceSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectDataSourceSetting(Parent, ReadOnly);
        }        

		protected internal virtual ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectDataSourceSettings(Parent, ReadOnly);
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
		/// Same four-creator layout as ProjectCubeAttribute above; the two attribute kinds share no
		/// code and are overridden separately.
		/// </summary>
		protected internal virtual ProjectDimensionAttribute CreateProjectDimensionAttribute(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectDimensionAttribute(Parent, ReadOnly);
        }        

		protected internal virtual ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectDimensionAttributes(Parent, ReadOnly);
        }

		protected internal virtual ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(DataObjectBase Parent)
        {
            return new ProjectDimensionAttributeHistory(Parent);
        }

		/// <summary>
		/// Final creator; it returns a new ProjectDimensionAttributeHistories on each call, with no
		/// parent supplied.
		/// </summary>
		protected internal virtual ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories()
        {
            return new ProjectDimensionAttributeHistories();
        }
    }
}
