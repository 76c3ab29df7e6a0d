namespace ZalneZa.Common.Console.Arguments.Database {
    /// <summary>
    /// Database name for providers where connection string properties Catalog and InitialCatalog are synonyms, i.e. the same.
    /// E.g. Postgres. 
    /// </summary>
    public class DbCatalogArg : Argument {
        public static readonly ArgId ID = ArgId.Create("db-catalog");

        public DbCatalogArg() {}

        public DbCatalogArg(RawArgument rawArg) : base(rawArg) {}

        protected override bool IsValueValid(string value) {
            // A catalog name needs at least one non-whitespace character, so null, empty and blank
            // values fail validation.
            return !string.IsNullOrWhiteSpace(value);
        }

        public override string HelpDescription {
            get { return "Name of the catalog (database)"; }
        }
    }
}
