using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// This extension methods simplifies obtaining a connection string builder
    /// through an existing provider type.
    /// </summary>
    public static class ProviderTypeExtensions
    {
        /// <summary>
        /// Returns a new connection string builder for the specified type of provider.
        /// </summary>
        /// <param name="type">The type of provider connection to use.</param>
        /// <param name="dataSourceType">The type of data source to be used.</param>
        /// <param name="connectionString">The initial connection string to use in the builder.</param>
        /// <returns>A connection string buider instance which is dependent on the provided <paramref name="type"/> parameter.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// When <paramref name="type"/> is of an unknown value.
        /// </exception>.
        public static IConnectionStringBuilder ToBuilder(this ProviderType type, DataSourceType dataSourceType, string connectionString)
        {
            // Every overload funnels into ConnectionStrings.GetConnectionStringBuilder, so
            // behaviour for unknown provider types is decided there.
            return ConnectionStrings.GetConnectionStringBuilder(type, dataSourceType, connectionString);
        }

        /// <summary>
        /// Returns a new connection string builder for the specified type of provider,
        /// assuming the <see cref="DataSourceType.Ado"/> type of data source.
        /// </summary>
        /// <param name="type">The type of provider connection to use.</param>
        /// <param name="connectionString">The initial connection string to use in the builder.</param>
        /// <returns>A connection string buider instance which is dependent on the provided <paramref name="type"/> parameter.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// When <paramref name="type"/> is of an unknown value.
        /// </exception>.
        public static IConnectionStringBuilder ToBuilder(this ProviderType type, string connectionString)
        {
            // Convenience overload that fixes the data source type to Ado.
            return ConnectionStrings.GetConnectionStringBuilder(type, DataSourceType.Ado, connectionString);
        }

        /// <summary>
        /// Returns a new connection string builder for the specified type of provider.
        /// </summary>
        /// <param name="type">The type of provider connection to use.</param>
        /// <param name="dataSourceType">The type of data source to be used.</param>
        /// <returns>A connection string buider instance which is dependent on the provided <paramref name="type"/> parameter.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// When <paramref name="type"/> is of an unknown value.
        /// </exception>.
        public static IConnectionStringBuilder ToBuilder(this ProviderType type, DataSourceType dataSourceType)
        {
            // Passing null as the connection string yields a builder with no initial settings
            // taken from a string.
            return ConnectionStrings.GetConnectionStringBuilder(type, dataSourceType, null);
        }

        /// <summary>
        /// Returns a new connection string builder for the specified type of provider,
        /// assuming the <see cref="DataSourceType.Ado"/> type of data source.
        /// </summary>
        /// <param name="type">The type of provider connection to use.</param>
        /// <returns>A connection string buider instance which is dependent on the provided <paramref name="type"/> parameter.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// When <paramref name="type"/> is of an unknown value.
        /// </exception>.
        public static IConnectionStringBuilder ToBuilder(this ProviderType type)
        {
            // Shortest form: Ado data source and no initial connection string.
            return ConnectionStrings.GetConnectionStringBuilder(type, DataSourceType.Ado, null);
        }
    }
}
