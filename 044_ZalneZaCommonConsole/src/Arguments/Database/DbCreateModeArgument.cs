/*
 * Abstract enum argument over DbCreateMode that allows a multi selection and defaults to
 * CreateNew. Subclasses such as DbCreateModeArg only add an ArgId. Its help appends a table of the
 * four combined modes. Each row has a highlighted name padded to a fixed column, the per-object
 * members it combines, and an indented line with its meaning.
 */
using System;

using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that defines the creation mode of database
    /// </summary>
    public abstract class DbCreateModeArgument : EnumArgument<DbCreateMode>
    {
        /// <summary>
        /// Represents default database creation mode
        /// </summary>
        public const DbCreateMode Default = DbCreateMode.CreateNew;

        /// <summary>
        /// SelectionType.Multi is passed to EnumArgument. How several values are parsed and
        /// combined is decided there, not here.
        /// </summary>
        protected DbCreateModeArgument() : base(SelectionType.Multi)
        {
        }

        /// <summary>
        /// Defines the default value of the <see cref="DbCreateModeArgument"/>
        /// </summary>
        /// <returns><see cref="DbCreateMode.CreateNew"/></returns>
        protected override string DefaultValue
        {
            get
            {
                // This returns the name of CreateNew, which matches the Default constant. The two
                // are written separately, so changing one without the other makes the help default
                // and the constant disagree.
                return DbCreateMode.CreateNew.ToString();
            }
        }

        /// <summary>
        /// Builds the help line
        /// </summary>
        /// <param name="argdoc">Represents the help line</param>
        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            // The enum base help is built first, so the "Values meaning" note comes after whatever
            // notes the base adds.
            base.DoBuildHelp(argdoc);

            // The 13 spaces match the PadRight(13) used on each highlighted mode name. Each
            // meaning line then starts under the text that follows the name column. For example, a
            // 9-character name gets 4 trailing spaces. PadRight never truncates, so a name longer
            // than 13 would push its colon to the right and break the alignment.
            var padding = new string(' ', 13);
            // All rows go into a single Notes.Add call as one ordered sequence of units. Each row
            // repeats the same pattern: a padded highlighted name, ": combination of" and the
            // highlighted per-object members, then BreakLine, IndentUnit.One, the padding and the
            // meaning text. The combinations named here are only help text; nothing in this method
            // enforces them.
            argdoc.Notes.Add(
                new TextUnit("Values meaning:"),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new HighlightUnit(DbCreateMode.CreateNew.ToString().PadRight(13)),
                new TextUnit(": combination of "),
                new HighlightUnit(DbCreateMode.CreateNewUser.ToString()),
                new TextUnit(", "),
                new HighlightUnit(DbCreateMode.CreateNewDatabase.ToString()),
                new TextUnit(" and "),
                new HighlightUnit(DbCreateMode.CreateNewSchema.ToString()),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new TextUnit(padding),
                new TextUnit("  new object (user, database or schema) is created. Operation fails if already exists"),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new HighlightUnit(DbCreateMode.DropAndCreate.ToString().PadRight(13)),
                new TextUnit(": combination of "),
                new HighlightUnit(DbCreateMode.DropAndCreateUser.ToString()),
                new TextUnit(" and "),
                new HighlightUnit(DbCreateMode.DropAndCreateDatabase.ToString()),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new TextUnit(padding),
                new TextUnit("  new object (user or database) is created. Existing object is dropped first"),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new HighlightUnit(DbCreateMode.UseExisting.ToString().PadRight(13)),
                new TextUnit(": combination of "),
                new HighlightUnit(DbCreateMode.UseExistingUser.ToString()),
                new TextUnit(" and "),
                new HighlightUnit(DbCreateMode.UseExistingDatabase.ToString()),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new TextUnit(padding),
                new TextUnit("  existing object (user or database) is used. Operation fails if doesn't exist"),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new HighlightUnit(DbCreateMode.UseOrCreate.ToString().PadRight(13)),
                new TextUnit(": combination of "),
                new HighlightUnit(DbCreateMode.UseOrCreateUser.ToString()),
                new TextUnit(", "),
                new HighlightUnit(DbCreateMode.UseOrCreateDatabase.ToString()),
                new TextUnit(" and "),
                new HighlightUnit(DbCreateMode.UseOrCreateSchema.ToString()),
                ControlUnit.BreakLine,
                IndentUnit.One,
                new TextUnit(padding),
                new TextUnit("  existing object (user, schema or database) is used or new one is created if doesn't exist"));
        }
    }
}
