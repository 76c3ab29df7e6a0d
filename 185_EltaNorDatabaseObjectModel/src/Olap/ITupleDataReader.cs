namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Summary description for ITupleDataReader.
    /// </summary>
    public interface ITupleDataReader : IOlapDataReader
    {
        /// <summary>
        /// Gets the current row number - used to determine at which precise row we 
        /// are at the moment
        /// </summary>
        int Ordinal {get;}
        /// <summary>
        /// Advances to the next record. By doing so changes current row used in 
        /// 
        /// </summary>
        bool Read();
        /// <summary>
        /// Closes datareader and releases used resources
        /// </summary>
        void Close();
        /// <summary>
        /// Closes the memory shared cached reader.
        /// </summary>
        void CloseCachedReader();
        /// <summary>
        /// Advances to the next record skipping <B>shift</B> records.
        /// </summary>
        /// <param name="shift">how many records to skip</param>
        bool Read(int shift);
        /// <summary>
        /// Returns ordinal of the dimension column. The returned ordinal is used by 
        /// functions retrieving member information.
        /// </summary>
        /// <param name="dimensionName">dimension name</param>
        /// <returns>returned value should be used as a parameter passed to functions 
        /// like GetMemberCaption. value -1 means dimension has not been found</returns>
        int GetDimensionOffset(string dimensionName);
        /// <summary>
        /// Returns number of rows returned in query
        /// </summary>
        /// <returns>number of rows</returns>
        int GetRowCount();
        /// <summary>
        /// Returns number of columns occupied by dimension in resulting rowset. The reason
        /// for such a function is the driver used to communicate with Analysis Server.
        /// It uses a form of optimization ( named Algebric Optimization) which
        /// simply says that :<br>
        /// - any non-related to any axis dimensions are provided to RowsetColumn only as a single value<br>
        /// - any dimension that is used on axis is duplicated in RowsetColumn if dimension is related to 
        /// more than one axis + one additional column representing the context (intersection of dimensions
        /// forms a 'tuple' and some columns are duplicated as mentioned above)
        /// GetDimensionOffset , GetColumnCountForDimension must NOT be used when special I/O operations 
        /// are required because are not known at the time of building the protocol or 
        /// are 'unknown' when forming the original query at all. Please refer to special OLAP data connection 
        /// classes in the connectors namespace of the Olap project. 
        /// </summary>
        /// <param name="dimName">dimension name</param>
        /// <returns>number of columns</returns>
        int GetColumnCountForDimension(string dimName);
        /// <summary>
        /// Returns number of columns occupied by dimension in resulting rowset. The reason
        /// for such a function is the driver used to communicate with Analysis Server.
        /// It uses a form of optimization ( named Algebric Optimization) which
        /// simply says that :<br>
        /// - any non-related to any axis dimensions are provided to RowsetColumn only as a single value<br>
        /// - any dimension that is used on axis is duplicated in RowsetColumn if dimension is related to 
        /// more than one axis + one additional column representing the context (intersection of dimensions
        /// forms a 'tuple' and some columns are duplicated as mentioned above)
        /// GetDimensionOffset , GetColumnCountForDimension must NOT be used when special I/O operations 
        /// are required because are not known at the time of building the protocol or 
        /// are 'unknown' when forming the original query at all. Please refer to special OLAP data connection 
        /// classes in the connectors namespace of the Olap project. 
        /// </summary>
        /// <param name="dimOffset">dimension - column</param>
        /// <returns>number of columns</returns>
        int GetColumnCountForDimension( int dimOffset);
        /// <summary>
        /// Member identity at a dimension, given either by name or by the offset from
        /// GetDimensionOffset.
        /// </summary>
        string GetMemberUniqueName(string dimName);
        string GetMemberUniqueName(int dimIndex);
        string GetMemberCaption( int dimIndex);
        /// <summary>
        /// gets member caption - ORIGINAL notation
        /// </summary>
        /// <param name="dimName">dimension</param>
        /// <returns>member caption</returns>
        string GetMemberCaption(string dimName);
        /// <summary>
        /// Gets member caption according to WindowsFormatter Data Provider Style Flag
        /// (defined in the Olap project)
        /// </summary>
        /// <param name="dimIndex">current dimension</param>
        /// <param name="nCaptionStyle">caption style parameter read from CaptionStyle enum</param>
        /// <returns>caption in proper fashion</returns>
        string GetMemberCaptionByStyle(int dimIndex, int nCaptionStyle);
        /// <summary>
        /// Parent, level and level number of the current member, by dimension name or offset.
        /// </summary>
        string GetParentUniqueName(int dimIndex);
        string GetParentUniqueName(string dimName);
        string GetLevelUniqueName(int dimIndex);
        string GetLevelUniqueName(string dimName);
        int GetLevelNumber(int dimIndex);
        int GetLevelNumber(string dimName);
        /// <summary>
        /// Number of dimensions in each row.
        /// </summary>
        int GetDimensionsCount();
        /// <summary>
        /// Member property access by dimension and property index, or by property name alone.
        /// </summary>
        int GetPropertyCount(int dimIndex);
        int GetPropertyCount(string dimName);
        string GetPropertyName(string dimName, int propertyIndex);
        string GetPropertyName(int dimIndex, int propertyIndex);
        object GetPropertyValue(int dimIndex, int propertyIndex);
        object GetPropertyValue(string dimName, int propertyIndex);
        object GetPropertyValue(string propertyName);
        string GetPropertyValueAsString(int dimIndex, int propertyIndex);
        string GetPropertyValueAsString(string dimName, int propertyIndex);
        string GetPropertyValueAsString(string propertyName);
        /// <summary>
        /// Child count, drill state and whether the parent matches the previous row's member.
        /// </summary>
        int GetChildrenCount(string dimName);
        int GetChildrenCount(int dimIndex);
        bool GetDrilledDown(string dimName);
        bool GetDrilledDown(int dimIndex);
        bool GetHasTheSameParentAsPrev(int dimIndex);
        bool GetHasTheSameParentAsPrev(string dimName);

        /// <summary>
        /// Gets or sets a value indicating whether this instance
        /// is Cached.
        /// </summary>
        bool IsCached { get; set;}
    }
}
