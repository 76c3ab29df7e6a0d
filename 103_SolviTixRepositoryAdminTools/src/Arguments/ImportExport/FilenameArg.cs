/*
 * Defines the "filename" argument, which can also be given by the long name "file", and checks its
 * value with the shared filename validator.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
   class FilenameArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("filename");

      private static readonly string[] longNames =
            {
               "file"
            };

      /// <summary>
      /// Returns the same static array on every read.
      /// </summary>
      protected override System.Collections.Generic.IEnumerable<string> LongNames
      {
         get { return longNames; }
      }

      protected override bool IsValueValid(string v)
      {
         return ArgumentValueValidator.IsFilename(v);
      }
   }
}
