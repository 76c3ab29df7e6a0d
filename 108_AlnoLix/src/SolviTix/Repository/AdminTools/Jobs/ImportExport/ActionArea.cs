/*
 * Defines the fixed set of import/export areas. Each area is a private nested subclass held as a
 * static singleton, and SupportedAreas lists them. An area supplies a name for matching
 * command-line text, a help line, the argument ids it needs or allows, and a factory that builds
 * the Transfer doing its work. AreaArg matches user text through IsMatch, collects the areas'
 * argument ids and calls CreateTransfer. WriteHelp prints each area with the help of its
 * arguments, looked up in the help context's registry. The private constructor keeps every area
 * inside this class.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.ConsoleTools;
using AlnoLix.Tree;
using AreaArg = SolviTix.Repository.AdminTools.Arguments.ImportExport.AreaArg;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal abstract class ActionArea : IHelpProvider
    {
        #region Infrastructural

        /// <summary>
        /// One constant drives both IsMatch and IgnoreCase, so matching and the help text about
        /// case always agree.
        /// </summary>
        private const bool CmpIgnoreCase = true;

        #endregion

        #region area declarations
        //****************************************************
        //*** First: Area declarations
        //****************************************************
        //note that these (internal) declarations do not hurt to be in any place
        //order matters only for supported areas, which are declared later
        private static readonly ActionArea Repository = new RepositoryArea();
        /// <summary>
        /// These singletons must stay declared above SupportedAreas: static readonly fields
        /// initialize in textual order, so a singleton declared below it would still be null when
        /// the array is built.
        /// </summary>
        private static readonly ActionArea SSO = new SSOArea();
        private static readonly ActionArea Projects = new ProjectsArea();
        private static readonly ActionArea Media = new MediaArea();
        private static readonly ActionArea DorverenRoles = new DorverenRolesArea();
        //****************************************************
        #endregion

        #region supported areas

        //****************************************************
        //*** SECOND: Supported Areas
        //****************************************************
        //these externalized apperance order matters
        public static readonly IEnumerable<ActionArea> SupportedAreas
                    = new[] {Repository,
                             SSO,
                             Projects,
                             Media,
                             DorverenRoles};
        //****************************************************
        #endregion

        #region infrastructure
        //****************************************************
        //*** THIRD: Infrastructural methods and properties
        //*** Define Abstract and virtual members
        //****************************************************
        protected abstract string Name { get; }
        /// <summary>
        /// Printed after the name by WriteHelp.
        /// </summary>
        public abstract string HelpDescription { get; }
        /// <summary>
        /// Called by AreaArg.GetTransfers with the parsed arguments and the connected root.
        /// </summary>
        public abstract Transfer CreateTransfer(IArgumentProvider arguments, Root root);

        /// <summary>
        /// Repository, SSO and Projects keep this empty default; Media and DorverenRoles override
        /// it.
        /// </summary>
        public virtual IEnumerable<ArgId> MandatoryArgs
        {
            get { return Job.EmptyArgList; }   // most areas have no mandatory parameters.
            // if you need parameters then override this property in derived class
        }

        /// <summary>
        /// Only Projects overrides this, adding ProjectArg.ID.
        /// </summary>
        public virtual IEnumerable<ArgId> OptionalArgs
        {
            get { return Job.EmptyArgList; } // most areas have no optional parameters.
        }
       
        #endregion

        #region unique Nested classes of above defined areas
        //****************************************************
        //*** FOURTH: Nested classes declarations
        //****************************************************
        //Note: Most of them are sealed private. Maintainers shouldn't need make new ones.

        private sealed class RepositoryArea : ActionArea
        {
            /// <summary>
            /// This is also the text users type to pick this area, compared by IsMatch ignoring
            /// case.
            /// </summary>
            protected override string Name { get { return "Repository"; } }
            public override string HelpDescription
            {
                get  { return "Transfers the whole database (requires repository and user-management administrator permissions)"; }
            }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            {
                return new TransferRepository(arguments, root);
            }
        }

        private sealed class SSOArea : ActionArea
        {
            protected override string Name { get { return "SSO"; } }
            public override string HelpDescription
            {
                get  { return "Transfers the whole user management (requires user-management administrator permissions)"; }
            }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            {
                return new TransferSso(arguments, root);
            }
        }

        private sealed class ProjectsArea : ActionArea
        {
            protected override string Name { get { return "Projects"; } }
            public override IEnumerable<ArgId> OptionalArgs
            {
                // The project may be omitted here, matching the help text "specified project or
                // all projects".
                get { return new[] { Arguments.Repository.ProjectArg.ID };}
            }
            public override string HelpDescription
            {
                get { return "Transfers specified project or all projects (requires repository-administrator permissions)"; }
            }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            {
                return new TransferProjects(arguments, root);
            }
        }

        private sealed class MediaArea : ActionArea
        {
            protected override string Name { get { return "Media"; } }
            public override IEnumerable<ArgId> MandatoryArgs
            {
                // Unlike Projects, this area cannot run without a project.
                get { return new[] { Arguments.Repository.ProjectArg.ID }; }
            }
            public override string HelpDescription
            {
                get { return "Transfers media files of specified project."; }
            }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            {
                return new TransferMedia(arguments, root);
            }
        }

        private sealed class DorverenRolesArea : ActionArea
        {
            protected override string Name { get { return "DorverenRoles"; } }
            public override IEnumerable<ArgId> MandatoryArgs
            {
                // Requires the DorverenRolesArg value in addition to the area and file that every
                // import/export job needs.
                get { return new[] { Arguments.ImportExport.DorverenRolesArg.ID }; }
            }
            public override string HelpDescription
            {
                get { return "Transfers Dorveren Security Roles with all settings on each content level (requires repository and user-management administrator permissions)"; }
            }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            {
                return new TransferDorverenRoles(arguments, root);
            }
        }


        /// <summary>
        /// An auxiliary Contract used as very first parent in class tree of actions areas
        /// </summary>
        private abstract class ActionAreaContract : ActionArea
        {
            /// <summary>
            /// A null Name never matches non-null text in IsMatch, because string.Compare orders
            /// null before every string.
            /// </summary>
            protected override string Name { get { return null; } }
            public override Transfer CreateTransfer(IArgumentProvider arguments, Root root)
            { return null; }
        }
        #endregion
        #region private
        /// <summary>
        /// Being private, this constructor can be called only from inside ActionArea, so only its
        /// nested classes can derive from it.
        /// </summary>
        private ActionArea() {}

        #endregion
        #region internal

        /// <summary>
        /// Read by AreaArg's help to say whether area names are case-sensitive.
        /// </summary>
        internal static bool IgnoreCase { get { return CmpIgnoreCase; } }

        #endregion
        #region IHelpProvider Members

        /// <summary>
        /// Prints "'Name': description", then one paragraph with the required and the optional
        /// arguments, each with its own help. Media, for example, prints "'Media': Transfers media
        /// files of specified project." followed by "Requires argument(s):" and the project
        /// argument's help.
        /// </summary>
        public void WriteHelp(HelpContext ctx)
        {
            ctx.Text.AppendLine(string.Format("'{0}': {1}", Name, HelpDescription));
            using (ctx.Text.AppendPara())
            {
                WriteHelpImpl(ctx, MandatoryArgs, "Requires argument(s):");
                WriteHelpImpl(ctx, OptionalArgs, "Optional argument(s):");
            }
        }

        private static void WriteHelpImpl(HelpContext ctx, IEnumerable<ArgId> args, string name) 
        {
            // An empty list prints nothing, not even its heading, so Repository shows only its
            // name line.
            if(args.Any())
            {
                ctx.Text.AppendLine(name);
                foreach(var id in args)
                {
                    Argument arg;
                    // Turns each id into the registered Argument so that the argument can write
                    // its own help.
                    ctx.RegistryArguments.TryGetArgument(id, out arg);
                    arg.WriteHelp(ctx);
                }
            }
        }

        /// <summary>
        /// Compares <paramref name="otherName"/> with <see cref="Name" />
        /// </summary>
        public bool IsMatch(string otherName)
        {
            // Compare returns 0 for equal text. With ignoreCase true, "REPOSITORY" and
            // "repository" both match the Repository area.
            return string.Compare(Name, otherName, CmpIgnoreCase) == 0;
        }
        #endregion
    }
}
