using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Extenders;

using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Parsing;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    /// <summary>
    /// Provides version of Framework used with MyDay BIS server.
    /// </summary>
    internal class MyDayVersionArg : Argument
    {
        #region Constants

        private const string MyDay11 = "MyDay11";
        private const string MyDay12 = "MyDay12";
        
        #endregion Constants

        #region Protected Properties

        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        #endregion

        #region Protected Methods

        protected override bool IsValueValid(string value)
        {
            // Validation ignores case, because the last argument to IsOneOf is true, so "myday11"
            // passes here and TryGetEnum matches it case-insensitively too.
            return ArgumentValueValidator.IsOneOf(value, supportedValues, true);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieves value in <see cref="SecurityVersionEnum"/> format if possible.
        /// </summary>
        public bool TryGetEnum(ref SecurityVersionEnum ver)
        {
            bool result;
            // string.Compare with ignoreCase true matches any spelling that passed
            // validation; otherwise ver keeps its incoming value.
            if (string.Compare(Value, MyDay11, true) == 0)
            {
                result = true;
                ver = SecurityVersionEnum.Security22x;
            }
            else if (string.Compare(Value, MyDay12, true) == 0)
            {
                result = true;
                ver = SecurityVersionEnum.Security23x;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                // Lists the same array that IsValueValid checks, so a value added to
                // supportedValues shows up in help automatically.
                ctx.Text.AppendLine("Supported values: One of: {0}", supportedValues.ToCommaSeparatedList());
            }
        }

        #endregion Methods

        #region Constructors

        public MyDayVersionArg()
        {

        }

        #endregion

        #region Fields

        public static readonly ArgId ID = ArgId.Create("myday-version");

        /// <summary>
        /// Alias for Option <see cref="MyDayVersionArg"/>
        /// </summary>
        private static readonly string[] LongNamesList = {
			"mydayversion"
		};

        /// <summary>
        /// Both validation and help read this array, so every entry needs a matching branch in
        /// TryGetEnum or it validates but never converts.
        /// </summary>
        private static readonly string[] supportedValues =
        {
            MyDay11, 
            MyDay12
        };

        #endregion Fields
    }
}
