/*
 * Carries settings for a calculation: an alias name, a cube name, cacheable and volatile flags,
 * and a DataTable of custom columns. All are set once through the constructor and are read-only
 * afterwards. As a struct, its default value has null strings and table and both flags false, and
 * copies share the same DataTable object.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    public struct CalcProperties
    {
        private string _aliasName;
        private string _cubeName;
        private bool _cacheable;
        private bool _volatile;
        private System.Data.DataTable _customColumns;

        public CalcProperties(string sAliasName, string sCubeName, bool bCacheable, bool bVolatile, System.Data.DataTable customColumns)
        {
            this._aliasName = sAliasName;
            this._cubeName = sCubeName;
            this._cacheable = bCacheable;
            this._volatile = bVolatile;
            this._customColumns = customColumns;
        }

        public string AliasName
        {
            get { return _aliasName; }
        }

        public string CubeName
        {
            get { return _cubeName; }
        }

        public bool Cacheable
        {
            get { return _cacheable; }
        }

        public bool Volatile
        {
            get { return _volatile; }
        }

        public System.Data.DataTable CustomColumns
        {
            get { return _customColumns; }
        }

    }
}
