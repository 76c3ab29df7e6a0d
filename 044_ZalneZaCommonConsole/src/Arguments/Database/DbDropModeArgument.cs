using ZalneZa.Common.Console.Help;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that defines the drop mode during DB operation
    /// </summary>
    public abstract class DbDropModeArgument : EnumArgument<DbDropMode>
    {
        /// <summary>
        /// Represents default database drop mode
        /// </summary>
        public const DbDropMode Default = DbDropMode.DropAll;

        /// <summary>
        /// Multi selection lets several drop modes be combined in one value.
        /// </summary>
        public DbDropModeArgument() : base(SelectionType.Multi)
        {
        }

        /// <summary>
        /// Defines the default value of the <see cref="DbDropModeArgument"/>
        /// </summary>
        /// <returns><see cref="DbDropMode.DropAll"/></returns>
        protected override string DefaultValue
        {
            get
            {
                return DbDropMode.DropAll.ToString();
            }
        }
    }
}
