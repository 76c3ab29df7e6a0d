/*
 * Keeps one exception factory per provider type behind a shared singleton instance. Get asks that
 * instance for the object for a provider type. CreateNewObject takes the factory from
 * DatabaseAccessFactory for that provider and calls Init on it when it derives from
 * DatabaseExceptionFactoryBase.
 */
namespace ZalneZa.Common.Database.Common
{
	using Exceptions;
	internal class DatabaseExceptionFactory : DatabaseSingletonFactory<DatabaseExceptionFactory, ProviderType, IDatabaseExceptionFactory>
	{
		private DatabaseExceptionFactory()
		{
		}

		public static IDatabaseExceptionFactory Get(ProviderType providerType)
		{
			return Instance.GetOrAddObject(providerType);
		}

		protected override IDatabaseExceptionFactory CreateNewObject(ProviderType key)
		{
			var factory = DatabaseAccessFactory.GetByProviderType(key).DatabaseExceptionFactory;
			if (factory is DatabaseExceptionFactoryBase)
			{
				(factory as DatabaseExceptionFactoryBase).Init();
			}
			return factory;
		}

		private static DatabaseExceptionFactory Instance
		{
			get
			{
				return GetInstance(() => new DatabaseExceptionFactory());
			}
		}
	}
}
