/*
 * Defines the command-line argument that carries a database catalog name, recognized under four
 * long aliases.
 */
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
  class DBCatalogArg : Argument
  {
    public static readonly ArgId ID = ArgId.Create("DBCatalog");

    public override ArgId Id { get { return ID; } }

    private static readonly string[] longNames = new[] { "database-name", "db-name", "DB-Catalog", "databasename" };
    protected override IEnumerable<string> LongNames { get { return longNames; } }

    public override string HelpDescription
    {
        get { return "Name of the catalog (database)."; }
    }

    /// <summary>
    /// Rejects null, empty and whitespace-only values such as "   "; any other text passes
    /// unchecked.
    /// </summary>
    protected override bool IsValueValid(string value)
    {
        return !String.IsNullOrWhiteSpace(value);
    }
  }
}
