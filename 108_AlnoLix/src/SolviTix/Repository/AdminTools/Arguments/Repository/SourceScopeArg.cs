/*
 * Declares the single-choice argument "sourcescope" whose value is a ConfigurationScope. The value
 * is exposed typed through Scope and GetValue, and the text of ConfigurationScope.Machine is its
 * default.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class SourceScopeArg : ListArgument<ConfigurationScope>
    {
        #region public

        public SourceScopeArg()
            : base(SelectionType.Single, null)
        {
        }

        public static readonly ArgId ID = ArgId.Create("source-scope");

        #endregion
        #region protected


        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }
        #endregion
        #region private

        private static readonly string[] longNames = new[] { 
            "sourcescope"
        };

        
        /// <summary>
        /// With single selection, FirstItem is the one chosen scope.
        /// </summary>
        public ConfigurationScope Scope
        {
            get { return FirstItem; }
        }

        /// <summary>
        /// The default is supplied as text, the member name that ToString produces for
        /// ConfigurationScope.Machine.
        /// </summary>
        protected override string DefaultValue
        {
            get { return ConfigurationScope.Machine.ToString(); }
        }

        /// <summary>
        /// Exposes "sourcescope", the first long name, to code outside the class.
        /// </summary>
        public static string LongName { get { return longNames[0]; } }

        /// <summary>
        /// Returns the typed scope rather than the argument text.
        /// </summary>
        public override object GetValue()
        {
            return Scope;
        }

        #endregion
    }
}
