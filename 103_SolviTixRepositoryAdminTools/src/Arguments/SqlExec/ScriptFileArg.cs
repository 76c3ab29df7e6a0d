/*
 * Defines the "script-file" argument with the short name "f" and a help text, and accepts only a
 * path to a file that already exists.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
   class ScriptFileArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("script-file");

      private static readonly string[] shortNames =
         {
            "f"
         };

      protected override IEnumerable<string> ShortNames
      {
         get { return shortNames; }
      }

      public override string HelpDescription
      {
         get
         {
            return "Script file creating database.";
         }
      }

      /// <summary>
      /// The file must already exist when the value is validated, not only when the script is used.
      /// </summary>
      protected override bool IsValueValid(string value)
      {
         return ArgumentValueValidator.IsFileExist(value);
      }
   }
}
