using ZalneZa.Common.Console.ConsoleTools.Help;
// ReSharper disable InconsistentNaming

namespace SolviTix.Repository.AdminTools.Help
{
   /// <summary>
   /// Standard groups for <see cref="ZalneZa.Common.Console.ConsoleTools.Job.Group"/>
   /// </summary>
   internal static class KnownGroups
   {
      /// <summary>
      /// Jobs to work with repository registration.
      /// </summary>
      public static readonly GroupId Registration = GroupId.Create("Registration");

      /// <summary>
      /// Jobs to work with repository.
      /// </summary>
      public static readonly GroupId Repository = GroupId.Create("Repository");

      /// <summary>
      /// Repository import / export functionality.
      /// </summary>
      public static readonly GroupId ImportExport = GroupId.Create("ImportExport");


      /// <summary>
      /// Jobs to work with Link
      /// </summary>
      public static readonly GroupId Link = GroupId.Create("Link");

      /// <summary>
      /// Database jobs group
      /// </summary>
      public static readonly GroupId Database = GroupId.Create("Database");

      /// <summary>
      /// Jobs for SSO
      /// </summary>
      public static readonly GroupId Sso = GroupId.Create("SSO");

      /// <summary>
      /// Work with repository content
      /// </summary>
      public static readonly GroupId Content = GroupId.Create("Content");
   }
}
