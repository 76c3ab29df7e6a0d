/*
 * Holds one dimension attribute history record read from a data row. RefreshMember copies the row
 * into the fields: the optional id and text columns become Guid.Empty or null on DBNull. ID,
 * IDProjectAlias, LastAccess, DisplayLevel, IsAttributeCache, IDProjectCacheType and
 * RefreshDefinition are read without a check. Each getter calls the inherited GetMembers while
 * Loaded is false before returning its field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class ProjectDimensionAttributeHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectAlias;
        private Guid m_IDDimension;
        private string m_CubeName;
        private string m_DimensionName;
        private System.DateTime m_LastAccess;
        private int m_DisplayLevel;
        private bool m_IsAttributeCache;
        private string m_PrimaryAttributeCubeName;
        private string m_PrimaryAttributeFieldName;
        private string m_SecondaryAttributeCubeName;
        private string m_SecondaryAttributeFieldName;
        private System.Guid m_IDProjectCacheType;
        private string m_RefreshDefinition;

        internal ProjectDimensionAttributeHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
			// ID and IDProjectAlias are converted without a DBNull check.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectAlias = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectAlias"]);
			// A DBNull dimension id becomes Guid.Empty; CubeName and DimensionName below become
			// null instead.
			if (!(dr["IDDimension"] is System.DBNull)) 
			{
				m_IDDimension = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDDimension"]);;
			} 
			else 
			{
				m_IDDimension = System.Guid.Empty;
			}
			if (!(dr["CubeName"] is System.DBNull)) 
			{
				m_CubeName = (string)dr["CubeName"];;
			} 
			else 
			{
				m_CubeName = null;
			}
			if (!(dr["DimensionName"] is System.DBNull)) 
			{
				m_DimensionName = (string)dr["DimensionName"];;
			} 
			else 
			{
				m_DimensionName = null;
			}
			// LastAccess is unboxed directly, so the column must hold a DateTime; DBNull throws
			// InvalidCastException.
			m_LastAccess = (System.DateTime)dr["LastAccess"];
			// Convert.ToInt32 accepts any numeric or numeric-string value, so a decimal 2 or the
			// string "2" both give 2; DBNull throws InvalidCastException.
			m_DisplayLevel = System.Convert.ToInt32(dr["DisplayLevel"]);
			m_IsAttributeCache = AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsAttributeCache"]);
			// The four attribute cube and field names are each optional; a DBNull column leaves
			// that field null.
			if (!(dr["PrimaryAttributeCubeName"] is System.DBNull)) 
			{
				m_PrimaryAttributeCubeName = (string)dr["PrimaryAttributeCubeName"];;
			} 
			else 
			{
				m_PrimaryAttributeCubeName = null;
			}
			if (!(dr["PrimaryAttributeFieldName"] is System.DBNull)) 
			{
				m_PrimaryAttributeFieldName = (string)dr["PrimaryAttributeFieldName"];;
			} 
			else 
			{
				m_PrimaryAttributeFieldName = null;
			}
			if (!(dr["SecondaryAttributeCubeName"] is System.DBNull)) 
			{
				m_SecondaryAttributeCubeName = (string)dr["SecondaryAttributeCubeName"];;
			} 
			else 
			{
				m_SecondaryAttributeCubeName = null;
			}
			if (!(dr["SecondaryAttributeFieldName"] is System.DBNull)) 
			{
				m_SecondaryAttributeFieldName = (string)dr["SecondaryAttributeFieldName"];;
			} 
			else 
			{
				m_SecondaryAttributeFieldName = null;
			}
			// IDProjectCacheType and RefreshDefinition are read with no DBNull check, and a DBNull
			// RefreshDefinition fails the string cast.
			m_IDProjectCacheType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCacheType"]);
			m_RefreshDefinition = (string)dr["RefreshDefinition"];
		
        }

        public System.Guid ID
        {
            get
            {
                // Loads through the base class on first access while Loaded is false; every getter
                // repeats this check.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDProjectAlias
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDProjectAlias;
            }
        }
        public System.Guid IDDimension
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Guid.Empty when the row's IDDimension was DBNull.
                return m_IDDimension;
            }
        }
        public string CubeName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the CubeName column was DBNull.
                return m_CubeName;
            }
        }
        public string DimensionName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the DimensionName column was DBNull.
                return m_DimensionName;
            }
        }
        public System.DateTime LastAccess
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Holds the value unboxed from LastAccess; that column has no DBNull fallback.
                return m_LastAccess;
            }
        }
        public int DisplayLevel
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Holds the column value after Convert.ToInt32, so a stored decimal 3 reads as 3.
                return m_DisplayLevel;
            }
        }
        public bool IsAttributeCache
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Holds the value from the shared boolean conversion of IsAttributeCache.
                return m_IsAttributeCache;
            }
        }
        public string PrimaryAttributeCubeName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the PrimaryAttributeCubeName column was DBNull.
                return m_PrimaryAttributeCubeName;
            }
        }
        public string PrimaryAttributeFieldName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the PrimaryAttributeFieldName column was DBNull.
                return m_PrimaryAttributeFieldName;
            }
        }
        public string SecondaryAttributeCubeName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the SecondaryAttributeCubeName column was DBNull.
                return m_SecondaryAttributeCubeName;
            }
        }
        public string SecondaryAttributeFieldName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the SecondaryAttributeFieldName column was DBNull.
                return m_SecondaryAttributeFieldName;
            }
        }
        public System.Guid IDProjectCacheType
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Read without a DBNull check in RefreshMember.
                return m_IDProjectCacheType;
            }
        }
        public string RefreshDefinition
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Taken by a plain string cast from the RefreshDefinition column.
                return m_RefreshDefinition;
            }
        }
    }
}
