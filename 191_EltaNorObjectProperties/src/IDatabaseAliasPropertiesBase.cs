using System.ComponentModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Base class for the property pages of a database alias: the grid shows it through
    /// IDatabaseAliasTypeConverter.
    /// </summary>
    [TypeConverter(typeof(IDatabaseAliasTypeConverter))]
    public class IDatabaseAliasPropertiesBase
    {
        private readonly IDatabaseAlias _iDatabaseAlias;

        public IDatabaseAliasPropertiesBase(IDatabaseAlias databaseAlias)
        {
            _iDatabaseAlias = databaseAlias;
        }

        /// <summary>
        /// Gets the database alias.
        /// </summary>
        public IDatabaseAlias IDatabaseAlias
        {
            get { return _iDatabaseAlias; }
        }
    }
}
