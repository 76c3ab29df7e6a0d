/*
 * Defines the repository name, password and user arguments. The name and user values are checked
 * by the shared user-name validator, and the password is built on PasswordArgument. Each argument
 * lists long-name aliases, so several spellings map to one id.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
   class RepositoryNameArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("repository-name");

      /// <summary>
      /// Each of these five aliases selects the same "repository-name" id.
      /// </summary>
      private static readonly string[] LongNamesArray =
         {
            "repository", "dwcore", "dwcore-name", "cos", "cos-name"
         };

      protected override IEnumerable<string> LongNames
      {
         get { return LongNamesArray; }
      }

      protected override bool IsValueValid(string value)
      {
         return ArgumentValueValidator.IsUserNameValid(value);
      }
   }

   /// <summary>
   /// Adds only aliases; value checks and handling come from PasswordArgument.
   /// </summary>
   class RepositoryPasswordArg : PasswordArgument
   {
      public static readonly ArgId ID = ArgId.Create("repository-password");

      private static readonly string[] longNames =
            {
               "repository-pwd", "repo-password", "repo-pwd", "repopwd"
            };

      protected override IEnumerable<string> LongNames
      {
         get { return longNames; }
      }
   }

   class RepositoryUserArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("repository-user");
      /// <summary>
      /// The aliases give both dashed and PascalCase spellings of the same names.
      /// </summary>
      private static readonly string[] LongNamesList =
         {"repo-user", "RepoUser", "repository-username", "RepositoryUsername"};

      protected override IEnumerable<string> LongNames
      {
         get { return LongNamesList; }
      }

      protected override bool IsValueValid(string value)
      {
         return ArgumentValueValidator.IsUserNameValid(value);
      }
   }
}
