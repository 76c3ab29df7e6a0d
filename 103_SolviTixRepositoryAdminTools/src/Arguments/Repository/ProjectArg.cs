/*
 * Defines the "project" argument, which rejects only null or empty values; ActionArea decides
 * whether it is mandatory or optional.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
   class ProjectArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("project");

      protected override bool IsValueValid(string value)
      {
         return !string.IsNullOrEmpty(value);
      }
   }
}
