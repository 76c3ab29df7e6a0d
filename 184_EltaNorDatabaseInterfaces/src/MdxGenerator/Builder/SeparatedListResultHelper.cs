/*
 * Writes a sequence of MDX items into an MdxCommand with a separator between neighbours, never
 * before the first item or after the last. The string overloads run the same code on a fresh
 * command and return its text. Callers that pass no separator get a comma.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder
{
    internal class SeparatedListResultHelper 
    {
        private static readonly string LIST_SEPARATOR = ",";

        public static string ListSeparator
        {
            get { return LIST_SEPARATOR; }
        }

        internal static string GenerateSeparatedListAsString(IEnumerator<IResult> itemsEnumerator)
        {
            return GenerateSeparatedListAsString(itemsEnumerator, ListSeparator);
        }
        internal static string GenerateSeparatedListAsString(IEnumerator<IResult> itemsEnumerator, string separator)
        {
            MdxCommand command = new MdxCommand();
            GenerateSeparatedList(command, itemsEnumerator, separator);
            return command.Command;
        }
        internal static void GenerateSeparatedList(MdxCommand command, IEnumerator<IResult> itemsEnumerator)
        {
            GenerateSeparatedList(command, itemsEnumerator, ListSeparator);
        }

        internal static void GenerateSeparatedList(MdxCommand command, IEnumerator<IResult> itemsEnumerator, string separator)
        {
            // The enumerator is advanced from its current position, so items it has already passed
            // are skipped. An empty sequence writes nothing.
            if (!itemsEnumerator.MoveNext())
            {
                return;
            }

            itemsEnumerator.Current.GenerateMDX(command);

            while (itemsEnumerator.MoveNext())
            {
                // Example: items a, b and c give "a,b,c". The first item is written alone, and
                // each later item is preceded by the separator.
                command.Append(separator);
                itemsEnumerator.Current.GenerateMDX(command);
            }
        }
    }
}
