/*
 * Defines the boolean "replace-driver" flag with two extra long names and a help text. When the
 * flag is omitted, its default is the first entry of the base class's NoValues.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
   class ReplaceDriverArg : BooleanArgument
   {
      public static readonly ArgId ID = ArgId.Create("replace-driver");

      private static readonly string[] longNames =
            {
               "replace-sso-driver", "ReplaceSsoDriver"
            };

      protected override IEnumerable<string> LongNames
      {
         get { return longNames; }
      }

      /// <summary>
      /// The default is taken from NoValues rather than written as a literal, so it follows
      /// whatever the first entry of that list is.
      /// </summary>
      protected override string DefaultValue
      {
         get { return NoValues[0]; }
      }

      public override string HelpDescription
      {
         get
         {
            return "should be Sso drivers replaced as well during import?";
         }
      }
   }
}
