namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The method name suffix to use within the generated stored procedure name.
    /// Do not change any value as the name is defined by the stored procedures.
    /// </summary>
    internal enum SelectSpCode
    {
        /// <summary>
        /// SelectId selected as stored procedure name.
        /// </summary>
        SelectId = 1,
        
        /// <summary>
        /// SelectWhere selected as stored procedure name.
        /// </summary>
        SelectWhere = 2,
        
        /// <summary>
        /// SelectStatus selected as stored procedure name.
        /// </summary>
        SelectStatus = 3,

        /// <summary>
        /// SelectExtended selected as stored procedure name.
        /// </summary>
        SelectExtended = 4,

        /// <summary>
        /// SelectHistory selected as stored procedure name.
        /// </summary>
        SelectHistory = 5,

        /// <summary>
        /// SelectExtendedHistory selected as stored procedure name.
        /// </summary>
        SelectExtendedHistory = 6,

        /// <summary>
        /// SelectBlanco selected as stored procedure name.
        /// </summary>
        SelectBlanco = 7,

        /// <summary>
        /// SelectVersion selected as stored procedure name.
        /// </summary>
        SelectVersion = 8,

        /// <summary>
        /// SelectVisible selected as stored procedure name.
        /// </summary>
        SelectVisible = 9,

        /// <summary>
        /// SelectForRefresh selected as stored procedure name.
        /// </summary>
        SelectForRefresh = 10,
        
        /// <summary>
        /// SelectVersionPage selected as stored procedure name.
        /// </summary>
        SelectVersionPage = 11
    }
}
