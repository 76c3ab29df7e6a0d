/*
 * Adds ready-made notes to a help document. The provider note reads 'A' and 'B' provider only for
 * provider names A and B, with each name highlighted.
 */
using System.Collections.Generic;

using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Help.Utils
{
	public static class KnownNotes
	{
		public static void SpecificProviderOnly(IDocumentNotes notes, IListItem<ProviderType> provider1, IListItem<ProviderType> provider2 = null)
		{
			ArgumentValidator.IsNotNull("notes", notes);
			ArgumentValidator.IsNotNull("provider1", provider1);

			var note = new List<TextUnit>();
			note.AddRange(new TextUnit[] { new TextUnit("'"), new HighlightUnit(provider1.Name) });

			// provider2 is optional; when it is null, the note names only the first provider.
			if (provider2 != null)
				note.AddRange(new TextUnit[] { new TextUnit("' and '"), new HighlightUnit(provider2.Name) });

			note.AddRange(new TextUnit[] { new TextUnit("' provider only") });

			notes.Add(note);
		}
	}
}
