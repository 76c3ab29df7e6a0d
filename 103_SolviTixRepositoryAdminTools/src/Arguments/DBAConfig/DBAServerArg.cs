/*
 * Defines the "dba-server" argument, which accepts any non-empty value and adds sample lines to
 * its help.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
   class DBAServerArg : Argument
   {
      public static readonly ArgId ID = ArgId.Create("dba-server");

      /// <summary>
      /// Only null or empty values are rejected, so a whitespace-only value passes.
      /// </summary>
      protected override bool IsValueValid(string v)
      {
         return !string.IsNullOrEmpty(v);
      }

      /// <summary>
      /// Keeps the base help, then appends an Example heading and two indented samples built from
      /// the argument's own id string, so the samples follow the id.
      /// </summary>
      protected override void DoBuildHelp(ZalneZa.Common.Console.Help.IArgumentDocument argdoc)
      {
         base.DoBuildHelp(argdoc);
         argdoc.Notes.Add(new ExampleUnit("Example:"));
         argdoc.Notes.Add(new IndentUnit(1), new ExampleUnit("{0}=mydbserver", Id.AsString));
         argdoc.Notes.Add(new IndentUnit(1), new ExampleUnit("{0}=http://mydbserver/as2005/", Id.AsString));
      }
   }
}
