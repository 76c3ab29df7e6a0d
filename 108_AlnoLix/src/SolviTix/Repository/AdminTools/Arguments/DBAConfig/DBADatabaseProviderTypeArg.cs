/*
 * Declares the argument with id dba-database-provider-type, accepted as dbadatabaseprovidertype.
 * Its help output adds a list of usable values, built from every known database provider type
 * description. It also adds the two spellings that select the default type.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Help;
using AlnoLix.Tree;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBADatabaseProviderTypeArg : Argument
    {
        #region Const

        public static readonly ArgId ID = ArgId.Create("dba-database-provider-type");

        private static readonly string[] longNames = new string[] { "dbadatabaseprovidertype" };
        #endregion

        #region Properties

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the base help first, then nests a "Supported Types" paragraph inside an outer
        /// paragraph. For a provider type named X, the written line is the id string, "=", then X.
        /// This method only documents the values; the class adds no value check that would enforce
        /// them.
        /// </summary>
        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);

            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("Supported Types:"))
                {
                    string id = this.Id.AsString;
                    foreach (DatabaseProviderTypeDescription item in DatabaseProviderTypeDescription.All)
                    {
                        ctx.Text.AppendLine("{0}={1}", id, item.Name);
                    }
                    // Both "id=" with nothing after it and "id=Default" are listed as ways to pick
                    // the default type.
                    using (ctx.Text.AppendPara("Or use empty value or '{0}' to use default type:", "Default"))
                    {
                        ctx.Text.AppendLine("{0}=", id);
                        ctx.Text.AppendLine("{0}={1}", id, "Default");
                    }
                }
            }
        }
        #endregion
    }
}
