/*
 * Property-grid objects for database aliases, one class per data source type. Each one wraps the
 * alias, through its base class, together with the flags it was created with. The TypeConverter
 * attribute on each subclass decides which converter the grid uses to build the rows. The SAP
 * class has no attribute of its own, so it inherits DatabaseAliasTypeConverter from the base
 * class. The base class implements the grid's object contract with no attachment to release, and
 * it raises Refresh whenever Update is called. The typed accessors cast the alias to the interface
 * of their data source.
 */
using System;
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// The grid object of a database alias, as GetDatabaseAliasProperties picks it by alias type;
    /// its type converter shows the rows the flags allow.
    /// </summary>
    [TypeConverter(typeof(DatabaseAliasTypeConverter))]
    public class DatabaseAliasDataSourceGroupBase : IDatabaseAliasPropertiesBase, IObjectProperties
    {
        /// <summary>
        /// The flags are fixed at construction and exposed read-only through Flags.
        /// </summary>
        private readonly ObjectProperties.ObjectPropertiesFlags _flags;

        public DatabaseAliasDataSourceGroupBase(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias)
        {
            _flags = flags;
        }

        public ObjectProperties.ObjectPropertiesFlags Flags
        {
            get { return _flags; }
        }

        public string ObjectName
        {
            // The grid identifies the object by the alias's unique name.
            get { return IDatabaseAlias.UniqueName; }
        }

        public event EventHandler Refresh;

        public bool Attached
        {
            // These groups never attach to anything, so Attached is always false and Detach has
            // nothing to release.
            get { return false; }
        }

        public void Detach()
        {
        }

        /// <summary>
        /// Tells the grid that a setting of the alias changed, so it reads the rows again.
        /// </summary>
        public void Update()
        {
            // Refresh is raised only when a handler is subscribed; with no subscribers, Update
            // does nothing.
            if (Refresh != null)
            {
                Refresh(this, EventArgs.Empty);
            }
        }
    }

    [TypeConverter(typeof(ASTypeConverter))]
    internal class DatabaseAliasASDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasASDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }

        public IASDatabaseAlias ASDataSource
        {
            // Throws InvalidCastException unless the wrapped alias implements IASDatabaseAlias, so
            // this group must only be built for Analysis Services aliases.
            get { return (IASDatabaseAlias)IDatabaseAlias; }
        }
    }

    [TypeConverter(typeof(AleaTypeConverter))]
    internal class DatabaseAliasAleaDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasAleaDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }

        public IAleaDatabaseAlias AleaDataSource
        {
            // The same cast rule holds for Alea aliases: any other alias type throws
            // InvalidCastException here.
            get { return (IAleaDatabaseAlias)IDatabaseAlias; }
        }
    }

    [TypeConverter(typeof(TM1TypeConverter))]
    internal class DatabaseAliasTM1DataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasTM1DataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }

        public ITM1DatabaseAlias TM1DataSource
        {
            // The same cast rule holds for TM1 aliases.
            get { return (ITM1DatabaseAlias)IDatabaseAlias; }
        }
    }

    /// <summary>
    /// SAP BW aliases show the common alias rows.
    /// </summary>
    internal class DatabaseAliasSapDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasSapDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }
    }

    [TypeConverter(typeof(MPCTypeConverter))]
    internal class DatabaseAliasMPCDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasMPCDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }
    }

    [TypeConverter(typeof(DatabaseAliasProperties.BisTypeConverter))]
    internal class DatabaseAliasBisDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasBisDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }
    }

    [TypeConverter(typeof(RelationalTypeConverter))]
    internal class DatabaseAliasRelationalDataSourceGroup : DatabaseAliasDataSourceGroupBase
    {
        public DatabaseAliasRelationalDataSourceGroup(IDatabaseAlias databaseAlias, ObjectProperties.ObjectPropertiesFlags flags)
            : base(databaseAlias, flags)
        {
        }
    }
}
