/*
 * Defines the "dba-new-name" argument with a help text, and rejects null, empty or whitespace-only
 * values.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
   class DBANewNameArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("dba-new-name");
      public override string HelpDescription
      {
         get
         {
            return "New name for database-alias.";
         }
      }

      /// <summary>
      /// A value such as "  " fails here, while DBAServerArg would accept it.
      /// </summary>
      protected override bool IsValueValid(string value)
      {
         return !string.IsNullOrWhiteSpace(value);
      }
   }
}
