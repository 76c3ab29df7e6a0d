using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Olap;



namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// OLE-DB for OLAP driver.
    /// </summary>
    public interface IOlapDatabase : IDatabase
    {
        #region Properties

        /// <summary>
        /// Gets or sets OLAP text encoding.
        /// </summary>
        OlapTextEncoding OlapTextEncoding { get; set; }

        /// <summary>
        /// Gets or sets OLAP integrated security.
        /// </summary>
        OlapIntegratedSecurity OlapIntegratedSecurity { get; set; }

        /// <summary>
        /// Gets OLAP data source info.
        /// </summary>
        string DataSourceInfo { get; }

        /// <summary>
        /// Gets conditional info.
        /// </summary>
        string ConditionalInfo { get; }

        /// <summary>
        /// Gets catalog name.
        /// </summary>
        string CatalogName { get; }

        /// <summary>
        /// Gets default cube name.
        /// </summary>
        string DefaultCubeName { get; }

        /// <summary>
        /// Gets default dimension name.
        /// </summary>
        string DefaultDimensionName { get; }

        /// <summary>
        /// Reports whether the named cube accepts writeback. Unknown is returned when this cannot
        /// be determined.
        /// </summary>
        Olap.CubeWritableState IsCubeWritableState(string uname);

        /// <summary>
        /// Engine behind the connection, which decides the engine-specific behaviour.
        /// </summary>
        OlapEngine OlapEngine { get; }

        /// <summary>
        /// True when the server handles decimal values.
        /// </summary>
        bool DecimalSupport { get; }
        #endregion
    }
}
