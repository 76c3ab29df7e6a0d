/*
 * Declares the argument with id dba-odbc-dsn, accepted as dbaodbcdsn, which carries an ODBC data
 * source name. Its help adds an example block. The class sets no value check of its own.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using AlnoLix.Tree;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAOdbcDsnArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("dba-odbc-dsn");

        private static readonly string[] longNames = new string[] { "dbaodbcdsn" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "ODBC data source name."; }
        }

        /// <summary>
        /// After the base help, adds an "Example" paragraph inside an outer paragraph. It writes
        /// three sample lines, each made of the id string, "=", and a data source name. The names
        /// are only illustrations and are not checked against anything.
        /// </summary>
        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);

            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("Example:"))
                {
                    ctx.Text.AppendLine("{0}={1}", Id.AsString, "Excel Files");
                    ctx.Text.AppendLine("{0}={1}", Id.AsString, "dBASE Files");
                    ctx.Text.AppendLine("{0}={1}", Id.AsString, "MS Access Database");
                }
            }
        }
    }
}
