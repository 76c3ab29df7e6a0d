/*
 * Parses the repository area named on the command line into one of ActionArea.SupportedAreas, then
 * derives the extra required and optional argument ids and the Transfer objects that do the work.
 * The nested Converter maps text to an area by name. GetRequestedAreas caches the parsed items, so
 * MandatoryArgs, OptionalArgs and GetTransfers all see the same areas. WriteHelp adds a listing of
 * every supported area after the base help.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using SolviTix.Repository.AdminTools.Jobs.ImportExport;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
    internal class AreaArg : ListArgument<ActionArea>
    {
        #region public

        public AreaArg()
            : base(SelectionType.Single, ActionArea.SupportedAreas, new Converter())
        {
        }

        /// <summary>
        /// RepositoryImpExJob uses this overload to build a short-lived instance from the raw text
        /// while it is still working out which arguments to require, before normal parsing.
        /// </summary>
        internal AreaArg(RawArgument rawArg)
            : base(SelectionType.Single, ActionArea.SupportedAreas, new Converter(), rawArg)
        {
        }

        public static readonly ArgId ID = ArgId.Create("action-area");

        #endregion

        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Concatenates the extra required ids of every requested area without removing duplicates.
        /// For the Media area this yields just ProjectArg.ID, and for Repository an empty list.
        /// </summary>
        public IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                var result = new List<ArgId>();
                foreach (var a in GetRequestedAreas())
                {
                    result.AddRange(a.MandatoryArgs);
                }
                return result;
            }
        }

        public IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                var result = new List<ArgId>();
                foreach (var a in GetRequestedAreas())
                {
                    result.AddRange(a.OptionalArgs);
                }
                return result;
            }
        }

        public override string HelpDescription
        {
            get
            {
                return @"Area of repository to export. Value must be one of suported values.";
            }
        }

        /// <summary>
        /// Select is deferred, so CreateTransfer runs only when the caller enumerates the result,
        /// and runs again on each further enumeration.
        /// </summary>
        public IEnumerable<Transfer> GetTransfers(Root root, IArgumentProvider arguments)
        {
            return GetRequestedAreas()
                        .Select(area => area.CreateTransfer(arguments, root));
        }

        #endregion
        #region private

        /// <summary>
        /// The reason for this property to exist is that <see cref="AreaArg"/> is constructed twice
        /// First for the purpose of mandatory and optional arguments
        /// Second after we already have values to iterate transfers
        /// Second constructor modifies settings given by first attempt
        /// in our case it is easier just to save requested areas from first attempt and not require them again.
        /// </summary>
        
        private IEnumerable<ActionArea> GetRequestedAreas()
        {
            // Items is copied on the first call only; later calls reuse this list even if Items
            // changes.
            if (_requestedAreas == null)
            {
                _requestedAreas = new List<ActionArea>();
                _requestedAreas.AddRange(Items);
            }
            return _requestedAreas;
        }

        private List<ActionArea> _requestedAreas;

        private static readonly string[] LongNamesList = new[] {
            "ActionArea",
            "Area"
        };

        #endregion

        #region Help

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            using (ctx.Text.AppendPara("Supported areas:"))
            {
                foreach (var area in ActionArea.SupportedAreas)
                {
                    area.WriteHelp(ctx);
                }
                // IgnoreCase is true, so " NOT" is inserted and the line reads "area-names are NOT
                // case-sensitive".
                ctx.Text.AppendLine("Note that area-names are{0} case-sensitive", 
                    ActionArea.IgnoreCase ? " NOT" : string.Empty);
            }
        }
        #endregion
        #region private nested class
        private sealed class Converter : IListItemConverter<ActionArea>
        {
            public bool TryConvert(string value, out IListItem<ActionArea> item)
            {
                // Takes the first supported area whose IsMatch accepts the text, so "media"
                // resolves to the Media area.
                var t = ActionArea.SupportedAreas.FirstOrDefault(a => a.IsMatch(value));
                // Unknown text gives a null item and a false return. A match keeps the user's own
                // spelling as the item text.
                item = t != null ? new ListItem<ActionArea>(value, t) : null;
                return item != null;
            }
        }
        #endregion
    }
}
