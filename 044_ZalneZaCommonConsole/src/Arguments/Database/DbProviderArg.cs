/*
 * Defines the "db-provider" command-line argument, also accepted as "provider", which takes one
 * database provider from a fixed set of three items. Each item pairs a short name with a provider
 * enum value, and the converter maps input to an item by short name first and enum member name
 * second.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;
using DbProviderType = ZalneZa.Common.Database.ProviderType;

namespace ZalneZa.Common.Console.Arguments.Database
{
    public class DbProviderArg : ListArgument<DbProviderType>
    {
        /// <summary>
        /// This nested name hides the enum inside the class, hence the DbProviderType alias. The
        /// private constructor lets only the nested subclasses create items, so the three static
        /// instances are the only ones.
        /// </summary>
        public abstract class ProviderType : ListItem<DbProviderType>
        {
            private ProviderType(string name, DbProviderType value) : base (name, value)
            {
            }

            private sealed class MsSqlProviderType : ProviderType
            {
                internal MsSqlProviderType() : base (NameMs, DbProviderType.SqlServer)
                {
                }
            }

            private sealed class OracleProviderType : ProviderType
            {
                internal OracleProviderType() : base (NameOra, DbProviderType.Oracle)
                {
                }
            }

            private sealed class PostgreProviderType : ProviderType
            {
                internal PostgreProviderType() : base (NamePostgres, DbProviderType.PostgreSql)
                {
                }
            }

            public static readonly IListItem<DbProviderType> MsSql = new MsSqlProviderType();
            public static readonly IListItem<DbProviderType> Oracle = new OracleProviderType();
            public static readonly IListItem<DbProviderType> Postgres = new PostgreProviderType();

            /// <summary>
            /// Static fields initialise in textual order, so this array must stay below the three
            /// items or it would hold nulls.
            /// </summary>
            public static readonly IListItem<DbProviderType>[] SupportedTypes = {MsSql, Oracle, Postgres};
        }

        public sealed class Converter : IListItemConverter<DbProviderType>
        {
            public bool TryConvert(string value, out IListItem<DbProviderType> item)
            {
                // Short names match regardless of case, so "MS" gives MsSql; null matches nothing.
                item = ProviderType.SupportedTypes.FirstOrDefault(type => string.Equals(value, type.Name, System.StringComparison.InvariantCultureIgnoreCase));
                if (item == null)
                {
                    DbProviderType provider;

                    // Case-insensitive fallback: "SqlServer" parses to SqlServer and yields MsSql.
                    // A parsed value with no supported item leaves item null, so false is
                    // returned.
                    if (System.Enum.TryParse(value, true, out provider))
                        item = ProviderType.SupportedTypes.FirstOrDefault(type => type.Value == provider);
                }

                return item != null;
            }
        }

        public DbProviderArg()
            : base(SelectionType.Single, ProviderType.SupportedTypes, new Converter(), ",")
        {
        }

        private const string NameOra = "oracle";
        private const string NameMs = "ms";
        private const string NamePostgres = "postgres";

        public static readonly ArgId ID = ArgId.Create("db-provider");
        public static readonly string[] AltNames = {"provider"};

        protected override IEnumerable<string> LongNames => AltNames;
        public override string HelpDescription => "Database provider";
    }
}
