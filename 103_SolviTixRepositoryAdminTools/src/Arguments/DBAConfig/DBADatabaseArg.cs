/*
 * Declares the "dba-database" argument by its id only; it overrides nothing, so the base Argument
 * rules apply.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
   class DBADatabaseArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("dba-database");
   }
}
