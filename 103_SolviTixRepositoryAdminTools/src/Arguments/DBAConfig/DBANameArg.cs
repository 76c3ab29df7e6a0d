/*
 * Defines the "dba-name" argument, which accepts any value that is not null, empty or whitespace
 * only.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
   class DBANameArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("dba-name");

      protected override bool IsValueValid(string value)
      {
         return !string.IsNullOrWhiteSpace(value);
      }
   }
}
