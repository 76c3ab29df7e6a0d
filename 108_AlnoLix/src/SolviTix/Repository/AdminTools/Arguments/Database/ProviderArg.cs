/*
 * Defines the single-choice provider argument that selects "ms" or "oracle" and dispatches work to
 * a ProviderArgService by provider. Parsing goes through Converter, which matches the typed text
 * case-insensitively against SupportedTypes and falls back to a nameless Fallback entry. Each
 * ProviderType calls its matching Run method on the service and then reads service.Result, so
 * callers get provider-specific results without switching on names. The help output lists, for
 * each provider, the mandatory and optional arguments reported by the database argument services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using SolviTix.Repository.AdminTools.Jobs.SqlExec;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class ProviderArg : ListArgument<string>
    {
        public new static readonly ArgId ID = ArgId.Create("provider");
        /// <summary>
        /// Only feeds the help note. The converter compares case-insensitively on its own, so
        /// changing this constant alters the printed text but not parsing.
        /// </summary>
        private const bool CmpIgnoreCase = true;
        private const string NameOra = "oracle";
        private const string NameMs = "ms";

        /// <summary>
        /// Single selection allows one provider, chosen from SupportedTypes, which leaves Fallback
        /// out.
        /// </summary>
        public ProviderArg()
            : base(SelectionType.Single, ProviderType.SupportedTypes, new Converter())
        {}

        public override string HelpDescription
        {
            get { return "database provider"; }
        }

        private static bool IgnoreCase
        {
            get { return CmpIgnoreCase; }
        }

        #region supported db provider types
        
        internal abstract class ProviderType : ListItem<string>
        {
            public static readonly IListItem<string> MsSql = new MsSqlProviderType();
            public static readonly IListItem<string> Oracle = new OracleProviderType();
            public static readonly IListItem<string> Fallback = new FallbackProviderType();
            /// <summary>
            /// Fallback is not in this list, so it is never matched by name and never offered as a
            /// choice.
            /// </summary>
            public static readonly IListItem<string>[] SupportedTypes = new[]
                                                                                     {
                                                                                         MsSql, 
                                                                                         Oracle, 
                                                                                     };

            private sealed class MsSqlProviderType : ProviderType
            {
                internal MsSqlProviderType()
                    : base(NameMs)
                {}

                public override T DoExecute<T>(ProviderArgService<T> service)
                {
                    service.RunMicrosoft();
                    return service.Result;
                }
            }

            private sealed class OracleProviderType : ProviderType
            {
                internal OracleProviderType()
                    : base(NameOra)
                {}

                public override T DoExecute<T>(ProviderArgService<T> service)
                {
                    service.RunOracle();
                    return service.Result;
                }
            }

            private sealed class FallbackProviderType : ProviderType
            {
                internal FallbackProviderType()
					: base(string.Empty)
                {}

                public override T DoExecute<T>(ProviderArgService<T> service)
                {
                	service.RunFallback();
                    return service.Result;
                }
            }

            private ProviderType (string name)
                : base(name)
            {}

            /// <summary>
            /// When the service is a ProviderArgService the call goes to the subtype's DoExecute.
            /// Otherwise default(TResult) comes back, such as null for reference types or false for
            /// bool.
            /// </summary>
            public override TResult Execute<TResult> (IArgumentService<TResult> service)
            {
                var srv = service as ProviderArgService<TResult>;
                return srv != null ? DoExecute(srv) : default (TResult);
            }

            /// <summary>
            /// Implementations call their provider's Run method first and read service.Result only
            /// afterwards.
            /// </summary>
            public abstract T DoExecute<T> (ProviderArgService<T> service);
        }

        #endregion supported db provider types

        #region converter
        
        private sealed class Converter : IListItemConverter<string>
        {
            /// <summary>
            /// Matching uses invariant case-insensitive comparison, so "MS" and "Oracle" both
            /// match. Anything else, including null or an empty string, yields Fallback. The return
            /// value is false exactly when Fallback was chosen, so even a failed conversion leaves
            /// a non-null item.
            /// </summary>
            public bool TryConvert(string value, out IListItem<string> item)
            {
                item = ProviderType.SupportedTypes.FirstOrDefault(type => string.Equals(value, type.Name, StringComparison.InvariantCultureIgnoreCase));
                if (item == null)
                {
                    item = ProviderType.Fallback;
                }
                return item != ProviderType.Fallback;
            }
        }

        #endregion

        #region helps

        /// <summary>
        /// After the base help, each provider gets two paragraphs. They are built by running the
        /// mandatory and optional database argument services for that provider and printing help
        /// for the IDs they return. The mandatory service receives ArgumentProvider.Empty.
        /// </summary>
        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                ctx.Text.AppendLine("Supported providers:");
                using (ctx.Text.AppendPara("'{0}': Requires argument(s):", NameOra))
                {
                    var srv = new DatabaseMandatoryArgsService(ArgumentProvider.Empty);
                    srv.RunOracle();
                    WriteArgumentsHelp(srv.Result, ctx);
                }
                
                using (ctx.Text.AppendPara("'{0}': Optional argument(s):", NameOra))
                {
                    var srv = new DatabaseOptionalArgsService();
                    srv.RunOracle();
                    WriteArgumentsHelp(srv.Result, ctx);
                }

                using (ctx.Text.AppendPara("'{0}': Requires argument(s):", NameMs))
                {
                    var srv = new DatabaseMandatoryArgsService(ArgumentProvider.Empty);
                    srv.RunMicrosoft();
                    WriteArgumentsHelp(srv.Result, ctx);
                }

                using (ctx.Text.AppendPara("'{0}': Optional argument(s):", NameMs))
                {
                    var srv = new DatabaseOptionalArgsService();
                    srv.RunMicrosoft();
                    WriteArgumentsHelp(srv.Result, ctx);
                }

                // With IgnoreCase true this prints "Note that provider-names are NOT
                // case-sensitive".
                ctx.Text.AppendLine("Note that provider-names are{0} case-sensitive", IgnoreCase ? " NOT" : string.Empty);
            }
        }

        private void WriteArgumentsHelp(IEnumerable<ArgId> args, HelpContext ctx)
        {
            foreach (var id in args)
            {
                Argument arg;
                ctx.RegistryArguments.TryGetArgument(id, out arg);
                // Skips this argument itself, because if a service lists the provider ID, calling
                // its WriteHelp would re-enter this help method without end.
                if (arg != this)
                {
                    arg.WriteHelp(ctx);
                }
            }
        }

		#endregion helps
    }
}
